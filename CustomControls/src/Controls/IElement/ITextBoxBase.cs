/*
 * Defines a text box that holds one dependency property per interaction state (normal, hover,
 * focused, disabled) for background, foreground, border brush and border thickness, plus a shared
 * corner radius and a set of prompt-text properties: text, margin, brush, font size and alignment.
 * All of them are borrowed with AddOwner from shared property classes, and the class reads none of
 * them itself, so they take effect only through a style or template that binds to them. Unlike
 * IRadioButtonBase, this class has no static constructor, so by itself it keeps TextBox's default
 * style key.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using CustomControls.Controls.ElementProperty;

namespace CustomControls.Controls.IElement
{
    /// <summary>
    /// Adds storage only; typing, selection and focus come from the inherited TextBox.
    /// </summary>
    public class ITextBoxBase : TextBox
    {
      #region Dependency Property

        #region Backgrounds 

        /// <summary>
        /// AddOwner hands back the same identifier ElementControlProperty registered, and
        /// IRadioButtonBase takes that same one. A style setter or binding naming this property
        /// therefore reaches both controls, and the default value is shared.
        /// </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty = ElementControlProperty.IBackgroundNormalProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// normal状态时的背景
        /// </summary>
        public Brush IBackgroundNormal
        {
            // Bindings and XAML write through SetValue and skip this wrapper, so logic placed in
            // the accessor would be bypassed.
            get { return (Brush)GetValue(IBackgroundNormalProperty); }
            set { SetValue(IBackgroundNormalProperty, value); }
        }

        public static readonly DependencyProperty IBackgroundHoverProperty = ElementControlProperty.IBackgroundHoverProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// mouseover状态时的背景
        /// </summary>
        public Brush IBackgroundHover
        {
            get { return (Brush)GetValue(IBackgroundHoverProperty); }
            set { SetValue(IBackgroundHoverProperty, value); }
        }

        /// <summary>
        /// The focused-state properties come from ElementTextBoxProperty, in the slot where the
        /// radio button has a checked state; a template would key them on the inherited
        /// IsKeyboardFocused or IsFocused.
        /// </summary>
        public static readonly DependencyProperty IBackgroundFocusedProperty = ElementTextBoxProperty.IBackgroundFocusedProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// focused状态时的背景
        /// </summary>
        public Brush IBackgroundFocused
        {
            get { return (Brush)GetValue(IBackgroundFocusedProperty); }
            set { SetValue(IBackgroundFocusedProperty, value); }
        }

        public static readonly DependencyProperty IBackgroundDisabledProperty = ElementControlProperty.IBackgroundDisabledProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// disabled状态时的背景
        /// </summary>
        public Brush IBackgroundDisabled
        {
            get { return (Brush)GetValue(IBackgroundDisabledProperty); }
            set { SetValue(IBackgroundDisabledProperty, value); }
        }
        #endregion Backgrounds
     
        #region Foregrounds 

        /// <summary>
        /// Separate from the inherited Foreground, so setting Foreground does not change any of
        /// these state brushes.
        /// </summary>
        public static readonly DependencyProperty IForegroundNormalProperty = ElementControlProperty.IForegroundNormalProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// normal状态时的前景色
        /// </summary>
        public Brush IForegroundNormal
        {
            get { return (Brush)GetValue(IForegroundNormalProperty); }
            set { SetValue(IForegroundNormalProperty, value); }
        }

        public static readonly DependencyProperty IForegroundHoverProperty = ElementControlProperty.IForegroundHoverProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// mouseover状态时的前景色
        /// </summary>
        public Brush IForegroundHover
        {
            get { return (Brush)GetValue(IForegroundHoverProperty); }
            set { SetValue(IForegroundHoverProperty, value); }
        }

        /// <summary>
        /// Focused foreground, taken from the text-box property set like the other focused members.
        /// </summary>
        public static readonly DependencyProperty IForegroundFocusedProperty = ElementTextBoxProperty.IForegroundFocusedProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// focused状态时的前景色
        /// </summary>
        public Brush IForegroundFocused
        {
            get { return (Brush)GetValue(IForegroundFocusedProperty); }
            set { SetValue(IForegroundFocusedProperty, value); }
        }

        public static readonly DependencyProperty IForegroundDisabledProperty = ElementControlProperty.IForegroundDisabledProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// disabled状态时的前景色
        /// </summary>
        public Brush IForegroundDisabled
        {
            get { return (Brush)GetValue(IForegroundDisabledProperty); }
            set { SetValue(IForegroundDisabledProperty, value); }
        }
        #endregion Foregrounds

        #region BorderBrushes

        /// <summary>
        /// The normal, hover and disabled border members are the same identifiers IRadioButtonBase
        /// uses, all from ElementBorderProperty.
        /// </summary>
        public static readonly DependencyProperty IBorderBrushNormalProperty = ElementBorderProperty.IBorderBrushNormalProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// normal状态时的边框颜色
        /// </summary>
        public Brush IBorderBrushNormal
        {
            get { return (Brush)GetValue(IBorderBrushNormalProperty); }
            set { SetValue(IBorderBrushNormalProperty, value); }
        }

        public static readonly DependencyProperty IBorderBrushHoverProperty = ElementBorderProperty.IBorderBrushHoverProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// mouseover状态时的边框颜色
        /// </summary>
        public Brush IBorderBrushHover
        {
            get { return (Brush)GetValue(IBorderBrushHoverProperty); }
            set { SetValue(IBorderBrushHoverProperty, value); }
        }

        /// <summary>
        /// Focused border brush, from ElementTextBoxProperty.
        /// </summary>
        public static readonly DependencyProperty IBorderBrushFocusedProperty = ElementTextBoxProperty.IBorderBrushFocusedProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// focused状态时的边框颜色
        /// </summary>
        public Brush IBorderBrushFocused
        {
            get { return (Brush)GetValue(IBorderBrushFocusedProperty); }
            set { SetValue(IBorderBrushFocusedProperty, value); }
        }

        public static readonly DependencyProperty IBorderBrushDisabledProperty = ElementBorderProperty.IBorderBrushDisabledProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// disabled状态时的边框颜色
        /// </summary>
        public Brush IBorderBrushDisabled
        {
            get { return (Brush)GetValue(IBorderBrushDisabledProperty); }
            set { SetValue(IBorderBrushDisabledProperty, value); }
        }
        #endregion BorderBrushes

        #region BorderThicknesses
        /// <summary>
        /// Thickness is a struct; the getter cast unboxes it, and SetValue rejects values of any
        /// other type because the registered property type is checked.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessNormalProperty = ElementBorderProperty.IBorderThicknessNormalProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// normal状态时的边框宽度
        /// </summary>
        public Thickness IBorderThicknessNormal
        {
            get { return (Thickness)GetValue(IBorderThicknessNormalProperty); }
            set { SetValue(IBorderThicknessNormalProperty, value); }
        }

        public static readonly DependencyProperty IBorderThicknessHoverProperty = ElementBorderProperty.IBorderThicknessHoverProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// mouseover状态时的边框宽度
        /// </summary>
        public Thickness IBorderThicknessHover
        {
            get { return (Thickness)GetValue(IBorderThicknessHoverProperty); }
            set { SetValue(IBorderThicknessHoverProperty, value); }
        }

        /// <summary>
        /// Focused border thickness, from ElementTextBoxProperty.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessFocusedProperty = ElementTextBoxProperty.IBorderThicknessFocusedProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// focused状态时的边框宽度
        /// </summary>
        public Thickness IBorderThicknessFocused
        {
            get { return (Thickness)GetValue(IBorderThicknessFocusedProperty); }
            set { SetValue(IBorderThicknessFocusedProperty, value); }
        }

        public static readonly DependencyProperty IBorderThicknessDisabledProperty = ElementBorderProperty.IBorderThicknessDisabledProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// disabled状态时的边框宽度
        /// </summary>
        public Thickness IBorderThicknessDisabled
        {
            get { return (Thickness)GetValue(IBorderThicknessDisabledProperty); }
            set { SetValue(IBorderThicknessDisabledProperty, value); }
        }
        #endregion  BorderThicknesses
       
        #region BorderCornerRadius
        /// <summary>
        /// One radius applies to every state; there are no per-state variants.
        /// </summary>
        public static readonly DependencyProperty IBorderCornerRadiusProperty = ElementBorderProperty.IBorderCornerRadiusProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// 边框的圆角
        /// </summary>
        public CornerRadius IBorderCornerRadius
        {
            get { return (CornerRadius)GetValue(IBorderCornerRadiusProperty); }
            set { SetValue(IBorderCornerRadiusProperty, value); }
        }
        #endregion BorderCornerRadius

        #region IInputPromptText

        /// <summary>
        /// A string separate from Text, so setting it never changes the edited content. Whether it
        /// is shown when Text is empty is up to the template.
        /// </summary>
        public static readonly DependencyProperty IInputPromptTextProperty = ElementTextBoxProperty.IInputPromptTextProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// watermark水印文本
        /// </summary>
        public string IInputPromptText
        {
            get { return (string)GetValue(IInputPromptTextProperty); }
            set { SetValue(IInputPromptTextProperty, value); }
        }
        #endregion IInputPromptText 

        #region IInputPromptMargin

        /// <summary>
        /// Margin for the prompt only, separate from the box's Padding.
        /// </summary>
        public static readonly DependencyProperty IInputPromptMarginProperty = ElementTextBoxProperty.IInputPromptMarginProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// watermark文本的边距
        /// </summary>
        public Thickness IInputPromptMargin
        {
            get { return (Thickness)GetValue(IInputPromptMarginProperty); }
            set { SetValue(IInputPromptMarginProperty, value); }
        }

        #endregion IInputPromptMargin

        #region IInputPromptForeground

        /// <summary>
        /// Brush for the prompt text, separate from the state foregrounds above.
        /// </summary>
        public static readonly DependencyProperty IInputPromptForegroundProperty = ElementTextBoxProperty.IInputPromptForegroundProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// watermark文本的颜色
        /// </summary>
        public Brush IInputPromptForeground
        {
            get { return (Brush)GetValue(IInputPromptForegroundProperty); }
            set { SetValue(IInputPromptForegroundProperty, value); }
        }

        #endregion  IInputPromptForeground

        #region IInputPromptFontSize

        /// <summary>
        /// Stored as a double apart from the inherited FontSize, so the prompt size does not follow
        /// FontSize unless a style binds the two.
        /// </summary>
        public static readonly DependencyProperty IInputPromptFontSizeProperty = ElementTextBoxProperty.IInputPromptFontSizeProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// watermark文本的大小
        /// </summary>
        public double IInputPromptFontSize
        {
            get { return (double)GetValue(IInputPromptFontSizeProperty); }
            set { SetValue(IInputPromptFontSizeProperty, value); }
        }

        #endregion IInputPromptFontSize

        #region IInputPromptHorizontalAlignment

        /// <summary>
        /// Prompt alignment is held apart from HorizontalContentAlignment, so the prompt and the
        /// typed text can be aligned differently.
        /// </summary>
        public static readonly DependencyProperty IInputPromptHorizontalAlignmentProperty = ElementTextBoxProperty.IInputPromptHorizontalAlignmentProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// watermark文本的列对其方式
        /// </summary>
        public HorizontalAlignment IInputPromptHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(IInputPromptHorizontalAlignmentProperty); }
            set { SetValue(IInputPromptHorizontalAlignmentProperty, value); }
        }

        #endregion IInputPromptHorizontalAlignment

        #region IInputPromptVerticalAlignment

        /// <summary>
        /// Vertical counterpart of the prompt alignment above, also separate from
        /// VerticalContentAlignment.
        /// </summary>
        public static readonly DependencyProperty IInputPromptVerticalAlignmentProperty = ElementTextBoxProperty.IInputPromptVerticalAlignmentProperty.AddOwner(typeof(ITextBoxBase));
        /// <summary>
        /// viatermark文本的行对齐方式
        /// </summary>
        public VerticalAlignment IInputPromptVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(IInputPromptVerticalAlignmentProperty); }
            set { SetValue(IInputPromptVerticalAlignmentProperty, value); }
        }

        #endregion IInputPromptVerticalAlignment

        #endregion Dependency Property
    }
}
