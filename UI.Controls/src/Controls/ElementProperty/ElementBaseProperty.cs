/*
 * Registers styling dependency properties as static fields on a chain of DependencyObject
 * subclasses, so each level adds its own fields to those it inherits. ElementControlProperty holds
 * brushes for Normal, Hover, Pressed and Disabled states, ElementBorderProperty adds border brush,
 * thickness and corner radius, and the button, toggle, list item, text box and password box
 * classes add further states and settings on top. ElementPopupProperty hangs directly off the
 * empty base and gets none of these. Each Register call runs in its class's static initializer,
 * the first time that type is touched. No class holds instance fields or methods; values live in
 * each object's dependency property store.
 */
using System.Windows;
using System.Windows.Media;
using UI.Controls.Enum;

namespace UI.Controls.Controls.ElementProperty
{
    /// <summary>
    /// Holds no members; it is the common base type, and derived classes inherit its
    /// DependencyObject value store.
    /// </summary>
    public class ElementBaseProperty : DependencyObject
    {
    
    }

    /// <summary>
    /// Fields declared here are reachable through every derived class name as the same
    /// DependencyProperty objects, because C# lets static members be accessed through a derived
    /// type. Each one is registered once, with ElementControlProperty as owner.
    /// </summary>
    public class ElementControlProperty : ElementBaseProperty
    {
        #region 前景色
        /// <summary>
        /// The string passed to Register is the property name used by XAML and binding paths, and
        /// the field name follows the "name + Property" convention. Registering the same name twice
        /// for the same owner throws, so new state properties need a fresh name. Inherits lets a
        /// value set on an element flow down to its descendants unless they set their own.
        /// </summary>
        public static readonly DependencyProperty IForegroundNormalProperty =
            DependencyProperty.Register("IForegroundNormal", typeof(Brush), typeof(ElementControlProperty),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IForegroundHoverProperty =
            DependencyProperty.Register("IForegroundHover", typeof(Brush), typeof(ElementControlProperty),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty IForegroundPressedProperty =
            DependencyProperty.Register("IForegroundPressed", typeof(Brush), typeof(ElementControlProperty),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// All four foreground states default to Black, so a state left unset looks the same as
        /// Normal.
        /// </summary>
        public static readonly DependencyProperty IForegroundDisabledProperty =
            DependencyProperty.Register("IForegroundDisabled", typeof(Brush), typeof(ElementControlProperty),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        #endregion

        #region 背景色
        /// <summary>
        /// The background set repeats the four states of the foreground set, each defaulting to
        /// White. Brushes.White is a frozen shared instance, so every object sees the same default
        /// and it can't be changed in place.
        /// </summary>
        public static readonly DependencyProperty IBackgroundNormalProperty = DependencyProperty.Register(
            "IBackgroundNormal", typeof(Brush), typeof(ElementControlProperty),
            new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IBackgroundHoverProperty = DependencyProperty.Register(
            "IBackgroundHover", typeof(Brush), typeof(ElementControlProperty),
            new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty IBackgroundPressedProperty = DependencyProperty.Register(
            "IBackgroundPressed", typeof(Brush), typeof(ElementControlProperty),
            new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IBackgroundDisabledProperty = DependencyProperty.Register(
            "IBackgroundDisabled", typeof(Brush), typeof(ElementControlProperty),
            new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits));
        #endregion
    }

    /// <summary>
    /// Registers border settings with ElementBorderProperty as owner. The list item, text box and
    /// button branches all derive from here, so they share these fields.
    /// </summary>
    public class ElementBorderProperty : ElementControlProperty
    {
        #region 边框属性
        public static readonly DependencyProperty IBorderBrushNormalProperty =
            DependencyProperty.Register("IBorderBrushNormal", typeof(Brush), typeof(ElementBorderProperty),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IBorderBrushHoverProperty =
            DependencyProperty.Register("IBorderBrushHover", typeof(Brush), typeof(ElementBorderProperty),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty IBorderBrushPressedProperty =
            DependencyProperty.Register("IBorderBrushPressed", typeof(Brush), typeof(ElementBorderProperty),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IBorderBrushDisabledProperty =
            DependencyProperty.Register("IBorderBrushDisabled", typeof(Brush), typeof(ElementBorderProperty),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Thickness is a struct, so each default is a value copy; new Thickness(1) gives a uniform
        /// width of 1 on all four sides.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessNormalProperty =
            DependencyProperty.Register("IBorderThicknessNormal", typeof(Thickness), typeof(ElementBorderProperty),
                new FrameworkPropertyMetadata(new Thickness(1), FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IBorderThicknessHoverProperty =
            DependencyProperty.Register("IBorderThicknessHover", typeof(Thickness), typeof(ElementBorderProperty),
                new FrameworkPropertyMetadata(new Thickness(1), FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty IBorderThicknessPressedProperty =
            DependencyProperty.Register("IBorderThicknessPressed", typeof(Thickness), typeof(ElementBorderProperty),
                new FrameworkPropertyMetadata(new Thickness(1), FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IBorderThicknessDisabledProperty =
            DependencyProperty.Register("IBorderThicknessDisabled", typeof(Thickness), typeof(ElementBorderProperty),
                new FrameworkPropertyMetadata(new Thickness(1), FrameworkPropertyMetadataOptions.Inherits));

        
        /// <summary>
        /// Only one corner radius is registered, with no per-state variants, and it defaults to
        /// square corners (0).
        /// </summary>
        public static readonly DependencyProperty IBorderCornerRadiusProperty =
            DependencyProperty.Register("IBorderCornerRadius", typeof(CornerRadius), typeof(ElementBorderProperty),
                new FrameworkPropertyMetadata(new CornerRadius(0), FrameworkPropertyMetadataOptions.Inherits));
        #endregion
    }

    /// <summary>
    /// Adds image, alignment and text settings. Image and alignment properties use plain
    /// PropertyMetadata, so unlike the colour and border properties they don't inherit down the
    /// element tree.
    /// </summary>
    public class ElementButtonProperty : ElementBorderProperty
    {
        #region 图标属性

        /// <summary>
        /// A null default means no image is set for that state until one is given.
        /// </summary>
        public static readonly DependencyProperty IImageNormalProperty =
            DependencyProperty.Register("IImageNormal", typeof(ImageSource), typeof(ElementButtonProperty),
                new PropertyMetadata(null));

        public static readonly DependencyProperty IImageHoverProperty =
            DependencyProperty.Register("IImageHover", typeof(ImageSource), typeof(ElementButtonProperty),
                new PropertyMetadata(null));
        public static readonly DependencyProperty IImagePressedProperty =
            DependencyProperty.Register("IImagePressed", typeof(ImageSource), typeof(ElementButtonProperty),
                new PropertyMetadata(null));

        public static readonly DependencyProperty IImageDisabledProperty =
            DependencyProperty.Register("IImageDisabled", typeof(ImageSource), typeof(ElementButtonProperty),
                new PropertyMetadata(null));

        /// <summary>
        /// Image alignment and content alignment are separate properties, and all four default to
        /// Center.
        /// </summary>
        public static readonly DependencyProperty IImageHorizontalAlignmentProperty = DependencyProperty.Register(
            "IImageHorizontalAlignment", typeof(HorizontalAlignment), typeof(ElementButtonProperty),
            new PropertyMetadata(HorizontalAlignment.Center));

        public static readonly DependencyProperty IImageVerticalAlignmentProperty = DependencyProperty.Register(
            "IImageVerticalAlignment", typeof(VerticalAlignment), typeof(ElementButtonProperty),
            new PropertyMetadata(VerticalAlignment.Center));

        public static readonly DependencyProperty IContentHorizontalAlignmentProperty = DependencyProperty.Register(
            "IContentHorizontalAlignment", typeof(HorizontalAlignment), typeof(ElementButtonProperty),
            new PropertyMetadata(HorizontalAlignment.Center));

        public static readonly DependencyProperty IContentVerticalAlignmentProperty = DependencyProperty.Register(
            "IContentVerticalAlignment", typeof(VerticalAlignment), typeof(ElementButtonProperty),
            new PropertyMetadata(VerticalAlignment.Center));

        #endregion

        /// <summary>
        /// Defaults to ButtonMode.Content, so the button shows its content item unless another mode
        /// is set.
        /// </summary>
        public static readonly DependencyProperty IButtonModeProperty = DependencyProperty.Register("IButtonMode", typeof(ButtonMode), typeof(ElementButtonProperty), new PropertyMetadata(ButtonMode.Content));
        /// <summary>
        /// Null means no decoration collection is applied by default.
        /// </summary>
        public static readonly DependencyProperty ITextDecorationProperty = DependencyProperty.Register("ITextDecoration", typeof(TextDecorationCollection), typeof(ElementButtonProperty), new PropertyMetadata(null));
        /// <summary>
        /// This is the one text setting here that inherits down the tree, with Left as the default.
        /// </summary>
        public static readonly DependencyProperty ITextAlignmentProperty = DependencyProperty.Register("ITextAlignment", typeof(TextAlignment), typeof(ElementButtonProperty), new FrameworkPropertyMetadata(TextAlignment.Left, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// The type is written fully qualified. Inside this namespace a bare Controls.Dock would
        /// resolve against UI.Controls.Controls first.
        /// </summary>
        public static readonly DependencyProperty IImageDockProperty = DependencyProperty.Register("IImageDock", typeof(System.Windows.Controls.Dock), typeof(ElementButtonProperty), new PropertyMetadata(System.Windows.Controls.Dock.Left));
        public static readonly DependencyProperty IImageMarginProperty = DependencyProperty.Register("IImageMargin", typeof(Thickness), typeof(ElementButtonProperty), new PropertyMetadata(new Thickness(0)));
        /// <summary>
        /// Stretch.None draws the image at its own size rather than scaling it to the space it
        /// gets.
        /// </summary>
        public static readonly DependencyProperty IImageStretchProperty = DependencyProperty.Register("IImageStretch", typeof(Stretch), typeof(ElementButtonProperty), new PropertyMetadata(Stretch.None));
    }

    /// <summary>
    /// Adds checked-state settings on top of everything a button carries.
    /// </summary>
    public class ElementToggleButtonProperty : ElementButtonProperty
    {
        /// <summary>
        /// Checked border and background default to Transparent, unlike the Black and White
        /// defaults of the other states.
        /// </summary>
        public static readonly DependencyProperty IBorderBrushCheckedProperty =
           DependencyProperty.Register("IBorderBrushChecked", typeof(Brush), typeof(ElementToggleButtonProperty),
               new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// This checked thickness is not inherited and defaults to 0, whereas the inherited Normal,
        /// Hover, Pressed and Disabled thicknesses default to 1.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessCheckedProperty =
            DependencyProperty.Register("IBorderThicknessChecked", typeof(Thickness), typeof(ElementToggleButtonProperty),
                new PropertyMetadata(new Thickness(0.0)));

        public static readonly DependencyProperty IBackgroundCheckedProperty = DependencyProperty.Register(
           "IBackgroundChecked", typeof(Brush), typeof(ElementToggleButtonProperty),
           new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IForegroundCheckedProperty =
            DependencyProperty.Register("IForegroundChecked", typeof(Brush), typeof(ElementToggleButtonProperty),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// IImageChecked is separate from the CheckedNormal, CheckedHover and CheckedDisabled trio
        /// below. Setting one does not fill the others, and all of them default to null.
        /// </summary>
        public static readonly DependencyProperty IImageCheckedProperty =
            DependencyProperty.Register("IImageChecked", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));

        /// <summary>
        /// The checked image set has Normal, Hover and Disabled entries but no Pressed entry.
        /// </summary>
        public static readonly DependencyProperty IImageCheckedNormalProperty =
            DependencyProperty.Register("IImageCheckedNormal", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));
        public static readonly DependencyProperty IImageCheckedHoverProperty =
            DependencyProperty.Register("IImageCheckedHover", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));
        public static readonly DependencyProperty IImageCheckedDisabledProperty =
            DependencyProperty.Register("IImageCheckedDisabled", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));

        /// <summary>
        /// The IImageNullChecked trio mirrors the checked trio's three states and is likewise null
        /// by default.
        /// </summary>
        public static readonly DependencyProperty IImageNullCheckedNormalProperty =
          DependencyProperty.Register("IImageNullCheckedNormal", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));
        public static readonly DependencyProperty IImageNullCheckedHoverProperty =
      DependencyProperty.Register("IImageNullCheckedHover", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));
        public static readonly DependencyProperty IImageNullCheckedDisabledProperty =
      DependencyProperty.Register("IImageNullCheckedDisabled", typeof(ImageSource), typeof(ElementToggleButtonProperty), new PropertyMetadata(null));


    }

    /// <summary>
    /// Derives from ElementBorderProperty, skipping the button branch, so list items get state
    /// colours and borders but no image settings.
    /// </summary>
    public class ElementListItemProperty : ElementBorderProperty
    {
        /// <summary>
        /// Selected background and foreground each come in Unactived and Actived forms, giving two
        /// looks for a selected item. All of them default to Transparent.
        /// </summary>
        public static readonly DependencyProperty IBackgroundSelectedUnactivedProperty =
           DependencyProperty.Register("IBackgroundSelectedUnactived", typeof(Brush), typeof(ElementListItemProperty),
               new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty IBackgroundSelectedActivedProperty =
            DependencyProperty.Register("IBackgroundSelectedActived", typeof(Brush), typeof(ElementListItemProperty),
                new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// A Transparent foreground default means selected text is invisible until a brush is set.
        /// </summary>
        public static readonly DependencyProperty IForegroundSelectedUnactivedProperty =
            DependencyProperty.Register("IForegroundSelectedUnactived", typeof(Brush), typeof(ElementListItemProperty),
                new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty IForegroundSelectedActivedProperty =
            DependencyProperty.Register("IForegroundSelectedActived", typeof(Brush), typeof(ElementListItemProperty),
                new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));
        
        /// <summary>
        /// The selected border brushes end in Unactivate and Activate, while the background and
        /// foreground pairs end in Unactived and Actived. Bindings must use the exact registered
        /// strings.
        /// </summary>
        public static readonly DependencyProperty IBorderBrushSelectedUnactivateProperty =
           DependencyProperty.Register("IBorderBrushSelectedUnactivate", typeof(Brush), typeof(ElementListItemProperty),
               new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty IBorderBrushSelectedActivateProperty =
           DependencyProperty.Register("IBorderBrushSelectedActivate", typeof(Brush), typeof(ElementListItemProperty),
               new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// The selected thickness does not inherit and defaults to 0, unlike the base thicknesses
        /// of 1.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessSelectedProperty =
            DependencyProperty.Register("IBorderThicknessSelected", typeof(Thickness), typeof(ElementListItemProperty),
                new PropertyMetadata(new Thickness(0.0)));
    }

    /// <summary>
    /// Adds prompt text, focus-state and editing brushes on top of the border set.
    /// </summary>
    public class ElementTextBoxProperty : ElementBorderProperty
    {

        #region

        /// <summary>
        /// The prompt text defaults to an empty string rather than null, so string operations on
        /// the default need no null check.
        /// </summary>
        public static readonly DependencyProperty IInputPromptTextProperty =
        DependencyProperty.Register("IInputPromptText", typeof(string), typeof(ElementTextBoxProperty),
            new PropertyMetadata(""));

        public static readonly DependencyProperty IInputPromptMarginProperty = DependencyProperty.Register("IInputPromptMargin", typeof(Thickness), typeof(ElementTextBoxProperty), new PropertyMetadata(new Thickness(0)));
        /// <summary>
        /// The default must be 12.0 and not 12. Register throws when the default's type doesn't
        /// match the property type, and an int literal boxed as object is not a double.
        /// </summary>
        public static readonly DependencyProperty IInputPromptFontSizeProperty =
            DependencyProperty.Register("IInputPromptFontSize", typeof(double), typeof(ElementTextBoxProperty),
                new PropertyMetadata(12.0));
        /// <summary>
        /// The prompt foreground defaults to Transparent, so prompt text stays invisible until a
        /// brush is given. Prompt alignment defaults to left and vertically centred.
        /// </summary>
        public static readonly DependencyProperty IInputPromptForegroundProperty = DependencyProperty.Register("IInputPromptForeground", typeof(Brush), typeof(ElementTextBoxProperty), new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty IInputPromptHorizontalAlignmentProperty = DependencyProperty.Register("IInputPromptHorizontalAlignment", typeof(HorizontalAlignment), typeof(ElementTextBoxProperty), new PropertyMetadata(HorizontalAlignment.Left));
        public static readonly DependencyProperty IInputPromptVerticalAlignmentProperty = DependencyProperty.Register("IInputPromptVerticalAlignment", typeof(VerticalAlignment), typeof(ElementTextBoxProperty), new PropertyMetadata(VerticalAlignment.Center));


        #endregion





        #region 聚焦边框属性


        /// <summary>
        /// The focused background and foreground inherit down the tree and default to Transparent.
        /// </summary>
        public static readonly DependencyProperty IBackgroundFocusedProperty =
           DependencyProperty.Register("IBackgroundFocused", typeof(Brush), typeof(ElementTextBoxProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));
        
        public static readonly DependencyProperty IForegroundFocusedProperty =
           DependencyProperty.Register("IForegroundFocused", typeof(Brush), typeof(ElementTextBoxProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));


        public static readonly DependencyProperty IBorderBrushFocusedProperty =
                DependencyProperty.Register("IBorderBrushFocused", typeof(Brush), typeof(ElementTextBoxProperty),
                    new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// The focused thickness does not inherit and defaults to 0.
        /// </summary>
        public static readonly DependencyProperty IBorderThicknessFocusedProperty =
            DependencyProperty.Register("IBorderThicknessFocused", typeof(Thickness), typeof(ElementTextBoxProperty),
                new PropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Selection and caret brushes default to Blue and Black and are not inherited.
        /// </summary>
        public static readonly DependencyProperty ISelectionBrushProperty = DependencyProperty.Register("ISelectionBrush", typeof(Brush), typeof(ElementTextBoxProperty), new PropertyMetadata(Brushes.Blue));
        public static readonly DependencyProperty ICaretBrushProperty = DependencyProperty.Register("ICaretBrush", typeof(Brush), typeof(ElementTextBoxProperty), new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// Defaults to true. Its name starts "Is" rather than "I", which changes the registered
        /// name used in bindings.
        /// </summary>
        public static readonly DependencyProperty IsOpenInputProperty = DependencyProperty.Register("IsOpenInput", typeof(bool), typeof(ElementTextBoxProperty), new PropertyMetadata(true));
        #endregion
    }

    /// <summary>
    /// Adds password settings to everything a text box carries, including prompt and focus
    /// properties.
    /// </summary>
    public class ElementPasswordBoxProperty : ElementTextBoxProperty
    {
        /// <summary>
        /// The default is the char '*', not the string "*". A string default would fail Register's
        /// type check for a char property.
        /// </summary>
        public static readonly  DependencyProperty IPasswordCharProperty = DependencyProperty.Register("IPasswordChar", typeof(char), typeof(ElementPasswordBoxProperty), new PropertyMetadata('*'));
        public static readonly DependencyProperty IIsShowPasswordProperty = DependencyProperty.Register("IIsShowPassword", typeof(bool), typeof(ElementPasswordBoxProperty), new PropertyMetadata(false));
        /// <summary>
        /// The text defaults to "" and the show flag above to false.
        /// </summary>
        public static readonly DependencyProperty IPasswordTextProperty = DependencyProperty.Register("IPasswordText", typeof(string), typeof(ElementPasswordBoxProperty), new PropertyMetadata(""));
    }

    /// <summary>
    /// Derives from the empty base, so popups carry only these three properties and none of the
    /// colour or border ones.
    /// </summary>
    public class ElementPopupProperty : ElementBaseProperty
    {
        /// <summary>
        /// Placement defaults to PlacementEnum.Bottom and content padding to zero on every side.
        /// </summary>
        public static readonly DependencyProperty IPopupPlacementProperty = DependencyProperty.Register("IPopupPlacement", typeof(PlacementEnum), typeof(ElementPopupProperty), new PropertyMetadata(PlacementEnum.Bottom));
        public static readonly DependencyProperty IContentPaddingProperty = DependencyProperty.Register("IContentPadding", typeof(Thickness), typeof(ElementPopupProperty), new PropertyMetadata(new Thickness(0)));
        /// <summary>
        /// Like IsOpenInput, the name starts "Is", and it defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsTopMostProperty = DependencyProperty.Register("IsTopMost", typeof(bool), typeof(ElementPopupProperty), new PropertyMetadata(false));
    }
}
