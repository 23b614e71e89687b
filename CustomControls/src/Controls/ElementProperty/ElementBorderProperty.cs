/*
 * Registers the border settings shared by the bordered property classes as dependency properties:
 * a brush and a thickness for each of four states (Normal, Hover, Pressed, Disabled), plus one
 * corner radius. Each property is registered with this class as owner and flagged Inherits, so
 * WPF's property value inheritance can pass a value set on an element down the element tree to
 * descendants that do not set their own. The defaults are Brushes.Black, a uniform Thickness of 1
 * and a CornerRadius of 0, so with nothing set every state resolves to a one-unit black border
 * with square corners. ElementButtonProperty, ElementListItemProperty and ElementTextBoxProperty
 * derive from this class and add their own state sets.
 */
using System.Windows;
using System.Windows.Media;

namespace CustomControls.Controls.ElementProperty;

    /// <summary>
    /// Adds border settings on top of the foreground and background sets from
    /// ElementControlProperty. The class holds no instance fields, only static identifiers, so
    /// values are reached through the dependency property system (styles, setters, bindings) under
    /// the registered names, such as "IBorderBrushHover".
    /// </summary>
    public class ElementBorderProperty : ElementControlProperty 
    {
        #region 构造函数

        /// <summary>
        /// Empty. The registrations are static field initializers, so they run once when the type
        /// is first initialized, not once per instance.
        /// </summary>
        public ElementBorderProperty()
        {

        }

        #endregion


        #region 边框属性

        /// <summary> 正常状态下 BorderBrush </summary>
        public static readonly DependencyProperty IBorderBrushNormalProperty =
            DependencyProperty.Register("IBorderBrushNormal", typeof(Brush), typeof(ElementBorderProperty), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 悬浮状态下 BorderBrush </summary>
        public static readonly DependencyProperty IBorderBrushHoverProperty =
            DependencyProperty.Register("IBorderBrushHover", typeof(Brush), typeof(ElementBorderProperty), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 点击状态下 BorderBrush </summary>
        public static readonly DependencyProperty IBorderBrushPressedProperty =
            DependencyProperty.Register("IBorderBrushPressed", typeof(Brush), typeof(ElementBorderProperty), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 禁用状态下 BorderBrush </summary>
        public static readonly DependencyProperty IBorderBrushDisabledProperty =
            DependencyProperty.Register("IBorderBrushDisabled", typeof(Brush), typeof(ElementBorderProperty), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));


        /// <summary> 正常状态下 BorderThickness </summary>
        public static readonly DependencyProperty IBorderThicknessNormalProperty =
            DependencyProperty.Register("IBorderThicknessNormal", typeof(Thickness), typeof(ElementBorderProperty), new FrameworkPropertyMetadata(new Thickness(1), FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 悬浮状态下 BorderThickness </summary>
        public static readonly DependencyProperty IBorderThicknessHoverProperty =
            DependencyProperty.Register("IBorderThicknessHover", typeof(Thickness), typeof(ElementBorderProperty), new FrameworkPropertyMetadata(new Thickness(1), FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 点击状态下 BorderThickness </summary>
        public static readonly DependencyProperty IBorderThicknessPressedProperty =
            DependencyProperty.Register("IBorderThicknessPressed", typeof(Thickness), typeof(ElementBorderProperty), new FrameworkPropertyMetadata(new Thickness(1), FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 禁用状态下 BorderThickness </summary>
        public static readonly DependencyProperty IBorderThicknessDisabledProperty =
            DependencyProperty.Register("IBorderThicknessDisabled", typeof(Thickness), typeof(ElementBorderProperty), new FrameworkPropertyMetadata(new Thickness(1), FrameworkPropertyMetadataOptions.Inherits));


        /// <summary> BorderCornerRadius </summary>
        public static readonly DependencyProperty IBorderCornerRadiusProperty = DependencyProperty.Register("IBorderCornerRadius",
            typeof(CornerRadius), typeof(ElementBorderProperty), new FrameworkPropertyMetadata(new CornerRadius(0), FrameworkPropertyMetadataOptions.Inherits));
        #endregion

    }
