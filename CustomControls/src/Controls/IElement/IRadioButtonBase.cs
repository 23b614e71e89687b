/*
 * Defines a radio button that holds one dependency property per interaction state (normal, hover,
 * checked, disabled) for background, foreground, border brush and border thickness, plus a shared
 * corner radius, four state images, image and content layout, a text decoration and a button mode.
 * Every property is borrowed with AddOwner from shared property classes rather than registered
 * here. The class never reads any of these values, so they only have a visible effect through a
 * style or template that does. The static constructor sends the control to a default style keyed
 * by this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CustomControls.Controls.ElementProperty;
using CustomControls.Enum;

namespace CustomControls.Controls.IElement
{
    /// <summary>
    /// Adds storage only; the inherited RadioButton supplies IsChecked and group behavior, which is
    /// what a template would use to choose the checked-state values.
    /// </summary>
    public class IRadioButtonBase : RadioButton
    {
        #region Dependency Property

        #region Backgrounds

        /// <summary>
        /// AddOwner returns the same DependencyProperty instance that ElementControlProperty
        /// registered, so this field and the source field are one identifier with one default
        /// value. Only the stored value is per control, and a setter or binding written against
        /// either class reaches it.
        /// </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty = ElementControlProperty.IBackgroundNormalProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// normal状态时的背景
        /// </summary>
        public Brush IBackgroundNormal
        {
            // XAML, styles and bindings call SetValue directly and skip this CLR wrapper, so any
            // logic added to this get or set would not run for them.
            get { return (Brush)GetValue(IBackgroundNormalProperty); }
            set { SetValue(IBackgroundNormalProperty, value); }
        }

        /// <summary>
        /// Nothing in this class tracks IsMouseOver, so switching to this brush on hover has to
        /// come from a style trigger or template.
        /// </summary>
        public static readonly DependencyProperty IBackgroundHoverProperty = ElementControlProperty.IBackgroundHoverProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// mouseover状态时的背景
        /// </summary>
        public Brush IBackgroundHover
        {
            get { return (Brush)GetValue(IBackgroundHoverProperty); }
            set { SetValue(IBackgroundHoverProperty, value); }
        }

        /// <summary>
        /// The checked-state properties come from ElementToggleButtonProperty, while normal, hover
        /// and disabled come from ElementControlProperty, so one group of four states spans two
        /// owner classes.
        /// </summary>
        public static readonly DependencyProperty IBackgroundCheckedProperty = ElementToggleButtonProperty.IBackgroundCheckedProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// checked状态时的背景
        /// </summary>
        public Brush IBackgroundChecked
        {
            get { return (Brush)GetValue(IBackgroundCheckedProperty); }
            set { SetValue(IBackgroundCheckedProperty, value); }
        }

        /// <summary>
        /// The state this brush stands for is the inherited IsEnabled; no code here reacts to it.
        /// </summary>
        public static readonly DependencyProperty IBackgroundDisabledProperty = ElementControlProperty.IBackgroundDisabledProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// disabled状态时的背景
        /// </summary>
        public Brush IBackgroundDisabled
        {
            get { return (Brush)GetValue(IBackgroundDisabledProperty); }
            set { SetValue(IBackgroundDisabledProperty, value); }
        }

        #endregion Backgrounds

        #region Foregrounds

        /// <summary>
        /// Foregrounds follow the same split as backgrounds and are separate from the inherited
        /// Foreground property, so setting Foreground does not change these.
        /// </summary>
        public static readonly DependencyProperty IForegroundNormalProperty = ElementControlProperty.IForegroundNormalProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// normal状态时的前景色
        /// </summary>
        public Brush IForegroundNormal
        {
            get { return (Brush)GetValue(IForegroundNormalProperty); }
            set { SetValue(IForegroundNormalProperty, value); }
        }

        public static readonly DependencyProperty IForegroundHoverProperty = ElementControlProperty.IForegroundHoverProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// mouseover状态时的前景色
        /// </summary>
        public Brush IForegroundHover
        {
            get { return (Brush)GetValue(IForegroundHoverProperty); }
            set { SetValue(IForegroundHoverProperty, value); }
        }

        public static readonly DependencyProperty IForegroundCheckedProperty = ElementToggleButtonProperty.IForegroundCheckedProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// checked状态时的前景色
        /// </summary>
        public Brush IForegroundChecked
        {
            get { return (Brush)GetValue(IForegroundCheckedProperty); }
            set { SetValue(IForegroundCheckedProperty, value); }
        }

        public static readonly DependencyProperty IForegroundDisabledProperty = ElementControlProperty.IForegroundDisabledProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// disabled状态时的前景色
        /// </summary>
        public Brush IForegroundDisabled
        {
            get { return (Brush)GetValue(IForegroundDisabledProperty); }
            set { SetValue(IForegroundDisabledProperty, value); }
        }

        #endregion Foregrounds

        #region BorderBrushes

        /// <summary>
        /// Border brushes and thicknesses for normal, hover and disabled come from
        /// ElementBorderProperty; the checked ones again come from ElementToggleButtonProperty.
        /// </summary>
        public static readonly DependencyProperty IBorderBrushNormalProperty = ElementBorderProperty.IBorderBrushNormalProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// normal状态时的边框颜色
        /// </summary>
        public Brush IBorderBrushNormal
        {
            get { return (Brush)GetValue(IBorderBrushNormalProperty); }
            set { SetValue(IBorderBrushNormalProperty, value); }
        }

        public static readonly DependencyProperty IBorderBrushHoverProperty = ElementBorderProperty.IBorderBrushHoverProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// mouseover状态时的边框颜色
        /// </summary>
        public Brush IBorderBrushHover
        {
            get { return (Brush)GetValue(IBorderBrushHoverProperty); }
            set { SetValue(IBorderBrushHoverProperty, value); }
        }

        public static readonly DependencyProperty IBorderBrushCheckedProperty = ElementToggleButtonProperty.IBorderBrushCheckedProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// checked状态时的边框颜色
        /// </summary>
        public Brush IBorderBrushChecked
        {
            get { return (Brush)GetValue(IBorderBrushCheckedProperty); }
            set { SetValue(IBorderBrushCheckedProperty, value); }
        }

        public static readonly DependencyProperty IBorderBrushDisabledProperty = ElementBorderProperty.IBorderBrushDisabledProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// disabled状态时的边框颜色
        /// </summary>
        public Brush IBorderBrushDisabled
        {
            get { return (Brush)GetValue(IBorderBrushDisabledProperty); }
            set { SetValue(IBorderBrushDisabledProperty, value); }
        }

        #endregion BorderBrushes

        #region BorderThicknesses

        /// <summary>
        /// Thickness is a struct, so the getter cast unboxes it; SetValue rejects a value that is
        /// not a Thickness, since the registered property type is checked.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessNormalProperty = ElementBorderProperty.IBorderThicknessNormalProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// normal状态时的边框宽度
        /// </summary>
        public Thickness IBorderThicknessNormal
        {
            get { return (Thickness)GetValue(IBorderThicknessNormalProperty); }
            set { SetValue(IBorderThicknessNormalProperty, value); }
        }

        public static readonly DependencyProperty IBorderThicknessHoverProperty = ElementBorderProperty.IBorderThicknessHoverProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// mouseover状态时的边框宽度
        /// </summary>
        public Thickness IBorderThicknessHover
        {
            get { return (Thickness)GetValue(IBorderThicknessHoverProperty); }
            set { SetValue(IBorderThicknessHoverProperty, value); }
        }

        /// <summary>
        /// Checked-state thickness, borrowed from the toggle-button property set like the other
        /// checked members.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessCheckedProperty = ElementToggleButtonProperty.IBorderThicknessCheckedProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// checked状态时的边框宽度
        /// </summary>
        public Thickness IBorderThicknessChecked
        {
            get { return (Thickness)GetValue(IBorderThicknessCheckedProperty); }
            set { SetValue(IBorderThicknessCheckedProperty, value); }
        }

        public static readonly DependencyProperty IBorderThicknessDisabledProperty = ElementBorderProperty.IBorderThicknessDisabledProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// disabled状态时的边框宽度
        /// </summary>
        public Thickness IBorderThicknessDisabled
        {
            get { return (Thickness)GetValue(IBorderThicknessDisabledProperty); }
            set { SetValue(IBorderThicknessDisabledProperty, value); }
        }

        #endregion BorderThicknesses

        #region BorderCornerRadius

        /// <summary>
        /// One corner radius applies to every state, unlike the brushes and thicknesses, which have
        /// one property per state.
        /// </summary>
        public static readonly DependencyProperty IBorderCornerRadiusProperty = ElementBorderProperty.IBorderCornerRadiusProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// 边框的圆角
        /// </summary>
        public CornerRadius IBorderCornerRadius
        {
            get { return (CornerRadius)GetValue(IBorderCornerRadiusProperty); }
            set { SetValue(IBorderCornerRadiusProperty, value); }
        }

        #endregion BorderCornerRadius

        #region Images

        /// <summary>
        /// Normal, hover and disabled images come from ElementButtonProperty; only the checked
        /// image comes from ElementToggleButtonProperty.
        /// </summary>
        public static readonly DependencyProperty IImageNormalProperty = ElementButtonProperty.IImageNormalProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// normal状态时的显示图片
        /// </summary>
        public ImageSource IImageNormal
        {
            get { return (ImageSource)GetValue(IImageNormalProperty); }
            set { SetValue(IImageNormalProperty, value); }
        }

        public static readonly DependencyProperty IImageHoverProperty = ElementButtonProperty.IImageHoverProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// mouseover状态时的显示图片
        /// </summary>
        public ImageSource IImageHover
        {
            get { return (ImageSource)GetValue(IImageHoverProperty); }
            set { SetValue(IImageHoverProperty, value); }
        }

        public static readonly DependencyProperty IImageCheckedProperty = ElementToggleButtonProperty.IImageCheckedProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// checked状态时的显示图片
        /// </summary>
        public ImageSource IImageChecked
        {
            get { return (ImageSource)GetValue(IImageCheckedProperty); }
            set { SetValue(IImageCheckedProperty, value); }
        }

        public static readonly DependencyProperty IImageDisabledProperty = ElementButtonProperty.IImageDisabledProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// disabled状态时的显示图片
        /// </summary>
        public ImageSource IImageDisabled
        {
            get { return (ImageSource)GetValue(IImageDisabledProperty); }
            set { SetValue(IImageDisabledProperty, value); }
        }

        #endregion Images

        #region IImageHorizontalAlignment

        /// <summary>
        /// The image layout properties below hold one value each, with no per-state variants.
        /// </summary>
        public static readonly DependencyProperty IImageHorizontalAlignmentProperty = ElementButtonProperty.IImageHorizontalAlignmentProperty.AddOwner(typeof(IRadioButtonBase));

        public HorizontalAlignment IImageHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(IImageHorizontalAlignmentProperty); }
            set { SetValue(IImageHorizontalAlignmentProperty, value); }
        }

        #endregion IImageHorizontalAlignment

        #region IImageVerticalAlignment

        public static readonly DependencyProperty IImageVerticalAlignmentProperty = ElementButtonProperty.IImageVerticalAlignmentProperty.AddOwner(typeof(IRadioButtonBase));

        public VerticalAlignment IImageVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IImageVerticalAlignmentProperty); }
            set { SetValue(IImageVerticalAlignmentProperty, value); }
        }

        #endregion IImageVerticalAlignment

        #region IImageDock

        /// <summary>
        /// Holds one of the Dock values Left, Top, Right or Bottom; what that placement means
        /// depends on the template that reads it.
        /// </summary>
        public static readonly DependencyProperty IImageDockProperty = ElementButtonProperty.IImageDockProperty.AddOwner(typeof(IRadioButtonBase));

        public Dock IImageDock
        {
            get { return (Dock)GetValue(IImageDockProperty); }
            set { SetValue(IImageDockProperty, value); }
        }

        #endregion IImageDock

        #region IImageMargin

        /// <summary>
        /// Image margin, kept apart from the control's own Margin and Padding.
        /// </summary>
        public static readonly DependencyProperty IImageMarginProperty = ElementButtonProperty.IImageMarginProperty.AddOwner(typeof(IRadioButtonBase));

        public Thickness IImageMargin
        {
            get { return (Thickness)GetValue(IImageMarginProperty); }
            set { SetValue(IImageMarginProperty, value); }
        }

        #endregion IImageMargin

        #region ITextDecoration

        /// <summary>
        /// A TextDecorationCollection can combine several decorations, such as underline and
        /// strikethrough, in one value.
        /// </summary>
        public static readonly DependencyProperty ITextDecorationProperty = ElementButtonProperty.ITextDecorationProperty.AddOwner(typeof(IRadioButtonBase));
        /// <summary>
        /// normal状态时下划线或者删除线
        /// </summary>
        public TextDecorationCollection ITextDecoration
        {
            get { return (TextDecorationCollection)GetValue(ITextDecorationProperty); }
            set { SetValue(ITextDecorationProperty, value); }
        }

        #endregion ITextDecoration

        #region IContentHorizontalAlignment

        /// <summary>
        /// A separate property from the inherited HorizontalContentAlignment, so setting one leaves
        /// the other unchanged.
        /// </summary>
        public static readonly DependencyProperty IContentHorizontalAlignmentProperty = ElementButtonProperty.IContentHorizontalAlignmentProperty.AddOwner(typeof(IRadioButtonBase));

        public HorizontalAlignment IContentHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(IContentHorizontalAlignmentProperty); }
            set { SetValue(IContentHorizontalAlignmentProperty, value); }
        }

        #endregion IContentHorizontalAlignment

        #region  IContentVerticalAlignment

        public static readonly DependencyProperty IContentVerticalAlignmentProperty = ElementButtonProperty.IContentVerticalAlignmentProperty.AddOwner(typeof(IRadioButtonBase));

        public VerticalAlignment IContentVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IContentVerticalAlignmentProperty); }
            set { SetValue(IContentVerticalAlignmentProperty, value); }
        }

        #endregion IContentVerticalAlignment

        #region IButtonMode

        /// <summary>
        /// ButtonMode comes from CustomControls.Enum; the control stores it and never reads it.
        /// </summary>
        public static readonly DependencyProperty IButtonModeProperty = ElementButtonProperty.IButtonModeProperty.AddOwner(typeof(IRadioButtonBase));

        public ButtonMode IButtonMode
        {
            get { return (ButtonMode)GetValue(IButtonModeProperty); }
            set { SetValue(IButtonModeProperty, value); }
        }

        #endregion IButtonMode

        #endregion Dependency Property

        #region  构造函数

        /// <summary>
        /// Runs once per type before first use. Overriding DefaultStyleKey metadata makes WPF look
        /// up the theme style keyed by typeof(IRadioButtonBase) instead of RadioButton's.
        /// Subclasses inherit this key unless they override it again.
        /// </summary>
        static IRadioButtonBase()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IRadioButtonBase), new FrameworkPropertyMetadata(typeof(IRadioButtonBase)));
        }
        #endregion 构造函数

    }
}
