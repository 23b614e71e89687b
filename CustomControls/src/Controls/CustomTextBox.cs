/*
 * Extends TextBox with dependency properties for corner radius, per-state border and background
 * brushes (normal, hover, focused, disabled), and a hint text with its own brush. The static
 * constructor directs WPF to a default style keyed to this type. None of the properties has a
 * change callback or is read by the class, so all their visual effects depend on a style or
 * template that binds them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CustomControls.Controls
{
    public class CustomTextBox : TextBox
    {
        /// <summary>
        /// Replacing the DefaultStyleKey means WPF looks up a style for CustomTextBox itself, and
        /// the control does not reuse TextBox's theme style.
        /// </summary>
        static CustomTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTextBox), new FrameworkPropertyMetadata(typeof(CustomTextBox)));
        }

        /// <summary>
        /// 边框四角的圆角设置
        /// </summary>
        public static readonly DependencyProperty CTBorderCornerRadiusProperty = DependencyProperty.Register("CTBorderCornerRadius", typeof(CornerRadius), typeof(CustomTextBox), new PropertyMetadata(new CornerRadius(0, 0, 0, 0)));
        /// <summary>
        /// The default is CornerRadius(0, 0, 0, 0), which gives square corners until a radius is
        /// set.
        /// </summary>
        public CornerRadius CTBorderCornerRadius
        {
            get { return (CornerRadius)GetValue(CTBorderCornerRadiusProperty); }
            set { SetValue(CTBorderCornerRadiusProperty, value); }
        }

        /// <summary>
        /// 边框颜色正常
        /// </summary>
        public static readonly DependencyProperty CTBorderBrushNormalProperty = DependencyProperty.Register("CTBorderBrushNormal", typeof(Brush), typeof(CustomTextBox), new PropertyMetadata(Brushes.Gray));
        /// <summary>
        /// All four border brushes default to Gray, so hover, focus and disabled look the same as
        /// normal until they are set separately.
        /// </summary>
        public Brush CTBorderBrushNormal
        {
            get { return (Brush)GetValue(CTBorderBrushNormalProperty); }
            set { SetValue(CTBorderBrushNormalProperty, value); }
        }

        /// <summary>
        /// 边框颜色悬停
        /// </summary>
        public static readonly DependencyProperty CTBorderBrushHoverProperty = DependencyProperty.Register("CTBorderBrushHover", typeof(Brush), typeof(CustomTextBox), new PropertyMetadata(Brushes.Gray));
        /// <summary>
        /// Like the other state brushes, this one is only stored; the class never copies it into
        /// BorderBrush.
        /// </summary>
        public Brush CTBorderBrushHover
        {
            get { return (Brush)GetValue(CTBorderBrushHoverProperty); }
            set { SetValue(CTBorderBrushHoverProperty, value); }
        }

        /// <summary>
        /// 边框颜色选中
        /// </summary>
        public static readonly DependencyProperty CTBorderBrushFocusedProperty = DependencyProperty.Register("CTBorderBrushFocused", typeof(Brush), typeof(CustomTextBox), new PropertyMetadata(Brushes.Gray));
        /// <summary>
        /// The focused brush is separate from the hover brush, so a template can show keyboard
        /// focus and mouse-over differently.
        /// </summary>
        public Brush CTBorderBrushFocused
        {
            get { return (Brush)GetValue(CTBorderBrushFocusedProperty); }
            set { SetValue(CTBorderBrushFocusedProperty, value); }
        }

        /// <summary>
        /// 边框颜色禁用
        /// </summary>
        public static readonly DependencyProperty CTBorderBrushDisabledProperty = DependencyProperty.Register("CTBorderBrushDisabled", typeof(Brush), typeof(CustomTextBox), new PropertyMetadata(Brushes.Gray));
        public Brush CTBorderBrushDisabled
        {
            get { return (Brush)GetValue(CTBorderBrushDisabledProperty); }
            set { SetValue(CTBorderBrushDisabledProperty, value); }
        }

        /// <summary>
        /// 边框背景颜色正常
        /// </summary>
        public static readonly DependencyProperty CTBackgroundNormalProperty = DependencyProperty.Register("CTBackgroundNormal", typeof(Brush), typeof(CustomTextBox), new PropertyMetadata(Brushes.Transparent));
        /// <summary>
        /// All four background brushes default to Transparent, so the state backgrounds show
        /// whatever lies behind the box until they are given values.
        /// </summary>
        public Brush CTBackgroundNormal
        {
            get { return (Brush)GetValue(CTBackgroundNormalProperty); }
            set { SetValue(CTBackgroundNormalProperty, value); }
        }

        /// <summary>
        /// 边框背景颜色悬停
        /// </summary>
        public static readonly DependencyProperty CTBackgroundHoverProperty = DependencyProperty.Register("CTBackgroundHover", typeof(Brush), typeof(CustomTextBox), new PropertyMetadata(Brushes.Transparent));
        public Brush CTBackgroundHover
        {
            get { return (Brush)GetValue(CTBackgroundHoverProperty); }
            set { SetValue(CTBackgroundHoverProperty, value); }
        }

        /// <summary>
        /// 边框背景颜色选中
        /// </summary>
        public static readonly DependencyProperty CTBackgroundFocusedProperty = DependencyProperty.Register("CTBackgroundFocused", typeof(Brush), typeof(CustomTextBox), new PropertyMetadata(Brushes.Transparent));
        public Brush CTBackgroundFocused
        {
            get { return (Brush)GetValue(CTBackgroundFocusedProperty); }
            set { SetValue(CTBackgroundFocusedProperty, value); }
        }

        /// <summary>
        /// 边框背景颜色禁用
        /// </summary>
        public static readonly DependencyProperty CTBackgroundDisabledProperty = DependencyProperty.Register("CTBackgroundDisabled", typeof(Brush), typeof(CustomTextBox), new PropertyMetadata(Brushes.Transparent));
        /// <summary>
        /// This brush is only stored, like the other state backgrounds; the class never writes it
        /// into Background when IsEnabled changes.
        /// </summary>
        public Brush CTBackgroundDisabled
        {
            get { return (Brush)GetValue(CTBackgroundDisabledProperty); }
            set { SetValue(CTBackgroundDisabledProperty, value); }
        }

        /// <summary>
        /// 输入提示文本
        /// </summary>
        public static readonly DependencyProperty CTTextInputTipProperty = DependencyProperty.Register("CTTextInputTip", typeof(string), typeof(CustomTextBox), new PropertyMetadata(""));
        /// <summary>
        /// The hint text is held separately from Text, so showing it never changes Text, and any
        /// binding on Text does not see the hint. When and where it appears is left to the
        /// template.
        /// </summary>
        public string CTTextInputTip
        {
            get { return (string)GetValue(CTTextInputTipProperty); }
            set { SetValue(CTTextInputTipProperty, value); }
        }

        /// <summary>
        /// 输入提示文本前景色
        /// </summary>
        public static readonly DependencyProperty CTTextInputTipForegroundProperty = DependencyProperty.Register("CTTextInputTipForeground", typeof(Brush), typeof(CustomTextBox), new PropertyMetadata(Brushes.Gray));
        /// <summary>
        /// The hint brush defaults to Gray and is separate from Foreground, so the hint can look
        /// different from the typed text.
        /// </summary>
        public Brush CTTextInputTipForeground
        {
            get { return (Brush)GetValue(CTTextInputTipForegroundProperty); }
            set { SetValue(CTTextInputTipForegroundProperty, value); }
        }
    }
}
