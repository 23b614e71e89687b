/*
 * Extends the WPF Button with state-specific appearance properties (normal, hover, pressed and
 * disabled brushes, thicknesses and images), plus image placement, text, content-alignment and
 * mode settings. It declares no new dependency properties: every field adds this type as an owner
 * of an identifier already registered on ElementControlProperty, ElementBorderProperty or
 * ElementButtonProperty. Because of that, defaults and callbacks come from the original
 * registration, and setting either owner's property on an IButtonBase reaches the same value. Each
 * CLR property is a plain GetValue/SetValue wrapper, and the class contains no logic that chooses
 * between the states. The static constructor points default style lookup at this type, so the
 * control's look comes from a style keyed by IButtonBase rather than from Button's.
 */
using SysButton = System.Windows.Controls.Button;

namespace UI.Controls.Controls.IElement
{
    using System.Drawing.Design;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Windows.Markup;
    using System.Windows.Media;

    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Controls;
    using UI.Controls.Controls.ElementProperty;
    using UI.Controls.Enum;

    /// <summary>
    /// Button: Button 
    /// </summary>
    public class IButtonBase : SysButton
    {
        #region Properties

        #region MouseHoverProperties

        #region Background

        /// <summary>
        /// AddOwner without new metadata keeps the metadata from ElementControlProperty, so these
        /// four background brushes share that default. Nothing in this class reads them or switches
        /// between states; whatever consumes the properties decides when each brush is used.
        /// </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty = ElementControlProperty.IBackgroundNormalProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IBackgroundHoverProperty = ElementControlProperty.IBackgroundHoverProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IBackgroundPressedProperty = ElementControlProperty.IBackgroundPressedProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IBackgroundDisabledProperty = ElementControlProperty.IBackgroundDisabledProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// XAML and bindings call the dependency property directly and skip this wrapper, so logic
        /// added to any getter or setter here would not run for them.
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

        public Brush IBackgroundPressed
        {
            get { return (Brush)GetValue(IBackgroundPressedProperty); }
            set { SetValue(IBackgroundPressedProperty, value); }
        }

        public Brush IBackgroundDisabled
        {
            get { return (Brush)GetValue(IBackgroundDisabledProperty); }
            set { SetValue(IBackgroundDisabledProperty, value); }
        }
        #endregion

        #region Foreground

        /// <summary>
        /// These foreground counterparts come from ElementControlProperty like the background set.
        /// They are separate from the inherited Foreground, which this class never sets.
        /// </summary>
        public static readonly DependencyProperty IForegroundNormalProperty = ElementControlProperty.IForegroundNormalProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IForegroundHoverProperty = ElementControlProperty.IForegroundHoverProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IForegroundPressedProperty = ElementControlProperty.IForegroundPressedProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IForegroundDisabledProperty = ElementControlProperty.IForegroundDisabledProperty.AddOwner(typeof(IButtonBase));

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

        public Brush IForegroundPressed
        {
            get { return (Brush)GetValue(IForegroundPressedProperty); }
            set { SetValue(IForegroundPressedProperty, value); }
        }

        public Brush IForegroundDisabled
        {
            get { return (Brush)GetValue(IForegroundDisabledProperty); }
            set { SetValue(IForegroundDisabledProperty, value); }
        }
        #endregion

        #region BorderBrush

        /// <summary>
        /// Border brushes, together with the thickness and corner-radius properties below, come
        /// from ElementBorderProperty. The inherited BorderBrush and BorderThickness remain
        /// distinct properties.
        /// </summary>
        public static readonly DependencyProperty IBorderBrushNormalProperty = ElementBorderProperty.IBorderBrushNormalProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IBorderBrushHoverProperty = ElementBorderProperty.IBorderBrushHoverProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IBorderBrushPressedProperty = ElementBorderProperty.IBorderBrushPressedProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IBorderBrushDisabledProperty = ElementBorderProperty.IBorderBrushDisabledProperty.AddOwner(typeof(IButtonBase));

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

        public Brush IBorderBrushPressed
        {
            get { return (Brush)GetValue(IBorderBrushPressedProperty); }
            set { SetValue(IBorderBrushPressedProperty, value); }
        }

        public Brush IBorderBrushDisabled
        {
            get { return (Brush)GetValue(IBorderBrushDisabledProperty); }
            set { SetValue(IBorderBrushDisabledProperty, value); }
        }
        #endregion

        #region BorderThickness

