/*
 * Keeps a PasswordBox and a TextBox from the control template holding the same string as the
 * IPasswordText property. The styling properties are shared definitions added to this type with
 * AddOwner, so the template can bind to them. OnApplyTemplate hooks change handlers on both parts
 * and pushes the current mask character and text into them. After that, an edit in either part is
 * copied to the property and to the other part, and a change to the property from outside is
 * pushed into both parts. The _isCanSet flag stops the property callback from writing back into
 * the parts while a handler is setting the property.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using CustomControls.Controls.ElementProperty;

namespace CustomControls.Controls.IElement
{
    /// <summary>
    /// Templated control that needs a PasswordBox named PART_Password and a TextBox named
    /// PART_Text; unless the template has both, no syncing is wired and the properties only reach
    /// the template through its own bindings.
    /// </summary>
    public class IPasswordBoxBase : Control
    {
        /// <summary>
        /// Stays null until OnApplyTemplate finds a PasswordBox named PART_Password; every callback
        /// checks for null before using it.
        /// </summary>
        private PasswordBox _passwordBox;

        /// <summary>
        /// The visible-text part; same lifetime and null rule as _passwordBox.
        /// </summary>
        private TextBox _textBox;

        #region DependencyProperty

        /// <summary>
        /// AddOwner reuses the shared property definition, so the default value and metadata come
        /// from ElementControlProperty unless new metadata is passed, as it is for the two password
        /// properties below.
        /// </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty =
            ElementControlProperty.IBackgroundNormalProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBackgroundHoverProperty =
            ElementControlProperty.IBackgroundHoverProperty.AddOwner(typeof(IPasswordBoxBase));

        /// <summary>
        /// The Focused variants come from ElementTextBoxProperty, not ElementControlProperty, so
        /// their defaults follow that class.
        /// </summary>
        public static readonly DependencyProperty IBackgroundFocusedProperty =
            ElementTextBoxProperty.IBackgroundFocusedProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBackgroundDisabledProperty =
            ElementControlProperty.IBackgroundDisabledProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IForegroundNormalProperty =
            ElementControlProperty.IForegroundNormalProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IForegroundHoverProperty =
            ElementControlProperty.IForegroundHoverProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IForegroundFocusedProperty =
            ElementTextBoxProperty.IForegroundFocusedProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IForegroundDisabledProperty =
            ElementControlProperty.IForegroundDisabledProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBorderBrushNormalProperty =
            ElementBorderProperty.IBorderBrushNormalProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBorderBrushHoverProperty =
            ElementBorderProperty.IBorderBrushHoverProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBorderBrushFocusedProperty =
            ElementTextBoxProperty.IBorderBrushFocusedProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBorderBrushDisabledProperty =
            ElementBorderProperty.IBorderBrushDisabledProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBorderThicknessNormalProperty =
            ElementBorderProperty.IBorderThicknessNormalProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBorderThicknessHoverProperty =
            ElementBorderProperty.IBorderThicknessHoverProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBorderThicknessFocusedProperty =
            ElementTextBoxProperty.IBorderThicknessFocusedProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBorderThicknessDisabledProperty =
            ElementBorderProperty.IBorderThicknessDisabledProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IBorderCornerRadiusProperty =
            ElementBorderProperty.IBorderCornerRadiusProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IInputPromptTextProperty =
            ElementTextBoxProperty.IInputPromptTextProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IInputPromptMarginProperty =
            ElementTextBoxProperty.IInputPromptMarginProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IInputPromptForegroundProperty =
            ElementTextBoxProperty.IInputPromptForegroundProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IInputPromptFontSizeProperty =
            ElementTextBoxProperty.IInputPromptFontSizeProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IInputPromptHorizontalAlignmentProperty =
           ElementTextBoxProperty.IInputPromptHorizontalAlignmentProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty IInputPromptVerticalAlignmentProperty =
            ElementTextBoxProperty.IInputPromptVerticalAlignmentProperty.AddOwner(typeof(IPasswordBoxBase));

        public static readonly DependencyProperty ISelectionBrushProperty =
            ElementTextBoxProperty.ISelectionBrushProperty.AddOwner(typeof(IPasswordBoxBase));

        /// <summary>
        /// New metadata for this owner: the mask defaults to '*' and PasswordCharChanged runs on
        /// every change.
        /// </summary>
        public static readonly DependencyProperty IPasswordCharProperty =
            ElementPasswordBoxProperty.IPasswordCharProperty.AddOwner(typeof(IPasswordBoxBase), new PropertyMetadata('*', PasswordCharChanged));

        public static readonly DependencyProperty IIsShowPasswordProperty =
            ElementPasswordBoxProperty.IIsShowPasswordProperty.AddOwner(typeof(IPasswordBoxBase));

        /// <summary>
        /// Defaults to an empty string, and PasswordChanged runs on every change; this is the
        /// single value both template parts mirror.
        /// </summary>
        public static readonly DependencyProperty IPasswordTextProperty =
            ElementPasswordBoxProperty.IPasswordTextProperty.AddOwner(typeof(IPasswordBoxBase), new PropertyMetadata("", PasswordChanged));
        #endregion

        //------------------------------- 依赖属性相关 ---------------------------------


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

        public Brush IBackgroundFocused
        {
            get { return (Brush)GetValue(IBackgroundFocusedProperty); }
            set { SetValue(IBackgroundFocusedProperty, value); }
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

        public Brush IForegroundFocused
        {
            get { return (Brush)GetValue(IForegroundFocusedProperty); }
            set { SetValue(IForegroundFocusedProperty, value); }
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

        public Brush IBorderBrushFocused
        {
            get { return (Brush)GetValue(IBorderBrushFocusedProperty); }
            set { SetValue(IBorderBrushFocusedProperty, value); }
        }

        public Brush IBorderBrushDisabled
        {
            get { return (Brush)GetValue(IBorderBrushDisabledProperty); }
            set { SetValue(IBorderBrushDisabledProperty, value); }
        }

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

        public Thickness IBorderThicknessFocused
        {
            get { return (Thickness)GetValue(IBorderThicknessFocusedProperty); }
            set { SetValue(IBorderThicknessFocusedProperty, value); }
        }

        public Thickness IBorderThicknessDisabled
        {
            get { return (Thickness)GetValue(IBorderThicknessDisabledProperty); }
            set { SetValue(IBorderThicknessDisabledProperty, value); }
        }

        public CornerRadius IBorderCornerRadius
        {
            get { return (CornerRadius)GetValue(IBorderCornerRadiusProperty); }
            set { SetValue(IBorderCornerRadiusProperty, value); }
        }

        public string IInputPromptText
        {
            get { return (string)GetValue(IInputPromptTextProperty); }
            set { SetValue(IInputPromptTextProperty, value); }
        }

        public Thickness IInputPromptMargin
        {
            get { return (Thickness)GetValue(IInputPromptMarginProperty); }
            set { SetValue(IInputPromptMarginProperty, value); }
        }

        public Brush IInputPromptForeground
        {
            get { return (Brush)GetValue(IInputPromptForegroundProperty); }
            set { SetValue(IInputPromptForegroundProperty, value); }
        }

        public double IInputPromptFontSize
        {
            get { return (double)GetValue(IInputPromptFontSizeProperty); }
            set { SetValue(IInputPromptFontSizeProperty, value); }
        }

        public HorizontalAlignment IInputPromptHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(IInputPromptHorizontalAlignmentProperty); }
            set { SetValue(IInputPromptHorizontalAlignmentProperty, value); }
        }

        public VerticalAlignment IInputPromptVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IInputPromptVerticalAlignmentProperty); }
            set { SetValue(IInputPromptVerticalAlignmentProperty, value); }
        }

        /// <summary>
        /// The getter casts straight to char, so the stored value must be a char.
        /// </summary>
        public char IPasswordChar
        {
            get { return (char)GetValue(IPasswordCharProperty); }
            set { SetValue(IPasswordCharProperty, value); }
        }

        public bool IIsShowPassword
        {
            get { return (bool)GetValue(IIsShowPasswordProperty); }
            set { SetValue(IIsShowPasswordProperty, value); }
        }

        public string IPasswordText
        {
            get { return (string)GetValue(IPasswordTextProperty); }
            set { SetValue(IPasswordTextProperty, value); }
        }

        public Brush ISelectionBrush
        {
            get { return (Brush)GetValue(ISelectionBrushProperty); }
            set { SetValue(ISelectionBrushProperty, value); }
        }

        //------------------------------- Other -----------------------------------

        static IPasswordBoxBase()
        {
            // Makes the control look up its default style by this type, so a style keyed by
            // IPasswordBoxBase must supply the template with both parts.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(IPasswordBoxBase),
                new FrameworkPropertyMetadata(typeof(IPasswordBoxBase)));
        }

        public override void OnApplyTemplate()
        {
            // The as casts yield null when the name is missing or the element is of another type.
            _passwordBox = Template.FindName("PART_Password", this) as PasswordBox;
            _textBox = Template.FindName("PART_Text", this) as TextBox;
            // Both parts are needed because each handler writes into the other; if only one is
            // found, neither is wired.
            if (_textBox != null && _passwordBox != null)
            {
                // The handler is attached before Password is assigned, so the assignment on the
                // next lines raises it; it then finds the text equal to IPasswordText and returns
                // at once.
                _passwordBox.PasswordChanged += _passwordBox_PasswordChanged;
                // The mask is copied here because PasswordCharChanged does nothing while
                // _passwordBox is still null.
                _passwordBox.PasswordChar = IPasswordChar;
                // Carries over any IPasswordText set before the template was applied, since
                // PasswordChanged could only skip the null parts at that time.
                _passwordBox.Password = IPasswordText;
                _textBox.TextChanged += CustomPasswordBox_TextChanged;
                // Raises CustomPasswordBox_TextChanged, which returns early because the text
                // already equals IPasswordText.
                _textBox.Text = IPasswordText;
            }
            else
            {
                // The base implementation runs only on this branch, that is when either part is
                // missing.
                base.OnApplyTemplate();
            }
        }

        /// <summary>
        /// Set to false only while a handler writes IPasswordText, so PasswordChanged skips that
        /// write and leaves the part the user is typing in untouched.
        /// </summary>
        private bool _isCanSet = true;

        /// <summary>
        /// Example: IPasswordText is "ab" and the user types "c" in the TextBox. temp is "abc",
        /// which differs, so the flag is cleared and the property becomes "abc" without its
        /// callback touching the parts. Then the PasswordBox gets "abc", which raises
        /// _passwordBox_PasswordChanged. That handler sees "abc" equal to IPasswordText and
        /// returns, and the flag is set back to true.
        /// </summary>
        private void CustomPasswordBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var temp = ((TextBox)sender).Text;
            // This equality check ends the ping-pong between the two parts; without it each part's
            // change would set the other again.
            if (temp == IPasswordText)
                return;
            _isCanSet = false;
            IPasswordText = temp;
            // This runs after IPasswordText is updated, so the handler it triggers on the
            // PasswordBox finds the values equal and stops.
            _passwordBox.Password = ((TextBox)sender).Text;
            _isCanSet = true;
        }

        /// <summary>
        /// Mirror of the TextBox handler for edits in the PasswordBox, copying the new password
        /// into the property and then into _textBox.
        /// </summary>
        private void _passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var temp = ((PasswordBox)sender).Password;
            if (temp == IPasswordText)
                return;
            _isCanSet = false;
            IPasswordText = temp;
            // Raises CustomPasswordBox_TextChanged, which returns because IPasswordText already
            // holds temp.
            _textBox.Text = temp;
            _isCanSet = true;
        }

        #region 属性变化时改变

        /// <summary>
        /// Applies a new mask character to the live PasswordBox; before the template is applied,
        /// OnApplyTemplate copies it instead.
        /// </summary>
        private static void PasswordCharChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var custom = d as IPasswordBoxBase;
            if (custom?._passwordBox != null)
            {
                // Uses the first character of the new value's string form, and falls back to '*'
                // when the value is null.
                custom._passwordBox.PasswordChar = e.NewValue == null ? '*' : e.NewValue.ToString().ToCharArray()[0];
            }
        }

        /// <summary>
        /// Handles IPasswordText set from code or a binding. It writes the new value into both
        /// parts, and each part's change handler then finds the text equal to IPasswordText and
        /// returns.
        /// </summary>
        private static void PasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var custom = (IPasswordBoxBase)d;
            // The flag is false when a part's own handler set the property; that part already
            // holds the text and the handler updates the other part itself.
            if (custom._isCanSet == false)
                return;
            // The parts are null before the template is applied; the value then stays only in the
            // property until OnApplyTemplate copies it.
            if (custom._passwordBox != null)
            {
                custom._passwordBox.Password = e.NewValue?.ToString();
            }

            if (custom._textBox != null)
            {
                custom._textBox.Text = e.NewValue?.ToString();
            }
        }

        #endregion
    }
}
