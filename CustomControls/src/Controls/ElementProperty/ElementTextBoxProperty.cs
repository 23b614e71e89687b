/*
 * Adds text-box settings on top of the border, foreground and background sets: a prompt text with
 * its margin, font size, brush and alignment; focused-state brushes and a focused border
 * thickness; and a selection brush. The focused background, foreground and border brush are
 * flagged Inherits and default to Brushes.Transparent. The focused thickness defaults to 0 and
 * does not inherit. The prompt values use plain PropertyMetadata, with defaults of empty text,
 * zero margin, size 12, a transparent brush, and Left and Center alignment. The selection brush
 * defaults to Brushes.Blue, and ElementPasswordBoxProperty derives from this class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CustomControls.Controls.ElementProperty;

    /// <summary>
    /// Each default is checked against the registered property type when its field is initialized.
    /// That is why the prompt font size passes (double)12: a boxed int 12 would not match
    /// typeof(double), Register would throw, and initialization of the type would fail. The focused
    /// values are separate properties from the Normal, Hover, Pressed and Disabled sets inherited
    /// from the base classes.
    /// </summary>
    public class ElementTextBoxProperty : ElementBorderProperty
    {
        #region 构造函数

        /// <summary>
        /// Empty. The registrations are static and run once, when the type is first used, before
        /// any instance exists.
        /// </summary>
        public ElementTextBoxProperty()
        {

        }

        #endregion
        /// <summary> 输入提示文字 </summary>
        public static readonly DependencyProperty IInputPromptTextProperty = DependencyProperty.Register("IInputPromptText",
            typeof(string), typeof(ElementTextBoxProperty), new PropertyMetadata(""));


        /// <summary> 输入提示文字 - 边距 </summary>
        public static readonly DependencyProperty IInputPromptMarginProperty = DependencyProperty.Register("IInputPromptMargin",
            typeof(Thickness), typeof(ElementTextBoxProperty), new PropertyMetadata(new Thickness(0)));

        /// <summary> 输入提示文字 - 字体大小 </summary>
        public static readonly DependencyProperty IInputPromptFontSizeProperty = DependencyProperty.Register("IInputPromptFontSize",
            typeof(double), typeof(ElementTextBoxProperty), new PropertyMetadata((double)12));

        /// <summary> 输入提示文字 - 颜色 </summary>
        public static readonly DependencyProperty IInputPromptForegroundProperty = DependencyProperty.Register("IInputPromptForeground",
            typeof(Brush), typeof(ElementTextBoxProperty), new PropertyMetadata(Brushes.Transparent));

        /// <summary> 输入提示文字 - 对齐方向 </summary>
        public static readonly DependencyProperty IInputPromptHorizontalAlignmentProperty = DependencyProperty.Register("IInputPromptHorizontalAlignment",
            typeof(HorizontalAlignment), typeof(ElementTextBoxProperty), new PropertyMetadata(HorizontalAlignment.Left));

        /// <summary> 输入提示文字 - 对齐方向 </summary>
        public static readonly DependencyProperty IInputPromptVerticalAlignmentProperty = DependencyProperty.Register("IInputPromptVerticalAlignment",
            typeof(VerticalAlignment), typeof(ElementTextBoxProperty), new PropertyMetadata(VerticalAlignment.Center));



        /// <summary> 获得焦点状态下控件 Background </summary>
        public static readonly DependencyProperty IBackgroundFocusedProperty =
            DependencyProperty.Register("IBackgroundFocused", typeof(Brush), typeof(ElementTextBoxProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 获得焦点状态下控件 Foreground </summary>
        public static readonly DependencyProperty IForegroundFocusedProperty =
            DependencyProperty.Register("IForegroundFocused", typeof(Brush), typeof(ElementTextBoxProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));


        /// <summary> 获得焦点状态下控件 BorderBrush </summary>
        public static readonly DependencyProperty IBorderBrushFocusedProperty =
            DependencyProperty.Register("IBorderBrushFocused", typeof(Brush), typeof(ElementTextBoxProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 获得焦点状态下控件 BorderThickness </summary>
        public static readonly DependencyProperty IBorderThicknessFocusedProperty =
            DependencyProperty.Register("IBorderThicknessFocused", typeof(Thickness), typeof(ElementTextBoxProperty), new PropertyMetadata(new Thickness(0)));


        /// <summary> 输入框选择时颜色 </summary>
        public static readonly DependencyProperty ISelectionBrushProperty = DependencyProperty.Register("ISelectionBrush",
            typeof(Brush), typeof(ElementTextBoxProperty), new PropertyMetadata(Brushes.Blue));

    }
