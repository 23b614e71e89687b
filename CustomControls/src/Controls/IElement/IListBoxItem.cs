/*
 * Defines a ListBoxItem subclass carrying appearance values for normal, hover, selected and
 * disabled items. Background, foreground and border brush each have two selected values, split by
 * whether the selection is active. As in ICheckBoxBase, the static constructor adopts every
 * dependency property with AddOwner from ElementControlProperty, ElementBorderProperty or
 * ElementListItemProperty, so each field is the same identifier as its source and keeps that
 * source's default. The instance properties only wrap GetValue and SetValue. Nothing here reads
 * them, so they matter only where a style or template binds to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CustomControls.Controls.ElementProperty;


namespace CustomControls.Controls.IElement
{
    /// <summary>
    /// Holds appearance values only; selection, hover and enabled state are tracked by ListBoxItem
    /// itself.
    /// </summary>
    public class IListBoxItem : ListBoxItem
    {
        #region 依赖属性

        /// <summary>
        /// The static constructor assigns all of these fields before the type is first used, so
        /// they are never null when an instance or a wrapper touches them.
        /// </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty;
        public static readonly DependencyProperty IBackgroundHoverProperty;
        /// <summary>
        /// Background and foreground name their selected pair Unactived and Actived, while the
        /// border brush pair uses Unactivate and Activate. XAML and bindings must use each name
        /// exactly as declared.
        /// </summary>
        public static readonly DependencyProperty IBackgroundSelectedUnactivedProperty;
        public static readonly DependencyProperty IBackgroundSelectedActivedProperty;
        public static readonly DependencyProperty IBackgroundDisabledProperty;
        public static readonly DependencyProperty IForegroundNormalProperty;
        public static readonly DependencyProperty IForegroundHoverProperty;
        public static readonly DependencyProperty IForegroundSelectedUnactivedProperty;
        public static readonly DependencyProperty IForegroundSelectedActivedProperty;
        public static readonly DependencyProperty IForegroundDisabledProperty;
        public static readonly DependencyProperty IBorderBrushNormalProperty;
        public static readonly DependencyProperty IBorderBrushHoverProperty;
        public static readonly DependencyProperty IBorderBrushSelectedUnactivateProperty;
        public static readonly DependencyProperty IBorderBrushSelectedActivateProperty;
        public static readonly DependencyProperty IBorderBrushDisabledProperty;
        public static readonly DependencyProperty IBorderThicknessNormalProperty;
        public static readonly DependencyProperty IBorderThicknessHoverProperty;
        /// <summary>
        /// A single selected border thickness covers both activation states, unlike the selected
        /// brushes, which come in pairs.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessSelectedProperty;
        public static readonly DependencyProperty IBorderThicknessDisabledProperty;
        /// <summary>
        /// One corner radius serves every state of the item.
        /// </summary>
        public static readonly DependencyProperty IBorderCornerRadiusProperty;

        #endregion
        #region 依赖属性

        /// <summary>
        /// XAML, styles and bindings set values through SetValue on the field and skip this
        /// wrapper, so the wrappers must stay plain pass-throughs without extra logic.
        /// </summary>
        public Brush IBackgroundNormal
        {
            get { return (Brush)GetValue(IBackgroundNormalProperty); }
            set { SetValue(IBackgroundNormalProperty, value); }
        }

        public Brush IBackgroundHover
        {
            get { return (Brush)GetValue(IBackgroundHoverProperty); }
            set { SetValue(IBackgroundHoverProperty, value); }
        }

        public Brush IBackgroundSelectedUnactived
        {
            get { return (Brush)GetValue(IBackgroundSelectedUnactivedProperty); }
            set { SetValue(IBackgroundSelectedUnactivedProperty, value); }
        }

        public Brush IBackgroundSelectedActived
        {
            get { return (Brush)GetValue(IBackgroundSelectedActivedProperty); }
            set { SetValue(IBackgroundSelectedActivedProperty, value); }
        }

        public Brush IBackgroundDisabled
        {
            get { return (Brush)GetValue(IBackgroundDisabledProperty); }
            set { SetValue(IBackgroundDisabledProperty, value); }
        }

        public Brush IForegroundNormal
        {
            get { return (Brush)GetValue(IForegroundNormalProperty); }
            set { SetValue(IForegroundNormalProperty, value); }
        }

        public Brush IForegroundHover
        {
            get { return (Brush)GetValue(IForegroundHoverProperty); }
            set { SetValue(IForegroundHoverProperty, value); }
        }

        public Brush IForegroundSelectedUnactived
        {
            get { return (Brush)GetValue(IForegroundSelectedUnactivedProperty); }
            set { SetValue(IForegroundSelectedUnactivedProperty, value); }
        }

        public Brush IForegroundSelectedActived
        {
            get { return (Brush)GetValue(IForegroundSelectedActivedProperty); }
            set { SetValue(IForegroundSelectedActivedProperty, value); }
        }

        public Brush IForegroundDisabled
        {
            get { return (Brush)GetValue(IForegroundDisabledProperty); }
            set { SetValue(IForegroundDisabledProperty, value); }
        }

        public Brush IBorderBrushNormal
        {
            get { return (Brush)GetValue(IBorderBrushNormalProperty); }
            set { SetValue(IBorderBrushNormalProperty, value); }
        }

        public Brush IBorderBrushHover
        {
            get { return (Brush)GetValue(IBorderBrushHoverProperty); }
            set { SetValue(IBorderBrushHoverProperty, value); }
        }

        public Brush IBorderBrushSelectedUnactivate
        {
            get { return (Brush)GetValue(IBorderBrushSelectedUnactivateProperty); }
            set { SetValue(IBorderBrushSelectedUnactivateProperty, value); }
        }

        public Brush IBorderBrushSelectedActivate
        {
            get { return (Brush)GetValue(IBorderBrushSelectedActivateProperty); }
            set { SetValue(IBorderBrushSelectedActivateProperty, value); }
        }

        public Brush IBorderBrushDisabled
        {
            get { return (Brush)GetValue(IBorderBrushDisabledProperty); }
            set { SetValue(IBorderBrushDisabledProperty, value); }
        }

        /// <summary>
        /// Thickness is a struct, so the getter unboxes the stored object; the stored value must be
        /// a Thickness.
        /// </summary>
        public Thickness IBorderThicknessNormal
        {
            get { return (Thickness)GetValue(IBorderThicknessNormalProperty); }
            set { SetValue(IBorderThicknessNormalProperty, value); }
        }

        public Thickness IBorderThicknessHover
        {
            get { return (Thickness)GetValue(IBorderThicknessHoverProperty); }
            set { SetValue(IBorderThicknessHoverProperty, value); }
        }

        public Thickness IBorderThicknessSelected
        {
            get { return (Thickness)GetValue(IBorderThicknessSelectedProperty); }
            set { SetValue(IBorderThicknessSelectedProperty, value); }
        }

        public Thickness IBorderThicknessDisabled
        {
            get { return (Thickness)GetValue(IBorderThicknessDisabledProperty); }
            set { SetValue(IBorderThicknessDisabledProperty, value); }
        }

        public CornerRadius IBorderCornerRadius
        {
            get { return (CornerRadius)GetValue(IBorderCornerRadiusProperty); }
            set { SetValue(IBorderCornerRadiusProperty, value); }
        }

        #endregion

        #region 静态构造函数

        /// <summary>
        /// Runs once before the class is first used. Each AddOwner call adds IListBoxItem as an
        /// owner of the existing property and returns that same object, keeping the source's
        /// metadata and default value.
        /// </summary>
        static IListBoxItem()
        {
            IBackgroundNormalProperty = ElementControlProperty.IBackgroundNormalProperty.AddOwner(typeof(IListBoxItem));
            IBackgroundHoverProperty = ElementControlProperty.IBackgroundHoverProperty.AddOwner(typeof(IListBoxItem));
            // The selection-related properties come from ElementListItemProperty. The rest share
            // their registrations with every control adopting ElementControlProperty or
            // ElementBorderProperty, ICheckBoxBase among them.
            IBackgroundSelectedUnactivedProperty = ElementListItemProperty.IBackgroundSelectedUnactivedProperty.AddOwner(typeof(IListBoxItem));
            IBackgroundSelectedActivedProperty = ElementListItemProperty.IBackgroundSelectedActivedProperty.AddOwner(typeof(IListBoxItem));
            IBackgroundDisabledProperty = ElementControlProperty.IBackgroundDisabledProperty.AddOwner(typeof(IListBoxItem));
            IForegroundNormalProperty = ElementControlProperty.IForegroundNormalProperty.AddOwner(typeof(IListBoxItem));
            IForegroundHoverProperty = ElementControlProperty.IForegroundHoverProperty.AddOwner(typeof(IListBoxItem));
            IForegroundSelectedUnactivedProperty = ElementListItemProperty.IForegroundSelectedUnactivedProperty.AddOwner(typeof(IListBoxItem));
            IForegroundSelectedActivedProperty = ElementListItemProperty.IForegroundSelectedActivedProperty.AddOwner(typeof(IListBoxItem));
            IForegroundDisabledProperty = ElementControlProperty.IForegroundDisabledProperty.AddOwner(typeof(IListBoxItem));
            IBorderBrushNormalProperty = ElementBorderProperty.IBorderBrushNormalProperty.AddOwner(typeof(IListBoxItem));
            IBorderBrushHoverProperty = ElementBorderProperty.IBorderBrushHoverProperty.AddOwner(typeof(IListBoxItem));
            IBorderBrushSelectedUnactivateProperty = ElementListItemProperty.IBorderBrushSelectedUnactivateProperty.AddOwner(typeof(IListBoxItem));
            IBorderBrushSelectedActivateProperty = ElementListItemProperty.IBorderBrushSelectedActivateProperty.AddOwner(typeof(IListBoxItem));
            IBorderBrushDisabledProperty = ElementBorderProperty.IBorderBrushDisabledProperty.AddOwner(typeof(IListBoxItem));
            IBorderThicknessNormalProperty = ElementBorderProperty.IBorderThicknessNormalProperty.AddOwner(typeof(IListBoxItem));
            IBorderThicknessHoverProperty = ElementBorderProperty.IBorderThicknessHoverProperty.AddOwner(typeof(IListBoxItem));
            IBorderThicknessSelectedProperty = ElementListItemProperty.IBorderThicknessSelectedProperty.AddOwner(typeof(IListBoxItem));
            IBorderThicknessDisabledProperty = ElementBorderProperty.IBorderThicknessDisabledProperty.AddOwner(typeof(IListBoxItem));
            // The constructor ends without overriding DefaultStyleKey, so the key inherited from
            // ListBoxItem stays in force. A theme style keyed to IListBoxItem is therefore not
            // picked up as this item's default style.
            IBorderCornerRadiusProperty = ElementBorderProperty.IBorderCornerRadiusProperty.AddOwner(typeof(IListBoxItem));
        }

        #endregion
    }
}
