/*
 * Adds button settings on top of the border, foreground and background sets: an image for each
 * state, the alignment of the image and of the content, a ButtonMode, a text decoration and text
 * alignment, and the image's dock side and margin. Unlike the inherited colour and border sets,
 * most of these use plain PropertyMetadata and do not inherit down the element tree;
 * ITextAlignment is the only one here flagged Inherits. The four state images and the text
 * decoration default to null, and IButtonMode defaults to ButtonMode.Content.
 */
using System.Windows;
using System.Windows.Media;
using CustomControls.Enum;
using System.Windows.Controls;

namespace CustomControls.Controls.ElementProperty;

    /// <summary>
    /// Base of ElementToggleButtonProperty, which adds checked-state values to these.
    /// </summary>
    public class ElementButtonProperty : ElementBorderProperty
    {

        #region 构造函数

        /// <summary>
        /// Empty. The static registrations happen at type initialization.
        /// </summary>
        public ElementButtonProperty()
        {

        }

        #endregion

        #region 图片属性

        /// <summary> 正常状态下 Image </summary>
        public static readonly DependencyProperty IImageNormalProperty =
            DependencyProperty.Register("IImageNormal", typeof(ImageSource), typeof(ElementButtonProperty), new PropertyMetadata(null));

        /// <summary> 悬浮状态下 Image </summary>
        public static readonly DependencyProperty IImageHoverProperty =
            DependencyProperty.Register("IImageHover", typeof(ImageSource), typeof(ElementButtonProperty), new PropertyMetadata(null));

        /// <summary> 点击状态下 Image </summary>
        public static readonly DependencyProperty IImagePressedProperty =
            DependencyProperty.Register("IImagePressed", typeof(ImageSource), typeof(ElementButtonProperty), new PropertyMetadata(null));

        /// <summary> 禁用状态下禁用 Image </summary>
        public static readonly DependencyProperty IImageDisabledProperty =
             DependencyProperty.Register("IImageDisabled", typeof(ImageSource), typeof(ElementButtonProperty), new PropertyMetadata(null));

        #endregion

        #region 图片设置属性

        /// <summary> Image 对齐方式 </summary>
        public static readonly DependencyProperty IImageHorizontalAlignmentProperty =
            DependencyProperty.Register("IImageHorizontalAlignment", typeof(HorizontalAlignment), typeof(ElementButtonProperty), new PropertyMetadata(HorizontalAlignment.Center));
        /// <summary>
        /// Vertical counterpart of IImageHorizontalAlignment. Both default to Center, so an unset
        /// image resolves to the middle on both axes.
        /// </summary>
        public static readonly DependencyProperty IImageVerticalAlignmentProperty =
            DependencyProperty.Register("IImageVerticalAlignment", typeof(VerticalAlignment), typeof(ElementButtonProperty), new PropertyMetadata(VerticalAlignment.Center));


        /// <summary>
        /// Aligns the content separately from the image, so the two can be placed independently.
        /// The default is Center.
        /// </summary>
        public static readonly DependencyProperty IContentHorizontalAlignmentProperty =
            DependencyProperty.Register("IContentHorizontalAlignment", typeof(HorizontalAlignment), typeof(ElementButtonProperty), new PropertyMetadata(HorizontalAlignment.Center));
        /// <summary>
        /// Defaults to Center, like the horizontal value.
        /// </summary>
        public static readonly DependencyProperty IContentVerticalAlignmentProperty =
            DependencyProperty.Register("IContentVerticalAlignment", typeof(VerticalAlignment), typeof(ElementButtonProperty), new PropertyMetadata(VerticalAlignment.Center));

        #endregion
        #region 翻译属性

        /// <summary> 按钮模式 </summary>
        public static readonly DependencyProperty IButtonModeProperty =
            DependencyProperty.Register("IButtonMode", typeof(ButtonMode), typeof(ElementButtonProperty), new PropertyMetadata(ButtonMode.Content));

        /// <summary> 文字下划线 </summary>
        public static readonly DependencyProperty ITextDecorationProperty = DependencyProperty.Register("ITextDecoration",
                    typeof(TextDecorationCollection), typeof(ElementButtonProperty), new PropertyMetadata(null));

        /// <summary> 文字对齐方式 </summary>
        public static readonly DependencyProperty ITextAlignmentProperty = DependencyProperty.Register("ITextAlignment",
            typeof(TextAlignment), typeof(ElementButtonProperty), new FrameworkPropertyMetadata(TextAlignment.Left, FrameworkPropertyMetadataOptions.Inherits));

        #endregion

        #region 翻译UI属性

        /// <summary> 图片方式 </summary>

        public static new readonly DependencyProperty IImageDockProperty =
        DependencyProperty.Register("IImageDock", typeof(Dock), typeof(ElementBaseProperty), new PropertyMetadata(Dock.Left));


        /// <summary>
        /// Like IImageDockProperty above, this is registered with ElementBaseProperty as owner
        /// rather than this class, so the name is recorded against that type. IImageDockProperty is
        /// declared static new, which hides any inherited member of the same name. The default,
        /// default(Thickness), is 0 on every side.
        /// </summary>
        public static readonly DependencyProperty IImageMarginProperty = DependencyProperty.Register("IImageMargin", typeof(Thickness), typeof(ElementBaseProperty), new PropertyMetadata(default(Thickness)));

        #endregion
    }