        /// <summary>
        /// These four hold one border width per state as Thickness values, not brushes.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessNormalProperty = ElementBorderProperty.IBorderThicknessNormalProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IBorderThicknessHoverProperty = ElementBorderProperty.IBorderThicknessHoverProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IBorderThicknessPressedProperty = ElementBorderProperty.IBorderThicknessPressedProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IBorderThicknessDisabledProperty = ElementBorderProperty.IBorderThicknessDisabledProperty.AddOwner(typeof(IButtonBase));

        /// <summary>
        /// Thickness is a struct, so the getter unboxes a copy. Changing one side of the returned
        /// value alters nothing on the control until the whole value is assigned back.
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

        public Thickness IBorderThicknessPressed
        {
            get { return (Thickness)GetValue(IBorderThicknessPressedProperty); }
            set { SetValue(IBorderThicknessPressedProperty, value); }
        }

        public Thickness IBorderThicknessDisabled
        {
            get { return (Thickness)GetValue(IBorderThicknessDisabledProperty); }
            set { SetValue(IBorderThicknessDisabledProperty, value); }
        }
        #endregion

        #region BorderCornerRadius

        /// <summary>
        /// A single radius covers every state, unlike the per-state brushes and thicknesses above.
        /// </summary>
        public static readonly DependencyProperty IBorderCornerRadiusProperty = ElementBorderProperty.IBorderCornerRadiusProperty.AddOwner(typeof(IButtonBase));

        /// <summary>
        /// CornerRadius is also a struct: read it, change it, then assign the whole value back.
        /// </summary>
        public CornerRadius IBorderCornerRadius
        {
            get { return (CornerRadius)GetValue(IBorderCornerRadiusProperty); }
            set { SetValue(IBorderCornerRadiusProperty, value); }
        }
        #endregion

        #region Image

        /// <summary>
        /// Per-state images start here, and every remaining property in the class comes from
        /// ElementButtonProperty. A null ImageSource passes through the getter's reference cast
        /// without error.
        /// </summary>
        public static readonly DependencyProperty IImageNormalProperty = ElementButtonProperty.IImageNormalProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IImageHoverProperty = ElementButtonProperty.IImageHoverProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IImagePressedProperty = ElementButtonProperty.IImagePressedProperty.AddOwner(typeof(IButtonBase));
        public static readonly DependencyProperty IImageDisabledProperty = ElementButtonProperty.IImageDisabledProperty.AddOwner(typeof(IButtonBase));

        public ImageSource IImageNormal
        {
            get { return (ImageSource)this.GetValue(IImageNormalProperty); }
            set { SetValue(IImageNormalProperty, value); }
        }

        public ImageSource IImageHover
        {
            get { return (ImageSource)this.GetValue(IImageHoverProperty); }
            set { SetValue(IImageHoverProperty, value); }
        }

        public ImageSource IImagePressed
        {
            get { return (ImageSource)this.GetValue(IImagePressedProperty); }
            set { SetValue(IImagePressedProperty, value); }
        }

        public ImageSource IImageDisabled
        {
            get { return (ImageSource)this.GetValue(IImageDisabledProperty); }
            set { SetValue(IImageDisabledProperty, value); }
        }
        #endregion

        #region ImageHorizontalAlignment

        /// <summary>
        /// Together with the vertical alignment, Dock side, margin and stretch mode below, this
        /// places the image. The class stores these plain values and adds no validation of its own.
        /// </summary>
        public static readonly DependencyProperty IImageHorizontalAlignmentProperty = ElementButtonProperty.IImageHorizontalAlignmentProperty.AddOwner(typeof(IButtonBase));

