/*
 * Wraps a PasswordBox and a TextBox from the control template behind one Password dependency
 * property and keeps all three holding the same string. An edit in either inner box runs that
 * box's change handler, which writes Password and then the other box. An outside set of Password
 * runs the PasswordChanged callback, which writes both boxes. The _isCanSet flag is cleared during
 * handler-driven writes so the callback does not push the value back. Each handler returns early
 * when its box already equals Password, which stops the echo events. The other properties only
 * store style values with defaults.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CustomControls.Controls
{
    public class CustomPasswordBox : Control
    {
        #region private properties

        /// <summary>
        /// Template part named PART_Password; null until OnApplyTemplate finds it. The handlers use
        /// it without a check, which works because they are attached only when both parts exist.
        /// </summary>
        private PasswordBox _passwordBox;

        /// <summary>
        /// Template part named PART_Text; it receives the same string as the masked box and is
        /// looked up the same way.
        /// </summary>
        private TextBox _textBox;

        /// <summary>
        /// True except while an inner-box handler is copying a typed value. While it is false, the
        /// Password callback returns at once, so the handler alone updates the other box.
        /// </summary>
        private bool _isCanSet = true;

        #endregion
        
        #region CustomDependencyProperty

        public static readonly DependencyProperty CPBSelectionBrushProperty =
            DependencyProperty.Register(
                "CPBSelectionBrush",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Blue));

        /// <summary>
        /// Defaults to an empty string. PasswordChanged runs on each change and pushes the new
        /// value into both inner boxes unless _isCanSet is false.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register(
                "Password",
                typeof(string),
                typeof(CustomPasswordBox),
                new PropertyMetadata(string.Empty, PasswordChanged));

        public static readonly DependencyProperty IsShowPasswordProperty =
            DependencyProperty.Register(
                "IsShowPassword",
                typeof(bool),
                typeof(CustomPasswordBox),
                new PropertyMetadata(false));

        /// <summary>
        /// The default mask is '*'. PasswordCharChanged copies later values to the inner
        /// PasswordBox once it exists, and OnApplyTemplate copies the current value when a template
        /// is applied.
        /// </summary>
        public static readonly DependencyProperty PasswordCharProperty =
            DependencyProperty.Register(
                "PasswordChar",
                typeof(char),
                typeof(CustomPasswordBox),
                new PropertyMetadata('*', PasswordCharChanged));

        public static readonly DependencyProperty IInputPromptHorizontalAlignmentProperty =
            DependencyProperty.Register(
                "IInputPromptHorizontalAlignment",
                typeof(HorizontalAlignment),
                typeof(CustomPasswordBox),
                new PropertyMetadata(HorizontalAlignment.Center));

        public static readonly DependencyProperty CPBBorderCornerRadiusProperty =
            DependencyProperty.Register(
                "CPBBorderCornerRadius",
                typeof(CornerRadius),
                typeof(CustomPasswordBox),
                new PropertyMetadata(new CornerRadius(0, 0, 0, 0)));

        /// <summary>
        /// The four border brushes for normal, hover, focused and disabled all default to Gray, and
        /// the four backgrounds below default to Transparent. The states therefore carry identical
        /// values until a style or caller sets them.
        /// </summary>
        public static readonly DependencyProperty CPBBorderBrushNormalProperty =
            DependencyProperty.Register(
                "CPBBorderBrushNormal",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Gray));

        public static readonly DependencyProperty CPBBorderBrushHoverProperty =
            DependencyProperty.Register(
                "CPBBorderBrushHover",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Gray));

        public static readonly DependencyProperty CPBBorderBrushFocusedProperty =
            DependencyProperty.Register(
                "CPBBorderBrushFocused",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Gray));

        public static readonly DependencyProperty CPBBorderBrushDisabledProperty =
            DependencyProperty.Register(
                "CPBBorderBrushDisabled",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Gray));

        public static readonly DependencyProperty CPBBackgroundNormalProperty =
            DependencyProperty.Register(
                "CPBBackgroundNormal",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CPBBackgroundHoverProperty =
            DependencyProperty.Register(
                "CPBBackgroundHover",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CPBBackgroundFocusedProperty =
            DependencyProperty.Register(
                "CPBBackgroundFocused",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CPBBackgroundDisabledProperty =
            DependencyProperty.Register(
                "CPBBackgroundDisabled",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CPBTextInputTipProperty =
            DependencyProperty.Register(
                "CPBTextInputTip",
                typeof(string),
                typeof(CustomPasswordBox),
                new PropertyMetadata(""));

        public static readonly DependencyProperty CPBTextInputTipForegroundProperty =
            DependencyProperty.Register(
                "CPBTextInputTipForeground",
                typeof(Brush),
                typeof(CustomPasswordBox),
                new PropertyMetadata(Brushes.Gray));

        #endregion

        #region Init

        static CustomPasswordBox()
        {
            // Points the default style key at this type, so WPF looks up the style and template
            // keyed by CustomPasswordBox instead of the one for Control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomPasswordBox),
                new FrameworkPropertyMetadata(typeof(CustomPasswordBox)));
        }
        
        public override void OnApplyTemplate()
        {
            // Both parts are looked up by name each time a template is applied. A missing part, or
            // a part of another type, becomes null through the as cast.
            _passwordBox = Template.FindName("PART_Password", this) as PasswordBox;
            _textBox = Template.FindName("PART_Text", this) as TextBox;
            // Syncing is wired only when both parts exist. Otherwise no handlers are attached and
            // neither inner box is seeded.
            if (_textBox != null && _passwordBox != null)
            {
                // The handler is attached before the password is seeded, so seeding raises
                // PasswordChanged. The handler then finds the box equal to Password and returns
                // without writing back.
                _passwordBox.PasswordChanged += _passwordBox_PasswordChanged;
                _passwordBox.PasswordChar = PasswordChar;
                _passwordBox.Password = Password;
                // The text box is seeded last in the same way; any TextChanged it raises finds
                // Text equal to Password and returns.
                _textBox.TextChanged += CustomPasswordBox_TextChanged;
                _textBox.Text = Password;
            }
            else
            {
                // Reached when either part is missing. The fields still hold whichever part was
                // found, and the Password callback keeps updating that one on later sets.
                base.OnApplyTemplate();
            }
        }

        /// <summary>
        /// TextChange事件
        /// </summary>
        private void CustomPasswordBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var text = ((TextBox) sender).Text;
            // Equal text means the change came from a Password set or from the other box, so
            // returning here ends the echo loop.
            if (text == this.Password) return;
            // Clearing the flag makes the Password callback skip its push, so the text box being
            // edited is not rewritten. The password box is then set directly instead.
            _isCanSet = false;
            this.Password = text;
            // Setting the masked box raises its PasswordChanged, whose handler finds the value
            // equal to Password and returns. Example: typing 'ab' in the text box sets Password
            // and the masked box to 'ab' and stops there.
            _passwordBox.Password = ((TextBox) sender).Text;
            _isCanSet = true;
        }

        /// <summary>
        /// PasswordChanged事件
        /// </summary>
        private void _passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var password = ((PasswordBox) sender).Password;
            if (password == this.Password) return;
            // The same pattern runs in the other direction. With the flag cleared the Password
            // callback does nothing, and the TextChanged raised by the next write returns because
            // Text already equals Password.
            _isCanSet = false;
            this.Password = password;
            _textBox.Text = password;
            _isCanSet = true;
        }

        #endregion

        #region Properties

        public Brush CPBSelectionBrush
        {
            get { return (Brush) GetValue(CPBSelectionBrushProperty); }
            set { SetValue(CPBSelectionBrushProperty, value); }
        }

        public string Password
        {
            get { return (string) GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        public bool IsShowPassword
        {
            get { return (bool) GetValue(IsShowPasswordProperty); }
            set { SetValue(IsShowPasswordProperty, value); }
        }

        public char PasswordChar
        {
            get { return (char) GetValue(PasswordCharProperty); }
            set { SetValue(PasswordCharProperty, value); }
        }

        public HorizontalAlignment IInputPromptHorizontalAlignment
        {
            get { return (HorizontalAlignment) GetValue(IInputPromptHorizontalAlignmentProperty); }
            set { SetValue(IInputPromptHorizontalAlignmentProperty, value); }
        }

        public CornerRadius CPBBorderCornerRadius
        {
            get { return (CornerRadius) GetValue(CPBBorderCornerRadiusProperty); }
            set { SetValue(CPBBorderCornerRadiusProperty, value); }
        }

        public Brush CPBBorderBrushNormal
        {
            get { return (Brush) GetValue(CPBBorderBrushNormalProperty); }
            set { SetValue(CPBBorderBrushNormalProperty, value); }
        }

        public Brush CPBBorderBrushHover
        {
            get { return (Brush) GetValue(CPBBorderBrushHoverProperty); }
            set { SetValue(CPBBorderBrushHoverProperty, value); }
        }

        public Brush CPBBorderBrushFocused
        {
            get { return (Brush) GetValue(CPBBorderBrushFocusedProperty); }
            set { SetValue(CPBBorderBrushFocusedProperty, value); }
        }

        public Brush CPBBorderBrushDisabled
        {
            get { return (Brush) GetValue(CPBBorderBrushDisabledProperty); }
            set { SetValue(CPBBorderBrushDisabledProperty, value); }
        }

        public Brush CPBBackgroundNormal
        {
            get { return (Brush) GetValue(CPBBackgroundNormalProperty); }
            set { SetValue(CPBBackgroundNormalProperty, value); }
        }

        public Brush CPBBackgroundHover
        {
            get { return (Brush) GetValue(CPBBackgroundHoverProperty); }
            set { SetValue(CPBBackgroundHoverProperty, value); }
        }

        public Brush CPBBackgroundFocused
        {
            get { return (Brush) GetValue(CPBBackgroundFocusedProperty); }
            set { SetValue(CPBBackgroundFocusedProperty, value); }
        }

        public Brush CPBBackgroundDisabled
        {
            get { return (Brush) GetValue(CPBBackgroundDisabledProperty); }
            set { SetValue(CPBBackgroundDisabledProperty, value); }
        }

        public string CPBTextInputTip
        {
            get { return (string) GetValue(CPBTextInputTipProperty); }
            set { SetValue(CPBTextInputTipProperty, value); }
        }

        public Brush CPBTextInputTipForeground
        {
            get { return (Brush) GetValue(CPBTextInputTipForegroundProperty); }
            set { SetValue(CPBTextInputTipForegroundProperty, value); }
        }

        #endregion

        #region PropertyChanged Methods

        /// <summary>
        /// PasswordChar PropertyChanged.
        /// </summary>
        private static void PasswordCharChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (CustomPasswordBox) d;
            // Before a template is applied _passwordBox is null and nothing is copied;
            // OnApplyTemplate copies PasswordChar later. ToString turns the boxed char into a
            // one-character string, and its first character becomes the mask, so the inner box
            // gets exactly the new PasswordChar.
            if (item?._passwordBox != null)
                item._passwordBox.PasswordChar =
                    (e.NewValue == null) ? '*' : e.NewValue.ToString().ToCharArray()[0];
        }

        /// <summary>
        /// Password PropertyChanged.
        /// </summary>
        private static void PasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (CustomPasswordBox) d;
            // False only while an inner-box handler is writing Password. That handler updates the
            // other box itself, so returning here leaves the box being edited alone.
            if (!item._isCanSet) return;
            // An outside set reaches here with the flag true and writes both boxes. The change
            // events they raise find the value equal to Password and return. A null Password is
            // passed on as null.
            if (item._passwordBox != null) item._passwordBox.Password = e.NewValue?.ToString();
            if (item._textBox != null) item._textBox.Text = e.NewValue?.ToString();
        }

        #endregion
    }
}
