/*
 * Adds checked-state settings to the button set. It registers a border brush, a border thickness,
 * a background and a foreground for the checked state. It also registers images for the checked
 * and unchecked ("NullChecked") states, each with Normal, Hover and Disabled variants but no
 * Pressed variant, plus one plain IImageChecked. The checked brushes are flagged Inherits: the
 * background and border brush default to Brushes.Transparent, and the foreground defaults to
 * Brushes.Black, matching the foreground default from ElementControlProperty. The checked
 * thickness defaults to 0 and does not inherit, and all seven images default to null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CustomControls.Controls.ElementProperty;

    /// <summary>
    /// Derives from ElementButtonProperty, so IImageNormal through IImageDisabled also exist here
    /// alongside the checked and NullChecked images. These are distinct properties, and setting one
    /// family does not change the other.
    /// </summary>
    public class ElementToggleButtonProperty : ElementButtonProperty
    {
        #region 构造函数

        /// <summary>
        /// Empty. All registrations are static and happen at type initialization.
        /// </summary>
        public ElementToggleButtonProperty()
        {

        }

        #endregion

        #region 选中属性

        /// <summary> 选中状态下控件 BorderBrush </summary>
        public static readonly DependencyProperty IBorderBrushCheckedProperty =
            DependencyProperty.Register("IBorderBrushChecked", typeof(Brush), typeof(ElementToggleButtonProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 选中状态下控件 BorderThickness </summary>
        public static readonly DependencyProperty IBorderThicknessCheckedProperty =
            DependencyProperty.Register("IBorderThicknessChecked", typeof(Thickness), typeof(ElementToggleButtonProperty), new PropertyMetadata(new Thickness(0)));

        /// <summary> 选中状态下控件 Background </summary>
        public static readonly DependencyProperty IBackgroundCheckedProperty =
            DependencyProperty.Register("IBackgroundChecked", typeof(Brush), typeof(ElementToggleButtonProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 选中状态下控件 Foreground </summary>
        public static readonly DependencyProperty IForegroundCheckedProperty =
            DependencyProperty.Register("IForegroundChecked", typeof(Brush), typeof(ElementToggleButtonProperty), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));
        #endregion


        #region 图片属性

        /// <summary> 选中状态下控件 Image </summary>
        public static readonly DependencyProperty IImageCheckedProperty =
            DependencyProperty.Register("IImageChecked", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));

        /// <summary> 选中状态下正常 Image </summary>
        public static readonly DependencyProperty IImageCheckedNormalProperty =
            DependencyProperty.Register("IImageCheckedNormal", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));

        /// <summary> 选中状态下悬浮 Image </summary>
        public static readonly DependencyProperty IImageCheckedHoverProperty =
            DependencyProperty.Register("IImageCheckedHover", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));

        /// <summary> 选中状态下禁用 Image </summary>
        public static readonly DependencyProperty IImageCheckedDisabledProperty =
             DependencyProperty.Register("IImageCheckedDisabled", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));

        /// <summary> 未选中状态下正常 Image </summary>
        public static readonly DependencyProperty IImageNullCheckedNormalProperty =
            DependencyProperty.Register("IImageNullCheckedNormal", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));


        /// <summary> 未选中状态下悬浮 Image </summary>
        public static readonly DependencyProperty IImageNullCheckedHoverProperty =
            DependencyProperty.Register("IImageNullCheckedHover", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));

        /// <summary> 未选中状态下禁用 Image </summary>
        public static readonly DependencyProperty IImageNullCheckedDisabledProperty =
             DependencyProperty.Register("IImageNullCheckedDisabled", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));
        #endregion

    }
