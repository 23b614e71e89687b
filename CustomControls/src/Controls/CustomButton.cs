/*
 * Extends the standard button with dependency properties that hold one border brush, background,
 * foreground and image for each of four visual states (normal, hover, pressed, disabled), plus
 * layout settings for the image and content, a corner radius and a text decoration. Inside this
 * class, only the normal foreground is ever read: its change callback copies that brush into the
 * inherited Foreground. Every other value takes effect only where the style WPF resolves for this
 * type binds it. The static constructor is what points that style lookup at CustomButton.
 */
using CustomControls.Enum;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CustomControls.Controls
{
    /// <summary>
    /// Inherits all click, command and keyboard behaviour from Button unchanged; the members below
    /// only store appearance values.
    /// </summary>
    public class CustomButton : Button
    {

        #region DependencyProperty
        /// <summary>
        /// 边角
        /// </summary>
        public static readonly DependencyProperty CBBorderCornerRadiusProperty =
            DependencyProperty.Register("CBBorderCornerRadius", typeof(CornerRadius), typeof(CustomButton)
                , new PropertyMetadata(new CornerRadius(0, 0, 0, 0)));
        /// <summary>
        /// 边框颜色
        /// </summary>
        public static readonly DependencyProperty CBBorderBrushNormalProperty =
          DependencyProperty.Register("CBBorderBrushNormal", typeof(Brush), typeof(CustomButton)
              , new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Hover, pressed and disabled border brushes default to Transparent like the normal one,
        /// so a state left unset resolves to a Transparent border brush.
        /// </summary>
        public static readonly DependencyProperty CBBorderBrushHoverProperty =
        DependencyProperty.Register("CBBorderBrushHover", typeof(Brush), typeof(CustomButton)
            , new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty CBBorderBrushPressedProperty =
        DependencyProperty.Register("CBBorderBrushPressed", typeof(Brush), typeof(CustomButton)
            , new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CBBorderBrushDisabledProperty =
        DependencyProperty.Register("CBBorderBrushDisabled", typeof(Brush), typeof(CustomButton)
            , new PropertyMetadata(Brushes.Transparent));
        /// <summary>
        /// 按钮背景颜色
        /// </summary>
        public static readonly DependencyProperty CBBackgroundNormalProperty =
          DependencyProperty.Register("CBBackgroundNormal", typeof(Brush), typeof(CustomButton)
              , new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Each state brush is an independent property with no fallback to the normal brush in this
        /// class: leaving CBBackgroundHover unset yields Transparent for hover, not the value of
        /// CBBackgroundNormal.
        /// </summary>
        public static readonly DependencyProperty CBBackgroundHoverProperty =
         DependencyProperty.Register("CBBackgroundHover", typeof(Brush), typeof(CustomButton)
             , new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CBBackgroundPressedProperty =
         DependencyProperty.Register("CBBackgroundPressed", typeof(Brush), typeof(CustomButton)
             , new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CBBackgroundDisabledProperty =
         DependencyProperty.Register("CBBackgroundDisabled", typeof(Brush), typeof(CustomButton)
             , new PropertyMetadata(Brushes.Transparent));


        /// <summary>
        /// 按钮前景颜色
        /// </summary>
        public static readonly DependencyProperty CBForegroundNormalProperty =
          DependencyProperty.Register("CBForegroundNormal", typeof(Brush), typeof(CustomButton)
              , new PropertyMetadata(Brushes.Black, new PropertyChangedCallback(OnCBForegroundChanged)));

        /// <summary>
        /// Unlike CBForegroundNormal, which defaults to Black and has a change callback, the hover,
        /// pressed and disabled foregrounds default to Transparent and have no callback, so setting
        /// them never touches Foreground from code.
        /// </summary>
        public static readonly DependencyProperty CBForegroundHoverProperty =
         DependencyProperty.Register("CBForegroundHover", typeof(Brush), typeof(CustomButton)
             , new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CBForegroundPressedProperty =
         DependencyProperty.Register("CBForegroundPressed", typeof(Brush), typeof(CustomButton)
             , new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CBForegroundDisabledProperty =
        DependencyProperty.Register("CBForegroundDisabled", typeof(Brush), typeof(CustomButton)
            , new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Image properties default to null, so a state with no image assigned reads back as null
        /// from its getter.
        /// </summary>
        public static readonly DependencyProperty CBButtonImageNormalProperty =
        DependencyProperty.Register("CBButtonImageNormal", typeof(ImageSource), typeof(CustomButton)
            , new PropertyMetadata(null));

        public static readonly DependencyProperty CBButtonImageHoverProperty =
        DependencyProperty.Register("CBButtonImageHover", typeof(ImageSource), typeof(CustomButton)
            , new PropertyMetadata(null));

        public static readonly DependencyProperty CBButtonImagePressedProperty =
        DependencyProperty.Register("CBButtonImagePressed", typeof(ImageSource), typeof(CustomButton)
            , new PropertyMetadata(null));

        public static readonly DependencyProperty CBButtonImageDisabledProperty =
        DependencyProperty.Register("CBButtonImageDisabled", typeof(ImageSource), typeof(CustomButton)
            , new PropertyMetadata(null));
        /// <summary>
        /// Dock holds one of the four sides Left, Top, Right or Bottom; Left is the default used
        /// when nothing is set.
        /// </summary>
        public static readonly DependencyProperty CBButtonImageDockProperty =
      DependencyProperty.Register("CBButtonImageDock", typeof(Dock), typeof(CustomButton)
          , new PropertyMetadata(Dock.Left));
        public static readonly DependencyProperty CBButtonImageVerticalAlignmentProperty =
        DependencyProperty.Register("CBButtonImageVerticalAlignment", typeof(VerticalAlignment), typeof(CustomButton)
            , new PropertyMetadata(VerticalAlignment.Center));
        public static readonly DependencyProperty CBButtonImageHorizontalAlignmentProperty =
        DependencyProperty.Register("CBButtonImageHorizontalAlignment", typeof(HorizontalAlignment), typeof(CustomButton)
            , new PropertyMetadata(HorizontalAlignment.Center));

        /// <summary>
        /// Thickness and CornerRadius are structs, so the default stored at registration is boxed
        /// once and each getter unboxes its own copy; changing one button's padding cannot alter
        /// another button's value.
        /// </summary>
        public static readonly DependencyProperty CBContentPaddingProperty =
        DependencyProperty.Register("CBContentPadding", typeof(Thickness), typeof(CustomButton)
            , new PropertyMetadata(new Thickness(0, 0, 0, 0)));
        public static readonly DependencyProperty CBContentHorizontalAlignmentProperty =
        DependencyProperty.Register("CBContentHorizontalAlignment", typeof(HorizontalAlignment), typeof(CustomButton)
            , new PropertyMetadata(HorizontalAlignment.Center));

        public static readonly DependencyProperty CBContentVerticalAlignmentProperty =
        DependencyProperty.Register("CBContentVerticalAlignment", typeof(VerticalAlignment), typeof(CustomButton)
            , new PropertyMetadata(VerticalAlignment.Center));
        /// <summary>
        /// Null by default, and it stays null unless a collection such as TextDecorations.Underline
        /// is assigned.
        /// </summary>
        public static readonly DependencyProperty CBTextDecorationProperty =
        DependencyProperty.Register("CBTextDecoration", typeof(TextDecorationCollection), typeof(CustomButton)
            , new PropertyMetadata(null));
        #endregion

        #region Property

        /// <summary>
        /// Each CLR wrapper below only forwards to GetValue and SetValue. XAML and bindings set the
        /// dependency property directly and skip the wrapper, so any extra logic placed in a setter
        /// would not run for them; a property-changed callback, as CBForegroundNormal uses, is the
        /// place for such logic.
        /// </summary>
        public CornerRadius CBBorderCornerRadius
        {
            // This unboxing cast never meets null, because the registered type is a struct with a
            // non-null default and SetValue rejects values of the wrong type.
            get { return (CornerRadius)GetValue(CBBorderCornerRadiusProperty); }
            set { SetValue(CBBorderCornerRadiusProperty, value); }
        }

        public Brush CBBorderBrushNormal
        {
            get { return (Brush)GetValue(CBBorderBrushNormalProperty); }
            set { SetValue(CBBorderBrushNormalProperty, value); }
        }

        public Brush CBBorderBrushHover
        {
            get { return (Brush)GetValue(CBBorderBrushHoverProperty); }
            set { SetValue(CBBorderBrushHoverProperty, value); }
        }
        public Brush CBBorderBrushPressed
        {
            get { return (Brush)GetValue(CBBorderBrushPressedProperty); }
            set { SetValue(CBBorderBrushPressedProperty, value); }
        }
        public Brush CBBorderBrushDisabled
        {
            get { return (Brush)GetValue(CBBorderBrushDisabledProperty); }
            set { SetValue(CBBorderBrushDisabledProperty, value); }
        }
        public Brush CBBackgroundNormal
        {
            get { return (Brush)GetValue(CBBackgroundNormalProperty); }
            set { SetValue(CBBackgroundNormalProperty, value); }
        }
        public Brush CBBackgroundHover
        {
            get { return (Brush)GetValue(CBBackgroundHoverProperty); }
            set { SetValue(CBBackgroundHoverProperty, value); }
        }
        public Brush CBBackgroundPressed
        {
            get { return (Brush)GetValue(CBBackgroundPressedProperty); }
            set { SetValue(CBBackgroundPressedProperty, value); }
        }
        public Brush CBBackgroundDisabled
        {
            get { return (Brush)GetValue(CBBackgroundDisabledProperty); }
            set { SetValue(CBBackgroundDisabledProperty, value); }
        }

        public Brush CBForegroundNormal
        {
            get { return (Brush)GetValue(CBForegroundNormalProperty); }
            set { SetValue(CBForegroundNormalProperty, value); }
        }

        /// <summary>
        /// Runs only when the effective value of CBForegroundNormal changes. The default Black
        /// never triggers it, so a fresh button keeps whatever Foreground it inherits or gets from
        /// its style. Explicitly setting Black also does nothing, since the value did not change.
        /// Example: set it to Red and Foreground becomes Red; a later direct assignment to
        /// Foreground wins until CBForegroundNormal changes again.
        /// </summary>
        static void OnCBForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only for CustomButton, but the as-cast with a null check
            // keeps it from throwing if it is ever called with another object.
            CustomButton ctrl = d as CustomButton;
            if (ctrl != null)
            {
                // Reads the new value back through the wrapper rather than from e.NewValue; both
                // hold the same brush here. Assigning Foreground stores a local value, which
                // outranks style setters and values inherited from parent elements.
                ctrl.Foreground = ctrl.CBForegroundNormal;
            }
        }


        public Brush CBForegroundHover
        {
            get { return (Brush)GetValue(CBForegroundHoverProperty); }
            set { SetValue(CBForegroundHoverProperty, value); }
        }
        public Brush CBForegroundPressed
        {
            get { return (Brush)GetValue(CBForegroundPressedProperty); }
            set { SetValue(CBForegroundPressedProperty, value); }
        }
        public Brush CBForegroundDisabled
        {
            get { return (Brush)GetValue(CBForegroundDisabledProperty); }
            set { SetValue(CBForegroundDisabledProperty, value); }
        }
        public ImageSource CBButtonImageNormal
        {
            get { return (ImageSource)GetValue(CBButtonImageNormalProperty); }
            set { SetValue(CBButtonImageNormalProperty, value); }
        }
        public ImageSource CBButtonImageHover
        {
            get { return (ImageSource)GetValue(CBButtonImageHoverProperty); }
            set { SetValue(CBButtonImageHoverProperty, value); }
        }
        public ImageSource CBButtonImagePressed
        {
            get { return (ImageSource)GetValue(CBButtonImagePressedProperty); }
            set { SetValue(CBButtonImagePressedProperty, value); }
        }
        public ImageSource CBButtonImageDisabled
        {
            get { return (ImageSource)GetValue(CBButtonImageDisabledProperty); }
            set { SetValue(CBButtonImageDisabledProperty, value); }
        }
        //缺省时：左右排列 
        public Dock CBButtonImageDock
        {
            get { return (Dock)GetValue(CBButtonImageDockProperty); }
            set { SetValue(CBButtonImageDockProperty, value); }
        }
        public VerticalAlignment CBButtonImageVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(CBButtonImageVerticalAlignmentProperty); }
            set { SetValue(CBButtonImageVerticalAlignmentProperty, value); }
        }
        public HorizontalAlignment CBButtonImageHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(CBButtonImageHorizontalAlignmentProperty); }
            set { SetValue(CBButtonImageHorizontalAlignmentProperty, value); }
        }
        public Thickness CBContentPadding
        {
            get { return (Thickness)GetValue(CBContentPaddingProperty); }
            set { SetValue(CBContentPaddingProperty, value); }
        }
        public HorizontalAlignment CBContentHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(CBContentHorizontalAlignmentProperty); }
            set { SetValue(CBContentHorizontalAlignmentProperty, value); }
        }
        public VerticalAlignment CBContentVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(CBContentVerticalAlignmentProperty); }
            set { SetValue(CBContentVerticalAlignmentProperty, value); }
        }
        public TextDecorationCollection CBTextDecoration
        {
            get { return (TextDecorationCollection)GetValue(CBTextDecorationProperty); }
            set { SetValue(CBTextDecorationProperty, value); }
        }

        #endregion
        /// <summary>
        /// Runs once per type before first use. Overriding DefaultStyleKey makes WPF look up the
        /// theme style keyed by typeof(CustomButton) instead of Button's; without it the control
        /// would render with the plain Button template, which binds none of the CB properties.
        /// </summary>
        static CustomButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomButton)
           , new FrameworkPropertyMetadata(typeof(CustomButton)));
        }
    }
}
