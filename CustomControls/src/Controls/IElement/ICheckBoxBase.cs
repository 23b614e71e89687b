/*
 * Defines a CheckBox subclass whose dependency properties hold one appearance value per visual
 * state, so a style or template can bind to them. The states covered are normal, hover, checked
 * and disabled, plus image slots for checked and null-checked. No property is registered here. The
 * static constructor adopts each one from a shared holder with AddOwner, so every field holds the
 * same DependencyProperty object as its source, along with that source's metadata and default
 * value. The instance properties are plain GetValue/SetValue wrappers over those fields. The
 * static constructor also points default-style lookup at this type.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using CustomControls.Controls.ElementProperty;

namespace CustomControls.Controls.IElement
{
    /// <summary>
    /// Nothing in this class reads any of these values. They only change how the control looks
    /// where a style or template binds to them; checking and hover tracking themselves come from
    /// CheckBox.
    /// </summary>
    public class ICheckBoxBase : CheckBox
    {
        #region 依赖属性

        /// <summary>
        /// These static readonly fields stay null until the static constructor assigns them.
        /// Because the class declares an explicit static constructor, the runtime runs it before
        /// the first instance is created or any static member is read, so the wrappers and XAML
        /// never see an unassigned field.
        /// </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty;
        public static readonly DependencyProperty IBackgroundHoverProperty;
        public static readonly DependencyProperty IBackgroundCheckedProperty;
        public static readonly DependencyProperty IBackgroundDisabledProperty;
        public static readonly DependencyProperty IForegroundNormalProperty;
        public static readonly DependencyProperty IForegroundHoverProperty;
        public static readonly DependencyProperty IForegroundCheckedProperty;
        public static readonly DependencyProperty IForegroundDisabledProperty;
        public static readonly DependencyProperty IBorderBrushNormalProperty;
        public static readonly DependencyProperty IBorderBrushHoverProperty;
        public static readonly DependencyProperty IBorderBrushCheckedProperty;
        public static readonly DependencyProperty IBorderBrushDisabledProperty;
        public static readonly DependencyProperty IBorderThicknessNormalProperty;
        public static readonly DependencyProperty IBorderThicknessHoverProperty;
        public static readonly DependencyProperty IBorderThicknessCheckedProperty;
        public static readonly DependencyProperty IBorderThicknessDisabledProperty;
        public static readonly DependencyProperty IBorderCornerRadiusProperty;
        /// <summary>
        /// There are nine image fields: plain, Checked and NullChecked groups, each with Normal,
        /// Hover and Disabled variants. Background, foreground, border brush and border thickness
        /// have only a single Checked value each, with no checked-hover or checked-disabled
        /// variant.
        /// </summary>
        public static readonly DependencyProperty IImageNormalProperty;
        public static readonly DependencyProperty IImageHoverProperty;
        public static readonly DependencyProperty IImageDisabledProperty;
        public static readonly DependencyProperty IImageCheckedNormalProperty;
        public static readonly DependencyProperty IImageCheckedHoverProperty;
        public static readonly DependencyProperty IImageCheckedDisabledProperty;
        public static readonly DependencyProperty IImageNullCheckedNormalProperty;
        public static readonly DependencyProperty IImageNullCheckedHoverProperty;
        public static readonly DependencyProperty IImageNullCheckedDisabledProperty;
        /// <summary>
        /// The image layout fields (alignment, dock, margin) and the content alignment fields each
        /// hold one value for every state; they have no per-state variants.
        /// </summary>
        public static readonly DependencyProperty IImageHorizontalAlignmentProperty;
        public static readonly DependencyProperty IImageVerticalAlignmentProperty;
        public static readonly DependencyProperty IImageDockProperty;
        public static readonly DependencyProperty IImageMarginProperty;
        public static readonly DependencyProperty ITextDecorationProperty;
        public static readonly DependencyProperty IContentHorizontalAlignmentProperty;
        public static readonly DependencyProperty IContentVerticalAlignmentProperty;
        public static readonly DependencyProperty IButtonModeProperty;

        #endregion

        #region 依赖属性

        /// <summary>
        /// The XAML loader, bindings, styles and animations call SetValue on the property field
        /// directly and bypass this wrapper. Any logic added to a setter would therefore be
        /// skipped, so every wrapper should stay a plain GetValue/SetValue pass-through.
        /// </summary>
        public Brush IBackgroundNormal
        {
            // When nothing has set the value locally or through a style, GetValue returns the
            // default from the shared registration's metadata. A null value passes the Brush cast
            // and comes back as null.
            get { return (Brush)GetValue(IBackgroundNormalProperty); }
            set { SetValue(IBackgroundNormalProperty, value); }
        }

        public Brush IBackgroundHover
        {
            get { return (Brush)GetValue(IBackgroundHoverProperty); }
            set { SetValue(IBackgroundHoverProperty, value); }
        }

        public Brush IBackgroundChecked
        {
            get { return (Brush)GetValue(IBackgroundCheckedProperty); }
            set { SetValue(IBackgroundCheckedProperty, value); }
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

        public Brush IForegroundChecked
        {
            get { return (Brush)GetValue(IForegroundCheckedProperty); }
            set { SetValue(IForegroundCheckedProperty, value); }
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

        public Brush IBorderBrushChecked
        {
            get { return (Brush)GetValue(IBorderBrushCheckedProperty); }
            set { SetValue(IBorderBrushCheckedProperty, value); }
        }

        public Brush IBorderBrushDisabled
        {
            get { return (Brush)GetValue(IBorderBrushDisabledProperty); }
            set { SetValue(IBorderBrushDisabledProperty, value); }
        }

        /// <summary>
        /// Thickness is a struct, so this cast unboxes the stored value instead of converting it;
        /// the stored object must therefore be a Thickness.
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

        public Thickness IBorderThicknessChecked
        {
            get { return (Thickness)GetValue(IBorderThicknessCheckedProperty); }
            set { SetValue(IBorderThicknessCheckedProperty, value); }
        }

        public Thickness IBorderThicknessDisabled
        {
            get { return (Thickness)GetValue(IBorderThicknessDisabledProperty); }
            set { SetValue(IBorderThicknessDisabledProperty, value); }
        }

        /// <summary>
        /// One corner radius applies to every state, while brushes and thicknesses each carry one
        /// value per state.
        /// </summary>
        public CornerRadius IBorderCornerRadius
        {
            get { return (CornerRadius)GetValue(IBorderCornerRadiusProperty); }
            set { SetValue(IBorderCornerRadiusProperty, value); }
        }

        public ImageSource IImageNormal
        {
            get { return (ImageSource)GetValue(IImageNormalProperty); }
            set { SetValue(IImageNormalProperty, value); }
        }

        public ImageSource IImageHover
        {
            get { return (ImageSource)GetValue(IImageHoverProperty); }
            set { SetValue(IImageHoverProperty, value); }
        }

        public ImageSource IImageDisabled
        {
            get { return (ImageSource)GetValue(IImageDisabledProperty); }
            set { SetValue(IImageDisabledProperty, value); }
        }

        public ImageSource IImageCheckedNormal
        {
            get { return (ImageSource)GetValue(IImageCheckedNormalProperty); }
            set { SetValue(IImageCheckedNormalProperty, value); }
        }

        public ImageSource IImageCheckedHover
        {
            get { return (ImageSource)GetValue(IImageCheckedHoverProperty); }
            set { SetValue(IImageCheckedHoverProperty, value); }
        }

        public ImageSource IImageCheckedDisabled
        {
            get { return (ImageSource)GetValue(IImageCheckedDisabledProperty); }
            set { SetValue(IImageCheckedDisabledProperty, value); }
        }

        public ImageSource IImageNullCheckedNormal
        {
            get { return (ImageSource)GetValue(IImageNullCheckedNormalProperty); }
            set { SetValue(IImageNullCheckedNormalProperty, value); }
        }

        public ImageSource IImageNullCheckedHover
        {
            get { return (ImageSource)GetValue(IImageNullCheckedHoverProperty); }
            set { SetValue(IImageNullCheckedHoverProperty, value); }
        }

        public ImageSource IImageNullCheckedDisabled
        {
            get { return (ImageSource)GetValue(IImageNullCheckedDisabledProperty); }
            set { SetValue(IImageNullCheckedDisabledProperty, value); }
        }

        public HorizontalAlignment IImageHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(IImageHorizontalAlignmentProperty); }
            set { SetValue(IImageHorizontalAlignmentProperty, value); }
        }

        public VerticalAlignment IImageVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IImageVerticalAlignmentProperty); }
            set { SetValue(IImageVerticalAlignmentProperty, value); }
        }
        public Dock IImageDock
        {
            get { return (Dock)GetValue(IImageDockProperty); }
            set { SetValue(IImageDockProperty, value); }
        }
        public Thickness IImageMargin
        {
            get { return (Thickness)GetValue(IImageMarginProperty); }
            set { SetValue(IImageMarginProperty, value); }
        }
        public TextDecorationCollection ITextDecoration
        {
            get { return (TextDecorationCollection)GetValue(ITextDecorationProperty); }
            set { SetValue(ITextDecorationProperty, value); }
        }

        public HorizontalAlignment IContentHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(IContentHorizontalAlignmentProperty); }
            set { SetValue(IContentHorizontalAlignmentProperty, value); }
        }

        public VerticalAlignment IContentVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IContentVerticalAlignmentProperty); }
            set { SetValue(IContentVerticalAlignmentProperty, value); }
        }

        /// <summary>
        /// Holds a value of the library's own ButtonMode enum, written with its full namespace. It
        /// is adopted from the button holder like the image settings.
        /// </summary>
        public CustomControls.Enum.ButtonMode IButtonMode
        {
            get { return (CustomControls.Enum.ButtonMode)GetValue(IButtonModeProperty); }
            set { SetValue(IButtonModeProperty, value); }
        }

        #endregion

        #region 静态构造函数

        /// <summary>
        /// AddOwner does not register a new property; it adds this type as an owner of the existing
        /// one and returns that same object. So ICheckBoxBase.IBackgroundNormalProperty and
        /// ElementControlProperty.IBackgroundNormalProperty are the same identifier, and a setter
        /// written against either field targets one value. With no metadata argument, this type
        /// uses the source's metadata, including its default and any change callback.
        /// </summary>
        static ICheckBoxBase()
        {
            IBackgroundNormalProperty = ElementControlProperty.IBackgroundNormalProperty.AddOwner(typeof(ICheckBoxBase));
            IBackgroundHoverProperty = ElementControlProperty.IBackgroundHoverProperty.AddOwner(typeof(ICheckBoxBase));
            // Checked-state properties come from ElementToggleButtonProperty, while the normal,
            // hover and disabled ones come from ElementControlProperty. Adding a new state
            // property means adopting it from whichever holder registered it, because AddOwner
            // works on an existing field.
            IBackgroundCheckedProperty = ElementToggleButtonProperty.IBackgroundCheckedProperty.AddOwner(typeof(ICheckBoxBase));
            IBackgroundDisabledProperty = ElementControlProperty.IBackgroundDisabledProperty.AddOwner(typeof(ICheckBoxBase));
            IForegroundNormalProperty = ElementControlProperty.IForegroundNormalProperty.AddOwner(typeof(ICheckBoxBase));
            IForegroundHoverProperty = ElementControlProperty.IForegroundHoverProperty.AddOwner(typeof(ICheckBoxBase));
            IForegroundCheckedProperty = ElementToggleButtonProperty.IForegroundCheckedProperty.AddOwner(typeof(ICheckBoxBase));
            IForegroundDisabledProperty = ElementControlProperty.IForegroundDisabledProperty.AddOwner(typeof(ICheckBoxBase));
            // The border brushes, thicknesses and corner radius for normal, hover and disabled
            // share their registrations with ElementBorderProperty. Only the checked border values
            // come from the toggle-button holder.
            IBorderBrushNormalProperty = ElementBorderProperty.IBorderBrushNormalProperty.AddOwner(typeof(ICheckBoxBase));
            IBorderBrushHoverProperty = ElementBorderProperty.IBorderBrushHoverProperty.AddOwner(typeof(ICheckBoxBase));
            IBorderBrushCheckedProperty = ElementToggleButtonProperty.IBorderBrushCheckedProperty.AddOwner(typeof(ICheckBoxBase));
            IBorderBrushDisabledProperty = ElementBorderProperty.IBorderBrushDisabledProperty.AddOwner(typeof(ICheckBoxBase));
            IBorderThicknessNormalProperty = ElementBorderProperty.IBorderThicknessNormalProperty.AddOwner(typeof(ICheckBoxBase));
            IBorderThicknessHoverProperty = ElementBorderProperty.IBorderThicknessHoverProperty.AddOwner(typeof(ICheckBoxBase));
            IBorderThicknessCheckedProperty = ElementToggleButtonProperty.IBorderThicknessCheckedProperty.AddOwner(typeof(ICheckBoxBase));
            IBorderThicknessDisabledProperty = ElementBorderProperty.IBorderThicknessDisabledProperty.AddOwner(typeof(ICheckBoxBase));
            IBorderCornerRadiusProperty = ElementBorderProperty.IBorderCornerRadiusProperty.AddOwner(typeof(ICheckBoxBase));
            // Plain images, image and content alignment, dock, margin, text decoration and mode
            // are adopted from ElementButtonProperty. This control therefore uses the same
            // identifiers, and the same defaults, as any other control adopting those button
            // properties.
            IImageNormalProperty = ElementButtonProperty.IImageNormalProperty.AddOwner(typeof(ICheckBoxBase));
            IImageHoverProperty = ElementButtonProperty.IImageHoverProperty.AddOwner(typeof(ICheckBoxBase));
            IImageDisabledProperty = ElementButtonProperty.IImageDisabledProperty.AddOwner(typeof(ICheckBoxBase));
            // The Checked and NullChecked image variants exist only on the toggle-button holder,
            // so they are taken from there rather than from the button holder used for the plain
            // images.
            IImageCheckedNormalProperty = ElementToggleButtonProperty.IImageCheckedNormalProperty.AddOwner(typeof(ICheckBoxBase));
            IImageCheckedHoverProperty = ElementToggleButtonProperty.IImageCheckedHoverProperty.AddOwner(typeof(ICheckBoxBase));
            IImageCheckedDisabledProperty = ElementToggleButtonProperty.IImageCheckedDisabledProperty.AddOwner(typeof(ICheckBoxBase));
            IImageNullCheckedNormalProperty = ElementToggleButtonProperty.IImageNullCheckedNormalProperty.AddOwner(typeof(ICheckBoxBase));
            IImageNullCheckedHoverProperty = ElementToggleButtonProperty.IImageNullCheckedHoverProperty.AddOwner(typeof(ICheckBoxBase));
            IImageNullCheckedDisabledProperty = ElementToggleButtonProperty.IImageNullCheckedDisabledProperty.AddOwner(typeof(ICheckBoxBase));
            IImageHorizontalAlignmentProperty = ElementButtonProperty.IImageHorizontalAlignmentProperty.AddOwner(typeof(ICheckBoxBase));
            IImageVerticalAlignmentProperty = ElementButtonProperty.IImageVerticalAlignmentProperty.AddOwner(typeof(ICheckBoxBase));
            IImageDockProperty = ElementButtonProperty.IImageDockProperty.AddOwner(typeof(ICheckBoxBase));
            IImageMarginProperty = ElementButtonProperty.IImageMarginProperty.AddOwner(typeof(ICheckBoxBase));
            ITextDecorationProperty = ElementButtonProperty.ITextDecorationProperty.AddOwner(typeof(ICheckBoxBase));
            IContentHorizontalAlignmentProperty = ElementButtonProperty.IContentHorizontalAlignmentProperty.AddOwner(typeof(ICheckBoxBase));
            IContentVerticalAlignmentProperty = ElementButtonProperty.IContentVerticalAlignmentProperty.AddOwner(typeof(ICheckBoxBase));
            IButtonModeProperty = ElementButtonProperty.IButtonModeProperty.AddOwner(typeof(ICheckBoxBase));
            // Replaces the inherited DefaultStyleKey with typeof(ICheckBoxBase), so WPF looks for
            // a theme style keyed to this type instead of the stock CheckBox one. Subclasses
            // inherit this key unless they override it as well. This line must stay in the static
            // constructor so the metadata is overridden before any instance exists.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ICheckBoxBase), new FrameworkPropertyMetadata(typeof(ICheckBoxBase)));
        }

        #endregion
    }
}
