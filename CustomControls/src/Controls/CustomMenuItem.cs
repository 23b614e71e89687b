/*
 * Declares a MenuItem subclass whose extra dependency properties give separate brushes, icons and
 * submenu-arrow geometries for the normal, hover, checked and disabled states, plus icon sizing
 * and submenu layout settings. The static constructor points WPF at a default style keyed to this
 * type, and any style or template that binds these properties decides how they are drawn. The
 * class itself reads only one of them: a change to CMIForegroundNormal is copied into the
 * inherited Foreground property. All the other properties hold their values and have no change
 * callbacks, so setting them runs no code in this class.
 */
using CustomControls.Enum;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace CustomControls.Controls
{
    public class CustomMenuItem : MenuItem
    {
        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the default style by CustomMenuItem's type
        /// instead of MenuItem's, so the item's look comes from a style keyed to this type.
        /// </summary>
        static CustomMenuItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomMenuItem), new FrameworkPropertyMetadata(typeof(CustomMenuItem)));
        }

        /// <summary>
        /// 背景色正常
        /// </summary>
        public static readonly DependencyProperty CMIBackgroundNormalProperty = DependencyProperty.Register("CMIBackgroundNormal", typeof(Brush), typeof(CustomMenuItem), new PropertyMetadata(Brushes.White));
        /// <summary>
        /// The normal, hover and checked backgrounds all default to White, so the three states look
        /// the same until one is set; the disabled background is the only one that defaults to
        /// Gray. The standard Brushes instances are frozen, so one default brush can be shared by
        /// every item.
        /// </summary>
        public Brush CMIBackgroundNormal
        {
            get { return (Brush)GetValue(CMIBackgroundNormalProperty); }
            set { SetValue(CMIBackgroundNormalProperty, value); }
        }

        /// <summary>
        /// 背景色悬停
        /// </summary>
        public static readonly DependencyProperty CMIBackgroundHoverProperty = DependencyProperty.Register("CMIBackgroundHover", typeof(Brush), typeof(CustomMenuItem), new PropertyMetadata(Brushes.White));
        public Brush CMIBackgroundHover
        {
            get { return (Brush)GetValue(CMIBackgroundHoverProperty); }
            set { SetValue(CMIBackgroundHoverProperty, value); }
        }

        /// <summary>
        /// 背景色选中
        /// </summary>
        public static readonly DependencyProperty CMIBackgroundCheckedProperty = DependencyProperty.Register("CMIBackgroundChecked", typeof(Brush), typeof(CustomMenuItem), new PropertyMetadata(Brushes.White));
        public Brush CMIBackgroundChecked
        {
            get { return (Brush)GetValue(CMIBackgroundCheckedProperty); }
            set { SetValue(CMIBackgroundCheckedProperty, value); }
        }

        /// <summary>
        /// 背景色禁用
        /// </summary>
        public static readonly DependencyProperty CMIBackgroundDisabledProperty = DependencyProperty.Register("CMIBackgroundDisabled", typeof(Brush), typeof(CustomMenuItem), new PropertyMetadata(Brushes.Gray));
        /// <summary>
        /// A brush here is only stored; the class never applies it to Background, so nothing
        /// changes unless a style or template reads it.
        /// </summary>
        public Brush CMIBackgroundDisabled
        {
            get { return (Brush)GetValue(CMIBackgroundDisabledProperty); }
            set { SetValue(CMIBackgroundDisabledProperty, value); }
        }

        /// <summary>
        /// 前景色正常
        /// </summary>
        public static readonly DependencyProperty CMIForegroundNormalProperty = DependencyProperty.Register("CMIForegroundNormal", typeof(Brush), typeof(CustomMenuItem), new PropertyMetadata(Brushes.Black, OnNormalForegroundChanged));
        /// <summary>
        /// This is the only property with a change callback. The callback fires only when the value
        /// changes, so the default Black is never copied into Foreground; the item keeps whatever
        /// Foreground it inherits until this property is given a different value.
        /// </summary>
        public Brush CMIForegroundNormal
        {
            get { return (Brush)GetValue(CMIForegroundNormalProperty); }
            set { SetValue(CMIForegroundNormalProperty, value); }
        }
        /// <summary>
        /// The callback copies the new brush into Foreground as a local value. A local value
        /// outranks style setters, style triggers and inherited values, so after the first change a
        /// style can no longer recolour the text through Foreground. Setting the same brush twice
        /// does not call the callback again.
        /// </summary>
        private static void OnNormalForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)//联动菜单项的的前景色
        {
            CustomMenuItem c = d as CustomMenuItem;
            // The callback is registered only on this type, so d is normally a CustomMenuItem; the
            // as-cast and null check turn any other object into a no-op.
            if (c != null)
            {
                c.Foreground = c.CMIForegroundNormal;
            }
        }

        /// <summary>
        /// 前景色悬停
        /// </summary>
        public static readonly DependencyProperty CMIForegroundHoverProperty = DependencyProperty.Register("CMIForegroundHover", typeof(Brush), typeof(CustomMenuItem), new PropertyMetadata(Brushes.Black));
        /// <summary>
        /// The hover, checked and disabled foregrounds have no callback. Unlike the normal brush
        /// they never write Foreground, so the text changes to them only if a style or template
        /// binds them.
        /// </summary>
        public Brush CMIForegroundHover
        {
            get { return (Brush)GetValue(CMIForegroundHoverProperty); }
            set { SetValue(CMIForegroundHoverProperty, value); }
        }

        /// <summary>
        /// 前景色选中
        /// </summary>
        public static readonly DependencyProperty CMIForegroundCheckedProperty = DependencyProperty.Register("CMIForegroundChecked", typeof(Brush), typeof(CustomMenuItem), new PropertyMetadata(Brushes.Black));
        public Brush CMIForegroundChecked
        {
            get { return (Brush)GetValue(CMIForegroundCheckedProperty); }
            set { SetValue(CMIForegroundCheckedProperty, value); }
        }

        /// <summary>
        /// 前景色禁用
        /// </summary>
        public static readonly DependencyProperty CMIForegroundDisabledProperty = DependencyProperty.Register("CMIForegroundDisabled", typeof(Brush), typeof(CustomMenuItem), new PropertyMetadata(Brushes.Gray));
        public Brush CMIForegroundDisabled
        {
            get { return (Brush)GetValue(CMIForegroundDisabledProperty); }
            set { SetValue(CMIForegroundDisabledProperty, value); }
        }

        /// <summary>
        /// 顶级菜单图标是否显示
        /// </summary>
        public static readonly DependencyProperty CMIIconVisibilityProperty = DependencyProperty.Register("CMIIconVisibility", typeof(Visibility), typeof(CustomMenuItem), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// Defaults to Collapsed, so the top-level icon stays hidden until it is set to Visible.
        /// </summary>
        public Visibility CMIIconVisibility
        {
            get { return (Visibility)GetValue(CMIIconVisibilityProperty); }
            set { SetValue(CMIIconVisibilityProperty, value); }
        }

        /// <summary>
        /// 二级及以下菜单项图标最小宽度
        /// </summary>
        public static readonly DependencyProperty CMIIconMinWidthProperty = DependencyProperty.Register("CMIIconMinWidth", typeof(double), typeof(CustomMenuItem), new PropertyMetadata(0.00));
        /// <summary>
        /// The default is written as 0.00 because WPF requires the metadata default to match the
        /// registered type exactly. A plain 0 would box as an int, and Register would throw when
        /// the type is initialised.
        /// </summary>
        public double CMIIconMinWidth
        {
            get { return (double)GetValue(CMIIconMinWidthProperty); }
            set { SetValue(CMIIconMinWidthProperty, value); }
        }

        /// <summary>
        /// 二级及以下菜单项图标外边距
        /// </summary>
        public static readonly DependencyProperty CMIIconMarginProperty = DependencyProperty.Register("CMIIconMargin", typeof(Thickness), typeof(CustomMenuItem), new PropertyMetadata(new Thickness(0)));
        /// <summary>
        /// Thickness is a struct, so the zero default is copied per value and one item never
        /// changes another item's margin.
        /// </summary>
        public Thickness CMIIconMargin
        {
            get { return (Thickness)GetValue(CMIIconMarginProperty); }
            set { SetValue(CMIIconMarginProperty, value); }
        }

        /// <summary>
        /// 图标正常
        /// </summary>
        public static readonly DependencyProperty CMIIconNormalProperty = DependencyProperty.Register("CMIIconNormal", typeof(ImageSource), typeof(CustomMenuItem), new PropertyMetadata(null));
        /// <summary>
        /// The four icon images default to null. This class does not fall back from one state to
        /// another, so a hover icon left unset stays null instead of reusing the normal icon.
        /// </summary>
        public ImageSource CMIIconNormal
        {
            get { return (ImageSource)GetValue(CMIIconNormalProperty); }
            set { SetValue(CMIIconNormalProperty, value); }
        }

        /// <summary>
        /// 图标悬停
        /// </summary>
        public static readonly DependencyProperty CMIIconHoverProperty = DependencyProperty.Register("CMIIconHover", typeof(ImageSource), typeof(CustomMenuItem), new PropertyMetadata(null));
        public ImageSource CMIIconHover
        {
            get { return (ImageSource)GetValue(CMIIconHoverProperty); }
            set { SetValue(CMIIconHoverProperty, value); }
        }

        /// <summary>
        /// 图标选中
        /// </summary>
        public static readonly DependencyProperty CMIIconCheckedProperty = DependencyProperty.Register("CMIIconChecked", typeof(ImageSource), typeof(CustomMenuItem), new PropertyMetadata(null));
        public ImageSource CMIIconChecked
        {
            get { return (ImageSource)GetValue(CMIIconCheckedProperty); }
            set { SetValue(CMIIconCheckedProperty, value); }
        }

        /// <summary>
        /// 图标禁用
        /// </summary>
        public static readonly DependencyProperty CMIIconDisabledProperty = DependencyProperty.Register("CMIIconDisabled", typeof(ImageSource), typeof(CustomMenuItem), new PropertyMetadata(null));
        public ImageSource CMIIconDisabled
        {
            get { return (ImageSource)GetValue(CMIIconDisabledProperty); }
            set { SetValue(CMIIconDisabledProperty, value); }
        }

        /// <summary>
        /// 下级菜单箭头外边距
        /// </summary>
        public static readonly DependencyProperty CMINextIconMarginProperty = DependencyProperty.Register("CMINextIconMargin", typeof(Thickness), typeof(CustomMenuItem), new PropertyMetadata(new Thickness(0)));
        /// <summary>
        /// Arrow margin defaults to zero on all four sides.
        /// </summary>
        public Thickness CMINextIconMargin
        {
            get { return (Thickness)GetValue(CMINextIconMarginProperty); }
            set { SetValue(CMINextIconMarginProperty, value); }
        }

        /// <summary>
        /// 下级菜单箭头正常
        /// </summary>
        public static readonly DependencyProperty CMINextIconNormalProperty = DependencyProperty.Register("CMINextIconNormal", typeof(Geometry), typeof(CustomMenuItem), new PropertyMetadata(null));
        /// <summary>
        /// The four arrow geometries default to null, so no arrow shape exists until a style or the
        /// caller supplies one.
        /// </summary>
        public Geometry CMINextIconNormal
        {
            get { return (Geometry)GetValue(CMINextIconNormalProperty); }
            set { SetValue(CMINextIconNormalProperty, value); }
        }

        /// <summary>
        /// 下级菜单箭头悬停
        /// </summary>
        public static readonly DependencyProperty CMINextIconHoverProperty = DependencyProperty.Register("CMINextIconHover", typeof(Geometry), typeof(CustomMenuItem), new PropertyMetadata(null));
        public Geometry CMINextIconHover
        {
            get { return (Geometry)GetValue(CMINextIconHoverProperty); }
            set { SetValue(CMINextIconHoverProperty, value); }
        }

        /// <summary>
        /// 下级菜单箭头选中
        /// </summary>
        public static readonly DependencyProperty CMINextIconCheckedProperty = DependencyProperty.Register("CMINextIconChecked", typeof(Geometry), typeof(CustomMenuItem), new PropertyMetadata(null));
        public Geometry CMINextIconChecked
        {
            get { return (Geometry)GetValue(CMINextIconCheckedProperty); }
            set { SetValue(CMINextIconCheckedProperty, value); }
        }

        /// <summary>
        /// 下级菜单箭头禁用
        /// </summary>
        public static readonly DependencyProperty CMINextIconDisabledProperty = DependencyProperty.Register("CMINextIconDisabled", typeof(Geometry), typeof(CustomMenuItem), new PropertyMetadata(null));
        public Geometry CMINextIconDisabled
        {
            get { return (Geometry)GetValue(CMINextIconDisabledProperty); }
            set { SetValue(CMINextIconDisabledProperty, value); }
        }

        /// <summary>
        /// 下级菜单与当前菜单项的间距
        /// </summary>
        public static readonly DependencyProperty CMINextMenuMarginProperty = DependencyProperty.Register("CMINextMenuMargin", typeof(Thickness), typeof(CustomMenuItem), new PropertyMetadata(new Thickness(0)));
        /// <summary>
        /// Submenu spacing defaults to zero, so the submenu sits flush against the item unless a
        /// value is set.
        /// </summary>
        public Thickness CMINextMenuMargin
        {
            get { return (Thickness)GetValue(CMINextMenuMarginProperty); }
            set { SetValue(CMINextMenuMarginProperty, value); }
        }

        /// <summary>
        /// 下级菜单效果
        /// </summary>
        public static readonly DependencyProperty CMINextMenuEffectProperty = DependencyProperty.Register("CMINextMenuEffect", typeof(Effect), typeof(CustomMenuItem), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to null, so the submenu gets no effect such as a drop shadow unless one is
        /// assigned.
        /// </summary>
        public Effect CMINextMenuEffect
        {
            get { return (Effect)GetValue(CMINextMenuEffectProperty); }
            set { SetValue(CMINextMenuEffectProperty, value); }
        }

        /// <summary>
        /// 下级菜单方向
        /// </summary>
        public static readonly DependencyProperty CMINextMenuPlacementProperty = DependencyProperty.Register("CMINextMenuPlacement", typeof(PlacementEnum), typeof(CustomMenuItem), new PropertyMetadata(PlacementEnum.Right));
        /// <summary>
        /// Defaults to PlacementEnum.Right. There is no change callback, so a new value takes
        /// effect only where a template reads it the next time the submenu is placed.
        /// </summary>
        public PlacementEnum CMINextMenuPlacement
        {
            get { return (PlacementEnum)GetValue(CMINextMenuPlacementProperty); }
            set { SetValue(CMINextMenuPlacementProperty, value); }
        }
    }
}
