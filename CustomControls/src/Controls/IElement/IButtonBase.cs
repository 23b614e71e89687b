/*
 * Defines a Button subclass that carries appearance settings: background, text and border brushes
 * and border thickness for the Normal, Hover, Pressed and Disabled states, a corner radius, four
 * state images with their placement, text and content layout, a button mode and a loading flag.
 * Except for IsLoading, none of these properties is registered here; each is added to this type
 * with AddOwner from ElementControlProperty, ElementBorderProperty or ElementButtonProperty, so
 * its default and metadata come from that registration. The class contains no state-switching
 * logic. Its values take effect where the default style, located through the key set in the static
 * constructor, reads them.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using CustomControls.Enum;
using CustomControls.Controls.ElementProperty;



namespace CustomControls.Controls.IElement
{
    /// <summary>
    /// Each AddOwner field reuses the identifier of the property it came from. On the same button,
    /// a value set through ElementButtonProperty.IImageNormalProperty and one set through
    /// IButtonBase.IImageNormalProperty go into the same slot. Inheriting from Button keeps Click,
    /// Command and IsPressed, which together with IsMouseOver and IsEnabled let a template choose
    /// between the Normal, Hover, Pressed and Disabled values.
    /// </summary>
    public class IButtonBase : Button
    {
        //类别 
        #region 1,背景颜色
        /// <summary>
        /// 默认背景
        /// </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty = ElementControlProperty.IBackgroundNormalProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// Hover背景
        /// </summary>
        public static readonly DependencyProperty IBackgroundHoverProperty = ElementControlProperty.IBackgroundHoverProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// Pressed背景
        /// </summary>
        public static readonly DependencyProperty IBackgroundPressedProperty = ElementControlProperty.IBackgroundPressedProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// Disabled背景
        /// </summary>
        public static readonly DependencyProperty IBackgroundDisabledProperty = ElementControlProperty.IBackgroundDisabledProperty.AddOwner(typeof(IButtonBase));

        #region 1-0,背景颜色属性
        /// <summary>
        /// 默认背景
        /// </summary>
        public Brush IBackgroundNormal
        {
            // Brush is a reference type, so the cast passes null through unchanged; an unset
            // background returns the default declared in the originating registration.
            get { return (Brush)GetValue(IBackgroundNormalProperty); }
            // SetValue stores a local value on this instance only. Assigning null stores null,
            // whereas ClearValue(IBackgroundNormalProperty) would bring the registered default
            // back.
            set { SetValue(IBackgroundNormalProperty, value); }
        }
        /// <summary>
        /// Hover背景
        /// </summary>
        public Brush IBackgroundHover
        {
            // Nothing in this class swaps Background to this brush on mouse-over; the swap has to
            // come from a style or template trigger, for example one keyed on IsMouseOver.
            get { return (Brush)GetValue(IBackgroundHoverProperty); }
            set { SetValue(IBackgroundHoverProperty, value); }
        }
        /// <summary>
        /// Pressed背景
        /// </summary>
        public Brush IBackgroundPressed
        {
            // Likewise applied only by a trigger. IsPressed, inherited from ButtonBase, is the
            // flag that reports the pressed state.
            get { return (Brush)GetValue(IBackgroundPressedProperty); }
            set { SetValue(IBackgroundPressedProperty, value); }
        }
        /// <summary>
        /// Disabled背景
        /// </summary>
        public Brush IBackgroundDisabled
        {
            // Meant for IsEnabled being false. Note that IsEnabled also goes false when an
            // ancestor is disabled or a bound Command cannot execute.
            get { return (Brush)GetValue(IBackgroundDisabledProperty); }
            set { SetValue(IBackgroundDisabledProperty, value); }
        }
        #endregion
        #endregion

        #region 2,Text颜色
        /// <summary>
        /// 默认Text颜色
        /// </summary>
        public static readonly DependencyProperty IForegroundNormalProperty = ElementControlProperty.IForegroundNormalProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// Hover Text颜色
        /// </summary>
        public static readonly DependencyProperty IForegroundHoverProperty = ElementControlProperty.IForegroundHoverProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// Pressed Text颜色
        /// </summary>
        public static readonly DependencyProperty IForegroundPressedProperty = ElementControlProperty.IForegroundPressedProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// Disabled Text颜色
        /// </summary>
        public static readonly DependencyProperty IForegroundDisabledProperty = ElementControlProperty.IForegroundDisabledProperty.AddOwner(typeof(IButtonBase));

        #region 2-0,Text颜色属性
        /// <summary>
        /// 默认Text颜色
        /// </summary>
        public Brush IForegroundNormal
        {
            // Read through the same identifier as
            // ElementControlProperty.IForegroundNormalProperty, so a value set through either
            // field is returned here.
            get { return (Brush)GetValue(IForegroundNormalProperty); }
            set { SetValue(IForegroundNormalProperty, value); }
        }
        /// <summary>
        /// Hover Text颜色
        /// </summary>
        public Brush IForegroundHover
        {
            get { return (Brush)GetValue(IForegroundHoverProperty); }
            set { SetValue(IForegroundHoverProperty, value); }
        }
        /// <summary>
        /// Pressed Text颜色
        /// </summary>
        public Brush IForegroundPressed
        {
            get { return (Brush)GetValue(IForegroundPressedProperty); }
            set { SetValue(IForegroundPressedProperty, value); }
        }
        /// <summary>
        /// Disabled Text颜色
        /// </summary>
        public Brush IForegroundDisabled
        {
            get { return (Brush)GetValue(IForegroundDisabledProperty); }
            set { SetValue(IForegroundDisabledProperty, value); }
        }
        #endregion
        #endregion

        #region 3,边框颜色
        /// <summary>
        /// 默认边框颜色
        /// </summary>
        public static readonly DependencyProperty IBorderBrushNormalProperty = ElementBorderProperty.IBorderBrushNormalProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// Hover边框颜色
        /// </summary>
        public static readonly DependencyProperty IBorderBrushHoverProperty = ElementBorderProperty.IBorderBrushHoverProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// Pressed边框颜色
        /// </summary>
        public static readonly DependencyProperty IBorderBrushPressedProperty = ElementBorderProperty.IBorderBrushPressedProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// Disabled边框颜色
        /// </summary>
        public static readonly DependencyProperty IBorderBrushDisabledProperty = ElementBorderProperty.IBorderBrushDisabledProperty.AddOwner(typeof(IButtonBase));


        #region 3-0,边框颜色属性
        /// <summary>
        /// 默认边框颜色
        /// </summary>
        public Brush IBorderBrushNormal
        {
            // Kept apart from the BorderBrush that Button inherits: each state brush stays stored
            // even while another state's brush is on screen.
            get { return (Brush)GetValue(IBorderBrushNormalProperty); }
            set { SetValue(IBorderBrushNormalProperty, value); }
        }
        /// <summary>
        /// Hover边框颜色
        /// </summary>
        public Brush IBorderBrushHover
        {
            get { return (Brush)GetValue(IBorderBrushHoverProperty); }
            set { SetValue(IBorderBrushHoverProperty, value); }
        }
        /// <summary>
        /// Pressed边框颜色
        /// </summary>
        public Brush IBorderBrushPressed
        {
            get { return (Brush)GetValue(IBorderBrushPressedProperty); }
            set { SetValue(IBorderBrushPressedProperty, value); }
        }
        /// <summary>
        /// Disabled边框颜色
        /// </summary>
        public Brush IBorderBrushDisabled
        {
            get { return (Brush)GetValue(IBorderBrushDisabledProperty); }
            set { SetValue(IBorderBrushDisabledProperty, value); }
        }
        #endregion
        #endregion

        #region 4,边框宽度
        /// <summary>
        /// 默认边框宽度
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessNormalProperty = ElementBorderProperty.IBorderThicknessNormalProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        ///  Hover边框宽度
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessHoverProperty = ElementBorderProperty.IBorderThicknessHoverProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        ///  Pressed边框宽度
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessPressedProperty = ElementBorderProperty.IBorderThicknessPressedProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        ///  Disabled边框宽度
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessDisabledProperty = ElementBorderProperty.IBorderThicknessDisabledProperty.AddOwner(typeof(IButtonBase));
        #region 4-0,边框宽度属性
        /// <summary>
        /// 默认边框宽度
        /// </summary>
        public Thickness IBorderThicknessNormal
        {
            // Thickness is a struct, so this cast unboxes. SetValue rejects values of any other
            // type, so only a Thickness is stored. In XAML, "1" sets all four sides to 1, and
            // "1,2" sets left and right to 1 and top and bottom to 2.
            get { return (Thickness)GetValue(IBorderThicknessNormalProperty); }
            set { SetValue(IBorderThicknessNormalProperty, value); }
        }
        /// <summary>
        ///  Hover边框宽度
        /// </summary>
        public Thickness IBorderThicknessHover
        {
            // If the hover thickness differs from the normal one, say 2 against 1, a template that
            // switches between them grows the border by one unit per side, which changes the space
            // left for the content.
            get { return (Thickness)GetValue(IBorderThicknessHoverProperty); }
            set { SetValue(IBorderThicknessHoverProperty, value); }
        }
        /// <summary>
        ///  Pressed边框宽度
        /// </summary>
        public Thickness IBorderThicknessPressed
        {
            get { return (Thickness)GetValue(IBorderThicknessPressedProperty); }
            set { SetValue(IBorderThicknessPressedProperty, value); }
        }
        /// <summary>
        /// Disabled边框宽度
        /// </summary>
        public Thickness IBorderThicknessDisabled
        {
            get { return (Thickness)GetValue(IBorderThicknessDisabledProperty); }
            set { SetValue(IBorderThicknessDisabledProperty, value); }
        }
        #endregion
        #endregion

        #region 5,外框圆角
        /// <summary>
        /// 边框圆角
        /// </summary>
        public static readonly DependencyProperty IBorderCornerRadiusProperty = ElementBorderProperty.IBorderCornerRadiusProperty.AddOwner(typeof(IButtonBase));
        #region 5-0,外框圆角
        /// <summary>
        ///边框圆角
        /// </summary>
        public CornerRadius IBorderCornerRadius
        {
            // A single value such as "4" rounds all four corners by 4; four values are read as
            // top-left, top-right, bottom-right, bottom-left.
            get { return (CornerRadius)GetValue(IBorderCornerRadiusProperty); }
            set { SetValue(IBorderCornerRadiusProperty, value); }
        }
        #endregion
        #endregion

        #region Button按钮相关
        #region 图标
        /// <summary>
        /// 图标(Normal) 
        /// </summary>
        public static readonly DependencyProperty IImageNormalProperty = ElementButtonProperty.IImageNormalProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 图标(Hover) 
        /// </summary>
        public static readonly DependencyProperty IImageHoverProperty = ElementButtonProperty.IImageHoverProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 图标(Pressed) 
        /// </summary>
        public static readonly DependencyProperty IImagePressedProperty = ElementButtonProperty.IImagePressedProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 图标(Disabled) 
        /// </summary>
        public static readonly DependencyProperty IImageDisabledProperty = ElementButtonProperty.IImageDisabledProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 图标横向位置 
        /// </summary>
        public static readonly DependencyProperty IImageHorizontalAlignmentProperty = ElementButtonProperty.IImageHorizontalAlignmentProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 图标纵向位置 
        /// </summary>
        public static readonly DependencyProperty IImageVerticalAlignmentProperty = ElementButtonProperty.IImageVerticalAlignmentProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 图标靠近方位 
        /// </summary>
        public static readonly DependencyProperty IImageDockProperty = ElementButtonProperty.IImageDockProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 图标边缘
        /// </summary>
        public static readonly DependencyProperty IImageMarginProperty = ElementButtonProperty.IImageMarginProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 文本对齐方向（Justify两端对齐）
        /// </summary>
        public static readonly DependencyProperty ITextAlignmentProperty = ElementButtonProperty.ITextAlignmentProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// ITextDecoration
        /// </summary>
        public static readonly DependencyProperty ITextDecorationProperty = ElementButtonProperty.ITextDecorationProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 内容横向对齐方式
        /// </summary>
        public static readonly DependencyProperty IContentHorizontalAlignmentProperty = ElementButtonProperty.IContentHorizontalAlignmentProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 内容纵向对齐方式
        /// </summary>
        public static readonly DependencyProperty IContentVerticalAlignmentProperty = ElementButtonProperty.IContentVerticalAlignmentProperty.AddOwner(typeof(IButtonBase));
        /// <summary>
        /// 按钮模式
        /// </summary>
        public static readonly DependencyProperty IButtonModeProperty = ElementButtonProperty.IButtonModeProperty.AddOwner(typeof(IButtonBase));

        /// <summary>
        /// Unlike every other field in this class, this one is registered directly on IButtonBase,
        /// with a false default and no change callback. It shares no identifier with the Element
        /// property classes and takes effect only where a style or template reads it.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register("IsLoading", typeof(bool), typeof(IButtonBase), new PropertyMetadata(false));

        #endregion

        #region 图标属性
        /// <summary>
        /// 图标(Normal) 
        /// </summary>
        public ImageSource IImageNormal
        {
            // ImageSource may be null. In XAML, a URI string is turned into a bitmap source by the
            // ImageSource type converter.
            get { return (ImageSource)GetValue(IImageNormalProperty); }
            set { SetValue(IImageNormalProperty, value); }
        }
        /// <summary>
        /// 图标(Hover) 
        /// </summary>
        public ImageSource IImageHover
        {
            get { return (ImageSource)GetValue(IImageHoverProperty); }
            set { SetValue(IImageHoverProperty, value); }
        }
        /// <summary>
        /// 图标(Pressed) 
        /// </summary>
        public ImageSource IImagePressed
        {
            get { return (ImageSource)GetValue(IImagePressedProperty); }
            set { SetValue(IImagePressedProperty, value); }
        }

        /// <summary>
        /// 图标(Disabled) 
        /// </summary>
        public ImageSource IImageDisabled
        {
            get { return (ImageSource)GetValue(IImageDisabledProperty); }
            set { SetValue(IImageDisabledProperty, value); }
        }

        /// <summary>
        /// 图标横向位置 
        /// </summary>
        public HorizontalAlignment IImageHorizontalAlignment
        {
            // The enum cast unboxes whichever member is stored; Stretch, Left, Center and Right
            // are the possible values.
            get { return (HorizontalAlignment)GetValue(IImageHorizontalAlignmentProperty); }
            set { SetValue(IImageHorizontalAlignmentProperty, value); }
        }
        /// <summary>
        /// 图标纵向位置 
        /// </summary>
        public VerticalAlignment IImageVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IImageVerticalAlignmentProperty); }
            set { SetValue(IImageVerticalAlignmentProperty, value); }
        }
        /// <summary>
        /// 图标靠近方位 
        /// </summary>
        public Dock IImageDock
        {
            // Dock is the DockPanel enum with Left, Top, Right and Bottom.
            get { return (Dock)GetValue(IImageDockProperty); }
            set { SetValue(IImageDockProperty, value); }
        }
        /// <summary>
        /// 图标边缘
        /// </summary>
        public Thickness IImageMargin
        {
            // Works like any Thickness: "0,0,4,0", for example, leaves 4 units to the right of the
            // image and nothing on the other sides.
            get { return (Thickness)GetValue(IImageMarginProperty); }
            set { SetValue(IImageMarginProperty, value); }
        }

        /// <summary>
        /// 文本对齐方向（Justify两端对齐）
        /// </summary>
        public TextAlignment ITextAlignment
        {
            get { return (TextAlignment)GetValue(ITextAlignmentProperty); }
            set { SetValue(ITextAlignmentProperty, value); }
        }
        /// <summary>
        /// ITextDecoration
        /// </summary>
        public TextDecorationCollection ITextDecoration
        {
            // Both null and an empty collection mean no decoration. The static
            // TextDecorations.Underline and similar collections are frozen, so they can be
            // assigned directly, but combining decorations needs a new collection.
            get { return (TextDecorationCollection)GetValue(ITextDecorationProperty); }
            set { SetValue(ITextDecorationProperty, value); }
        }

        /// <summary>
        /// 内容横向对齐方式
        /// </summary>
        public HorizontalAlignment IContentHorizontalAlignment
        {
            // Stored separately from the HorizontalContentAlignment that Button inherits; this
            // value has an effect only where a template binds to it.
            get { return (HorizontalAlignment)GetValue(IContentHorizontalAlignmentProperty); }
            set { SetValue(IContentHorizontalAlignmentProperty, value); }
        }
        /// <summary>
        /// 内容纵向对齐方式
        /// </summary>
        public VerticalAlignment IContentVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IContentVerticalAlignmentProperty); }
            set { SetValue(IContentVerticalAlignmentProperty, value); }
        }
        /// <summary>
        /// 按钮模式
        /// </summary>
        public ButtonMode IButtonMode
        {
            // ButtonMode comes from CustomControls.Enum; the cast unboxes the stored member, and
            // the default comes from ElementButtonProperty's registration.
            get { return (ButtonMode)GetValue(IButtonModeProperty); }
            set { SetValue(IButtonModeProperty, value); }
        }

        public bool IsLoading
        {
            // The property is typed bool, so SetValue rejects null and other types, and this
            // unboxing cast never sees null. A new button reports false until the property is set.
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }
        #endregion
        #endregion

        /// <summary>
        /// Runs once, before the first instance is built.
        /// </summary>
        static IButtonBase()
        {
            // Without this override, the button would use the plain Button theme style, which
            // reads none of these properties. A subclass that does not override DefaultStyleKey
            // itself inherits this key, and with it this style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IButtonBase), new FrameworkPropertyMetadata(typeof(IButtonBase)));
        }
    }
}
