/*
 * Defines a CheckBox subclass that carries per-state appearance settings: background, foreground,
 * and border brush and thickness for normal, hover, checked and disabled states; a corner radius;
 * per-state images, including checked and indeterminate variants; image and content layout; text
 * decoration; and a click mode. No property is registered here. Each one is taken from the shared
 * holder classes ElementControlProperty, ElementBorderProperty, ElementButtonProperty or
 * ElementToggleButtonProperty through AddOwner, so the identifiers and their default metadata are
 * the same objects those classes use. Nothing beyond the CLR wrappers reads these values. A style
 * found through the overridden default style key must bind to them to change what is drawn.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UI.Controls.Controls.ElementProperty;

namespace UI.Controls.Controls.IElement
{
    /// <summary>
    /// Deriving from CheckBox leaves its IsChecked, IsThreeState and click-toggling behavior
    /// unchanged; the class only adds storage for look-related values. AddOwner returns the very
    /// DependencyProperty object it is called on. So a style setter or binding written against
    /// ICheckBoxBase.IBackgroundNormalProperty and one written against
    /// ElementControlProperty.IBackgroundNormalProperty address the same value on an instance.
    /// </summary>
    public class ICheckBoxBase : CheckBox
    {
        #region 构造函数
        /// <summary>
        /// Runs once, before the first instance or static member of the type is used, so the style
        /// key override is in place before any instance looks up its default style.
        /// </summary>
        static ICheckBoxBase()
        {
            // Makes WPF search the theme dictionaries for a style keyed by typeof(ICheckBoxBase)
            // instead of reusing the CheckBox one; without a matching theme style the control has
            // no default template. Subclasses that skip their own override keep this key and so
            // pick up the ICheckBoxBase style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ICheckBoxBase), new FrameworkPropertyMetadata(typeof(ICheckBoxBase)));
        }
        #endregion

        #region 依赖属性
        #region 普通状态下的背景色
        /// <summary>
        /// 普通状态下的背景色
        /// </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty = ElementControlProperty.IBackgroundNormalProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 普通状态下的背景色
        /// </summary>
        public Brush IBackgroundNormal
        {
            // Returns the effective value after WPF's precedence rules (local value, style
            // trigger, style setter, inherited or default), not only what was set through this
            // wrapper. The cast is needed because GetValue returns object.
            get { return (Brush)GetValue(IBackgroundNormalProperty); }
            // XAML attributes, bindings and styles call SetValue on the identifier directly and
            // skip this wrapper, so a check or side effect added here would not run for them.
            // Setting it from code stores a local value, which outranks style setters and style
            // triggers, so trigger-driven restyling of this property stops applying.
            set { SetValue(IBackgroundNormalProperty, value); }
        }
        #endregion

        #region 鼠标悬浮时的背景色
        /// <summary>
        /// 鼠标悬浮时的背景色
        /// </summary>
        public static readonly DependencyProperty IBackgroundHoverProperty = ElementControlProperty.IBackgroundHoverProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 鼠标悬浮时的背景色
        /// </summary>
        public Brush IBackgroundHover
        {
            // Hover values take effect only where the style or template reacts to IsMouseOver;
            // nothing in this class switches between the normal and hover brushes.
            get { return (Brush)GetValue(IBackgroundHoverProperty); }
            set { SetValue(IBackgroundHoverProperty, value); }
        }
        #endregion

        #region 选中后的背景色
        /// <summary>
        /// 选中后的背景色
        /// </summary>
        public static readonly DependencyProperty IBackgroundCheckedProperty = ElementToggleButtonProperty.IBackgroundCheckedProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 选中后的背景色
        /// </summary>
        public Brush IBackgroundChecked
        {
            // Checked brushes pair with IsChecked being true. CheckBox exposes IsChecked as bool?,
            // so true, false and null are three distinct states a template has to tell apart.
            get { return (Brush)GetValue(IBackgroundCheckedProperty); }
            set { SetValue(IBackgroundCheckedProperty, value); }
        }
        #endregion

        #region 不可用状态下的背景色
        /// <summary>
        /// 不可用状态下的背景色
        /// </summary>
        public static readonly DependencyProperty IBackgroundDisabledProperty = ElementControlProperty.IBackgroundDisabledProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 不可用状态下的背景色
        /// </summary>
        public Brush IBackgroundDisabled
        {
            // Disabled values pair with IsEnabled being false, which can also come from a disabled
            // ancestor because WPF coerces IsEnabled down the element tree.
            get { return (Brush)GetValue(IBackgroundDisabledProperty); }
            set { SetValue(IBackgroundDisabledProperty, value); }
        }
        #endregion

        #region 普通状态下的前景色
        /// <summary>
        /// 普通状态下的前景色
        /// </summary>
        public static readonly DependencyProperty IForegroundNormalProperty = ElementControlProperty.IForegroundNormalProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 普通状态下的前景色
        /// </summary>
        public Brush IForegroundNormal
        {
            // Setting this does not change Foreground itself; they are separate dependency
            // properties and only a template binding links them.
            get { return (Brush)GetValue(IForegroundNormalProperty); }
            set { SetValue(IForegroundNormalProperty, value); }
        }
        #endregion

        #region 鼠标悬浮时的前景色
        /// <summary>
        /// 鼠标悬浮时的前景色
        /// </summary>
        public static readonly DependencyProperty IForegroundHoverProperty = ElementControlProperty.IForegroundHoverProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 鼠标悬浮时的前景色
        /// </summary>
        public Brush IForegroundHover
        {
            get { return (Brush)GetValue(IForegroundHoverProperty); }
            set { SetValue(IForegroundHoverProperty, value); }
        }
        #endregion

        #region 选中后的前景色
        /// <summary>
        /// 选中后的前景色
        /// </summary>
        public static readonly DependencyProperty IForegroundCheckedProperty = ElementToggleButtonProperty.IForegroundCheckedProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 选中后的前景色
        /// </summary>
        public Brush IForegroundChecked
        {
            get { return (Brush)GetValue(IForegroundCheckedProperty); }
            set { SetValue(IForegroundCheckedProperty, value); }
        }
        #endregion

        #region 不可用状态下的前景色
        /// <summary>
        /// 不可用状态下的前景色
        /// </summary>
        public static readonly DependencyProperty IForegroundDisabledProperty = ElementControlProperty.IForegroundDisabledProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 不可用状态下的前景色
        /// </summary>
        public Brush IForegroundDisabled
        {
            get { return (Brush)GetValue(IForegroundDisabledProperty); }
            set { SetValue(IForegroundDisabledProperty, value); }
        }
        #endregion

        #region 普通状态下的边框颜色
        /// <summary>
        /// 普通状态下的边框颜色
        /// </summary>
        public static readonly DependencyProperty IBorderBrushNormalProperty = ElementBorderProperty.IBorderBrushNormalProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 普通状态下的边框颜色
        /// </summary>
        public Brush IBorderBrushNormal
        {
            // The border properties come from ElementBorderProperty. AddOwner is called here
            // without new metadata, so their default values for this type stay whatever that class
            // registered.
            get { return (Brush)GetValue(IBorderBrushNormalProperty); }
            set { SetValue(IBorderBrushNormalProperty, value); }
        }
        #endregion

        #region 鼠标悬浮时的边框颜色
        /// <summary>
        /// 鼠标悬浮时的边框颜色
        /// </summary>
        public static readonly DependencyProperty IBorderBrushHoverProperty = ElementBorderProperty.IBorderBrushHoverProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 鼠标悬浮时的边框颜色
        /// </summary>
        public Brush IBorderBrushHover
        {
            get { return (Brush)GetValue(IBorderBrushHoverProperty); }
            set { SetValue(IBorderBrushHoverProperty, value); }
        }
        #endregion

        #region 选中后的边框颜色
        /// <summary>
        /// 选中后的边框颜色
        /// </summary>
        public static readonly DependencyProperty IBorderBrushCheckedProperty = ElementToggleButtonProperty.IBorderBrushCheckedProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 选中后的边框颜色
        /// </summary>
        public Brush IBorderBrushChecked
        {
            // Border brush and thickness each have a checked variant, so a checked box can change
            // both the colour and the width of its outline.
            get { return (Brush)GetValue(IBorderBrushCheckedProperty); }
            set { SetValue(IBorderBrushCheckedProperty, value); }
        }
        #endregion

        #region 不可用状态下的边框颜色
        /// <summary>
        /// 不可用状态下的边框颜色
        /// </summary>
        public static readonly DependencyProperty IBorderBrushDisabledProperty = ElementBorderProperty.IBorderBrushDisabledProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 不可用状态下的边框颜色
        /// </summary>
        public Brush IBorderBrushDisabled
        {
            get { return (Brush)GetValue(IBorderBrushDisabledProperty); }
            set { SetValue(IBorderBrushDisabledProperty, value); }
        }
        #endregion

        #region 普通状态下的边框厚度
        /// <summary>
        /// 普通状态下的边框厚度
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessNormalProperty = ElementBorderProperty.IBorderThicknessNormalProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 普通状态下的边框厚度
        /// </summary>
        public Thickness IBorderThicknessNormal
        {
            // Thickness is a struct, so the value is unboxed on read and boxed on write. A
            // never-set value reads as the default from the registered metadata.
            get { return (Thickness)GetValue(IBorderThicknessNormalProperty); }
            set { SetValue(IBorderThicknessNormalProperty, value); }
        }
        #endregion

        #region 鼠标悬浮时的边框厚度
        /// <summary>
        /// 鼠标悬浮时的边框厚度
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessHoverProperty = ElementBorderProperty.IBorderThicknessHoverProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 鼠标悬浮时的边框厚度
        /// </summary>
        public Thickness IBorderThicknessHover
        {
            get { return (Thickness)GetValue(IBorderThicknessHoverProperty); }
            set { SetValue(IBorderThicknessHoverProperty, value); }
        }
        #endregion

        #region 选中后的边框厚度
        /// <summary>
        /// 选中后的边框厚度
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessCheckedProperty = ElementToggleButtonProperty.IBorderThicknessCheckedProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 选中后的边框厚度
        /// </summary>
        public Thickness IBorderThicknessChecked
        {
            get { return (Thickness)GetValue(IBorderThicknessCheckedProperty); }
            set { SetValue(IBorderThicknessCheckedProperty, value); }
        }
        #endregion

        #region 不可用状态下的边框厚度
        /// <summary>
        /// 不可用状态下的边框厚度
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessDisabledProperty = ElementBorderProperty.IBorderThicknessDisabledProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 不可用状态下的边框厚度
        /// </summary>
        public Thickness IBorderThicknessDisabled
        {
            get { return (Thickness)GetValue(IBorderThicknessDisabledProperty); }
            set { SetValue(IBorderThicknessDisabledProperty, value); }
        }
        #endregion

        #region 控件圆角半径
        /// <summary>
        /// 控件圆角半径
        /// </summary>
        public static readonly DependencyProperty IBorderCornerRadiusProperty = ElementBorderProperty.IBorderCornerRadiusProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 控件圆角半径
        /// </summary>
        public CornerRadius IBorderCornerRadius
        {
            // A single corner radius serves every state; this class has no hover, checked or
            // disabled variant of it.
            get { return (CornerRadius)GetValue(IBorderCornerRadiusProperty); }
            set { SetValue(IBorderCornerRadiusProperty, value); }
        }
        #endregion

        #region 普通状态下的图像
        /// <summary>
        /// 普通状态下的图像
        /// </summary>
        public static readonly DependencyProperty IImageNormalProperty = ElementButtonProperty.IImageNormalProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 普通状态下的图像
        /// </summary>
        public ImageSource IImageNormal
        {
            // In XAML a URI string can be assigned, and the ImageSource type converter turns it
            // into an image; in code an ImageSource instance such as a BitmapImage must be
            // assigned.
            get { return (ImageSource)GetValue(IImageNormalProperty); }
            set { SetValue(IImageNormalProperty, value); }
        }
        #endregion

        #region 鼠标悬浮时的图像
        /// <summary>
        /// 鼠标悬浮时的图像
        /// </summary>
        public static readonly DependencyProperty IImageHoverProperty = ElementButtonProperty.IImageHoverProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 鼠标悬浮时的图像
        /// </summary>
        public ImageSource IImageHover
        {
            get { return (ImageSource)GetValue(IImageHoverProperty); }
            set { SetValue(IImageHoverProperty, value); }
        }
        #endregion

        #region 不可用状态下的图像
        /// <summary>
        /// 不可用状态下的图像
        /// </summary>
        public static readonly DependencyProperty IImageDisabledProperty = ElementButtonProperty.IImageDisabledProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 不可用状态下的图像
        /// </summary>
        public ImageSource IImageDisabled
        {
            get { return (ImageSource)GetValue(IImageDisabledProperty); }
            set { SetValue(IImageDisabledProperty, value); }
        }
        #endregion

        #region 选中后的图像
        /// <summary>
        /// 选中后的图像
        /// </summary>
        public static readonly DependencyProperty IImageCheckedNormalProperty = ElementToggleButtonProperty.IImageCheckedNormalProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 选中后的图像
        /// </summary>
        public ImageSource IImageCheckedNormal
        {
            // The checked images come from ElementToggleButtonProperty, while the unchecked image
            // set comes from ElementButtonProperty, so each group's defaults are set by a
            // different holder class.
            get { return (ImageSource)GetValue(IImageCheckedNormalProperty); }
            set { SetValue(IImageCheckedNormalProperty, value); }
        }
        #endregion

        #region 选中后鼠标悬浮时的图像
        /// <summary>
        /// 选中后鼠标悬浮时的图像
        /// </summary>
        public static readonly DependencyProperty IImageCheckedHoverProperty = ElementToggleButtonProperty.IImageCheckedHoverProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 选中后鼠标悬浮时的图像
        /// </summary>
        public ImageSource IImageCheckedHover
        {
            get { return (ImageSource)GetValue(IImageCheckedHoverProperty); }
            set { SetValue(IImageCheckedHoverProperty, value); }
        }
        #endregion

        #region 选中后不可用状态下的图像
        /// <summary>
        /// 选中后不可用状态下的图像
        /// </summary>
        public static readonly DependencyProperty IImageCheckedDisabledProperty = ElementToggleButtonProperty.IImageCheckedDisabledProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 选中后不可用状态下的图像
        /// </summary>
        public ImageSource IImageCheckedDisabled
        {
            // Separate checked-disabled and indeterminate-disabled images let a disabled box still
            // show which of its three states it is in.
            get { return (ImageSource)GetValue(IImageCheckedDisabledProperty); }
            set { SetValue(IImageCheckedDisabledProperty, value); }
        }
        #endregion

        #region 半选状态下的图像
        /// <summary>
        /// 半选状态下的图像
        /// </summary>
        public static readonly DependencyProperty IImageNullCheckedNormalProperty = ElementToggleButtonProperty.IImageNullCheckedNormalProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 半选状态下的图像
        /// </summary>
        public ImageSource IImageNullCheckedNormal
        {
            // The NullChecked images are named for IsChecked being null, the indeterminate state.
            // A user click reaches that state only when IsThreeState is true; otherwise only code
            // or a binding can set it.
            get { return (ImageSource)GetValue(IImageNullCheckedNormalProperty); }
            set { SetValue(IImageNullCheckedNormalProperty, value); }
        }
        #endregion

        #region 半选状态下鼠标悬浮时的图像
        /// <summary>
        /// 半选状态下鼠标悬浮时的图像
        /// </summary>
        public static readonly DependencyProperty IImageNullCheckedHoverProperty = ElementToggleButtonProperty.IImageNullCheckedHoverProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 半选状态下鼠标悬浮时的图像
        /// </summary>
        public ImageSource IImageNullCheckedHover
        {
            get { return (ImageSource)GetValue(IImageNullCheckedHoverProperty); }
            set { SetValue(IImageNullCheckedHoverProperty, value); }
        }
        #endregion

        #region 半选状态下不可用状态下的图像
        /// <summary>
        /// 半选状态下不可用状态下的图像
        /// </summary>
        public static readonly DependencyProperty IImageNullCheckedDisabledProperty = ElementToggleButtonProperty.IImageNullCheckedDisabledProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 半选状态下不可用状态下的图像
        /// </summary>
        public ImageSource IImageNullCheckedDisabled
        {
            get { return (ImageSource)GetValue(IImageNullCheckedDisabledProperty); }
            set { SetValue(IImageNullCheckedDisabledProperty, value); }
        }
        #endregion

        #region 按钮图像水平方向内容对齐方式
        /// <summary>
        /// 按钮图像水平方向内容对齐方式
        /// </summary>
        public static readonly DependencyProperty IImageHorizontalAlignmentProperty = ElementButtonProperty.IImageHorizontalAlignmentProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 按钮图像水平方向内容对齐方式
        /// </summary>
        public HorizontalAlignment IImageHorizontalAlignment
        {
            // Image alignment and content alignment are separate properties, so the image and the
            // text can be placed independently.
            get { return (HorizontalAlignment)GetValue(IImageHorizontalAlignmentProperty); }
            set { SetValue(IImageHorizontalAlignmentProperty, value); }
        }
        #endregion

        #region 按钮图像垂直方向对齐方式
        /// <summary>
        /// 按钮图像垂直方向对齐方式
        /// </summary>
        public static readonly DependencyProperty IImageVerticalAlignmentProperty = ElementButtonProperty.IImageVerticalAlignmentProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 按钮图像垂直方向对齐方式
        /// </summary>
        public VerticalAlignment IImageVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IImageVerticalAlignmentProperty); }
            set { SetValue(IImageVerticalAlignmentProperty, value); }
        }
        #endregion

        #region 按钮图像位置
        /// <summary>
        /// 按钮图像位置
        /// </summary>
        public static readonly DependencyProperty IImageDockProperty = ElementButtonProperty.IImageDockProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 按钮图像位置
        /// </summary>
        public Dock IImageDock
        {
            // Dock is the DockPanel enum with Left, Top, Right and Bottom; how it positions the
            // image is decided by the template that binds it.
            get { return (Dock)GetValue(IImageDockProperty); }
            set { SetValue(IImageDockProperty, value); }
        }
        #endregion

        #region 按钮图像位置偏移量
        /// <summary>
        /// 按钮图像位置偏移量
        /// </summary>
        public static readonly DependencyProperty IImageMarginProperty = ElementButtonProperty.IImageMarginProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 按钮图像位置偏移量
        /// </summary>
        public Thickness IImageMargin
        {
            // Thickness order is left, top, right, bottom; for example new Thickness(4, 0, 0, 0)
            // adds 4 device-independent units on the left only.
            get { return (Thickness)GetValue(IImageMarginProperty); }
            set { SetValue(IImageMarginProperty, value); }
        }
        #endregion

        #region 按钮图像填充方式
        /// <summary>
        /// 按钮图像填充方式
        /// </summary>
        public static readonly DependencyProperty IImageStretchProperty = ElementButtonProperty.IImageStretchProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 按钮图像填充方式
        /// </summary>
        public Stretch IImageStretch
        {
            // Stretch takes None, Fill, Uniform or UniformToFill. Uniform keeps the aspect ratio
            // inside the available box, while Fill distorts the image to fill it.
            get { return (Stretch)GetValue(IImageStretchProperty); }
            set { SetValue(IImageStretchProperty, value); }
        }
        #endregion

        #region 按钮文本装饰样式
        /// <summary>
        /// 按钮文本装饰样式
        /// </summary>
        public static readonly DependencyProperty ITextDecorationProperty = ElementButtonProperty.ITextDecorationProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 按钮文本装饰样式
        /// </summary>
        public TextDecorationCollection ITextDecoration
        {
            // TextDecorationCollection is a Freezable, so a frozen shared instance such as
            // TextDecorations.Underline can be assigned but not modified afterwards.
            get { return (TextDecorationCollection)GetValue(ITextDecorationProperty); }
            set { SetValue(ITextDecorationProperty, value); }
        }
        #endregion

        #region 按钮文本水平方向内容对齐方式
        /// <summary>
        /// 按钮文本水平方向内容对齐方式
        /// </summary>
        public static readonly DependencyProperty IContentHorizontalAlignmentProperty = ElementButtonProperty.IContentHorizontalAlignmentProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 按钮文本水平方向内容对齐方式
        /// </summary>
        public HorizontalAlignment IContentHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(IContentHorizontalAlignmentProperty); }
            set { SetValue(IContentHorizontalAlignmentProperty, value); }
        }
        #endregion

        #region 按钮文本垂直方向对齐方式
        /// <summary>
        /// 按钮文本垂直方向对齐方式
        /// </summary>
        public static readonly DependencyProperty IContentVerticalAlignmentProperty = ElementButtonProperty.IContentVerticalAlignmentProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 按钮文本垂直方向对齐方式
        /// </summary>
        public VerticalAlignment IContentVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IContentVerticalAlignmentProperty); }
            set { SetValue(IContentVerticalAlignmentProperty, value); }
        }
        #endregion

        #region 按钮点击模式
        /// <summary>
        /// 按钮点击模式
        /// </summary>
        public static readonly DependencyProperty IButtonModeProperty = ElementButtonProperty.IButtonModeProperty.AddOwner(typeof(ICheckBoxBase));

        /// <summary>
        /// 按钮点击模式
        /// </summary>
        public Enum.ButtonMode IButtonMode
        {
            // Enum here resolves through the enclosing UI.Controls namespaces before the using
            // directives are consulted, so it names the library's own Enum container rather than
            // System.Enum. SetValue checks the value against the property type and throws
            // ArgumentException for a value of another type, so the cast always sees a ButtonMode.
            get { return (Enum.ButtonMode)GetValue(IButtonModeProperty); }
            set { SetValue(IButtonModeProperty, value); }
        }
        #endregion 
        #endregion
    }
}