        public HorizontalAlignment IImageHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(IImageHorizontalAlignmentProperty); }
            set { SetValue(IImageHorizontalAlignmentProperty, value); }
        }
        #endregion

        #region ImageVerticalAlignment

        public static readonly DependencyProperty IImageVerticalAlignmentProperty = ElementButtonProperty.IImageVerticalAlignmentProperty.AddOwner(typeof(IButtonBase));

        public VerticalAlignment IImageVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IImageVerticalAlignmentProperty); }
            set { SetValue(IImageVerticalAlignmentProperty, value); }
        }
        #endregion

        #region ImageDock

        public static readonly DependencyProperty IImageDockProperty = ElementButtonProperty.IImageDockProperty.AddOwner(typeof(IButtonBase));

        /// <summary>
        /// This is the WPF System.Windows.Controls.Dock enum (Left, Top, Right, Bottom), brought in
        /// by the Controls using, not the Windows Forms DockStyle.
        /// </summary>
        public Dock IImageDock
        {
            get { return (Dock)GetValue(IImageDockProperty); }
            set { SetValue(IImageDockProperty, value); }
        }
        #endregion

        #region ImageMarign

        public static readonly DependencyProperty IImageMarginProperty = ElementButtonProperty.IImageMarginProperty.AddOwner(typeof(IButtonBase));

        public Thickness IImageMargin
        {
            get { return (Thickness)GetValue(IImageMarginProperty); }
            set { SetValue(IImageMarginProperty, value); }
        }
        #endregion

        #region ImageStretch

        /// <summary>
        /// Stretch is the System.Windows.Media enum (None, Fill, Uniform, UniformToFill), the same
        /// type the Image element uses.
        /// </summary>
        public static readonly DependencyProperty IImageStretchProperty = ElementButtonProperty.IImageStretchProperty.AddOwner(typeof(IButtonBase));

        public Stretch IImageStretch
        {
            get { return (Stretch)GetValue(IImageStretchProperty); }
            set { SetValue(IImageStretchProperty, value); }
        }
        #endregion

        #region TextAlignment

        /// <summary>
        /// Button has no TextAlignment property of its own, so this value takes effect only through
        /// whatever reads it.
        /// </summary>
        public static readonly DependencyProperty ITextAlignmentProperty = ElementButtonProperty.ITextAlignmentProperty.AddOwner(typeof(IButtonBase));

        public TextAlignment ITextAlignment
        {
            get { return (TextAlignment)GetValue(ITextAlignmentProperty); }
            set { SetValue(ITextAlignmentProperty, value); }
        }
        #endregion

        #region TextDecoration

        public static readonly DependencyProperty ITextDecorationProperty = ElementButtonProperty.ITextDecorationProperty.AddOwner(typeof(IButtonBase));

        /// <summary>
        /// Unlike the other properties, this one holds a collection object, and the getter returns
        /// it through a reference cast, null included.
        /// </summary>
        public TextDecorationCollection ITextDecoration
        {
            get { return (TextDecorationCollection)GetValue(ITextDecorationProperty); }
            set { SetValue(ITextDecorationProperty, value); }
        }
        #endregion

        #region ContentHorizontalAlignmentProperty

        /// <summary>
        /// These are kept apart from the inherited HorizontalContentAlignment and
        /// VerticalContentAlignment, which remain independent dependency properties.
        /// </summary>
        public static readonly DependencyProperty IContentHorizontalAlignmentProperty = ElementButtonProperty.IContentHorizontalAlignmentProperty.AddOwner(typeof(IButtonBase));

        public HorizontalAlignment IContentHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(IContentHorizontalAlignmentProperty); }
            set { SetValue(IContentHorizontalAlignmentProperty, value); }
        }
        #endregion

        #region IContentVerticalAlignmentProperty

        public static readonly DependencyProperty IContentVerticalAlignmentProperty = ElementButtonProperty.IContentVerticalAlignmentProperty.AddOwner(typeof(IButtonBase));

        public VerticalAlignment IContentVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IContentVerticalAlignmentProperty); }
            set { SetValue(IContentVerticalAlignmentProperty, value); }
        }
        #endregion
        #endregion

        #region Mode

        /// <summary>
        /// The mode's type, ButtonMode, comes from UI.Controls.Enum, and its default comes from the
        /// metadata given where ElementButtonProperty registered it.
        /// </summary>
        public static readonly DependencyProperty IButtonModeProperty = ElementButtonProperty.IButtonModeProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// ButtonMode
        /// </summary>
        public ButtonMode IButtonMode
        {
            get { return (ButtonMode)GetValue(IButtonModeProperty); }
            set { SetValue(IButtonModeProperty, value); }
        }


        #endregion

        #endregion Properties

        #region Function
        /// <summary>
        /// Running in the static constructor means the override happens once, before the first
        /// IButtonBase exists. OverrideMetadata throws if it is called a second time for the same
        /// type.
        /// </summary>
        static IButtonBase()
        {
            // Without this override the key inherited from Button would apply, so the Button theme
            // style would be used and any style keyed by IButtonBase ignored. Subclasses that do
            // not override the key again inherit this one.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(IButtonBase), new FrameworkPropertyMetadata(typeof(IButtonBase)));
        }
        #endregion
    }
}
