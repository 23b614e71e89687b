/*
 * Registers foreground and background brushes for four states (Normal, Hover, Pressed and
 * Disabled) as dependency properties owned by this class. All eight are flagged Inherits, so a
 * brush set on an ancestor can reach descendants that do not set their own. Foregrounds default to
 * Brushes.Black and backgrounds to Brushes.White, which gives black on white in every state until
 * a style or binding changes them. ElementBorderProperty builds on this class, and the button,
 * list item, text box and toggle button property classes build on that.
 */
using System.Windows;
using System.Windows.Media;

namespace CustomControls.Controls.ElementProperty;

    /// <summary>
    /// Sits between ElementBaseProperty and ElementBorderProperty. It keeps no instance state, only
    /// static identifiers, and XAML setters and bindings must use the registered names exactly, for
    /// example "IForegroundHover".
    /// </summary>
    public class ElementControlProperty : ElementBaseProperty
    {
        #region 构造函数

        /// <summary>
        /// Empty. Registration happens once per type, when its static fields are initialized.
        /// </summary>
        public ElementControlProperty()
        {

        }

        #endregion


        #region 前景颜色属性

        /// <summary> 正常状态下前景颜色 </summary>
        public static readonly DependencyProperty IForegroundNormalProperty =
            DependencyProperty.Register("IForegroundNormal", typeof(Brush), typeof(ElementControlProperty), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 悬浮状态下前景颜色 </summary>
        public static readonly DependencyProperty IForegroundHoverProperty =
            DependencyProperty.Register("IForegroundHover", typeof(Brush), typeof(ElementControlProperty), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 点击状态下前景颜色 </summary>
        public static readonly DependencyProperty IForegroundPressedProperty =
            DependencyProperty.Register("IForegroundPressed", typeof(Brush), typeof(ElementControlProperty), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 禁用状态下前景颜色 </summary>
        public static readonly DependencyProperty IForegroundDisabledProperty =
            DependencyProperty.Register("IForegroundDisabled", typeof(Brush), typeof(ElementControlProperty), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        #endregion

        #region 背景颜色属性

        /// <summary> 正常状态下背景颜色 </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty =
            DependencyProperty.Register("IBackgroundNormal", typeof(Brush), typeof(ElementControlProperty), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 悬浮状态下背景颜色 </summary>
        public static readonly DependencyProperty IBackgroundHoverProperty =
            DependencyProperty.Register("IBackgroundHover", typeof(Brush), typeof(ElementControlProperty), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 点击状态下背景颜色 </summary>
        public static readonly DependencyProperty IBackgroundPressedProperty =
            DependencyProperty.Register("IBackgroundPressed", typeof(Brush), typeof(ElementControlProperty), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 禁用状态下背景颜色 </summary>
        public static readonly DependencyProperty IBackgroundDisabledProperty =
            DependencyProperty.Register("IBackgroundDisabled", typeof(Brush), typeof(ElementControlProperty), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));

        #endregion

    }
