/*
 * Defines a TreeViewItem subclass whose look is set by per-state brush properties (Normal, Hover,
 * Selected, Disabled and NotActivate), plus an expander style and an item height, all registered
 * as dependency properties so styles and bindings can set them. Only the two Normal properties act
 * by themselves: their change callbacks copy the new brush into the inherited Foreground or
 * BorderBrush. Every other property only stores a value, which takes effect where a style or
 * template binds to it. The static constructor makes WPF resolve the default style keyed by this
 * type rather than the plain TreeViewItem one.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace CustomControls.Controls
{
    public class CustomTreeViewItem : TreeViewItem
    {
        #region 常规属性

        /// <summary>
        /// Each property is registered with Register, so it lives on each CustomTreeViewItem
        /// instance and is not passed down to child items. The name string given to Register must
        /// stay identical to its wrapper property below, because XAML and bindings find the
        /// property by that name.
        /// </summary>
        public static readonly DependencyProperty CTVIBackgroundNormalProperty = DependencyProperty.Register("CTVIBackgroundNormal", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty CTVIBackgroundHoverProperty = DependencyProperty.Register("CTVIBackgroundHover", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty CTVIBackgroundSelectedProperty = DependencyProperty.Register("CTVIBackgroundSelected", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty CTVIBackgroundDisabledProperty = DependencyProperty.Register("CTVIBackgroundDisabled", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty CTVIBackgroundNotActivateProperty = DependencyProperty.Register("CTVIBackgroundNotActivate", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// The change callback runs only when the effective value changes, never for the default
        /// itself. Creating an item therefore does not set Foreground to Black. Until
        /// CTVIForegroundNormal gets a different brush, Foreground keeps whatever it inherits or
        /// its style supplies.
        /// </summary>
        public static readonly DependencyProperty CTVIForegroundNormalProperty = DependencyProperty.Register("CTVIForegroundNormal", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Black, OnForegroundNormalChanged));
        public static readonly DependencyProperty CTVIForegroundHoverProperty = DependencyProperty.Register("CTVIForegroundHover", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty CTVIForegroundSelectedProperty = DependencyProperty.Register("CTVIForegroundSelected", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty CTVIForegroundDisabledProperty = DependencyProperty.Register("CTVIForegroundDisabled", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty CTVIForegroundNotActiviteProperty = DependencyProperty.Register("CTVIForegroundNotActivite", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Gray));

        /// <summary>
        /// Same pattern as the Normal foreground: the brush is copied into BorderBrush only on a
        /// change, so while the Transparent default stands, BorderBrush keeps whatever the style
        /// gives it.
        /// </summary>
        public static readonly DependencyProperty CTVIBorderBrushNormalProperty = DependencyProperty.Register("CTVIBorderBrushNormal", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent, OnBorderBrushNormalChanged));
        public static readonly DependencyProperty CTVIBorderBrushHoverProperty = DependencyProperty.Register("CTVIBorderBrushHover", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty CTVIBorderBrushSelectedProperty = DependencyProperty.Register("CTVIBorderBrushSelected", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty CTVIBorderBrushDisabledProperty = DependencyProperty.Register("CTVIBorderBrushDisabled", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty CTVIBorderBrushNotActivateProperty = DependencyProperty.Register("CTVIBorderBrushNotActivate", typeof(Brush), typeof(CustomTreeViewItem), new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// A null default leaves the expander on whatever style it would otherwise resolve; this
        /// property matters only where a style or template binds to it.
        /// </summary>
        public static readonly DependencyProperty CTVIExpanderStyleProperty = DependencyProperty.Register("CTVIExpanderStyle", typeof(Style), typeof(CustomTreeViewItem), new PropertyMetadata(null));
        /// <summary>
        /// The default must stay a double literal. Register checks it against typeof(double) when
        /// the type initialises, and an int 24 would be rejected with an exception there.
        /// </summary>
        public static readonly DependencyProperty CTVIItemHeightProperty = DependencyProperty.Register("CTVIItemHeight", typeof(double), typeof(CustomTreeViewItem), new PropertyMetadata(24.0));
        #endregion

        
        #region CTVI函数绑定

        /// <summary>
        /// The wrappers only forward to GetValue and SetValue. XAML and bindings call those
        /// directly and skip the wrapper, so logic added to a setter would not run; reactions
        /// belong in a change callback such as OnForegroundNormalChanged.
        /// </summary>
        public Brush CTVIBackgroundNormal
        {
            get { return (Brush)GetValue(CTVIBackgroundNormalProperty); }
            set { SetValue(CTVIBackgroundNormalProperty, value); }
        }
        public Brush CTVIBackgroundHover
        {
            get { return (Brush)GetValue(CTVIBackgroundHoverProperty); }
            set { SetValue(CTVIBackgroundHoverProperty, value); }
        }
        public Brush CTVIBackgroundSelected
        {
            get { return (Brush)GetValue(CTVIBackgroundSelectedProperty); }
            set { SetValue(CTVIBackgroundSelectedProperty, value); }
        }
        public Brush CTVIBackgroundDisabled
        {
            get { return (Brush)GetValue(CTVIBackgroundDisabledProperty); }
            set { SetValue(CTVIBackgroundDisabledProperty, value); }
        }
        public Brush CTVIBackgroundNotActivate
        {
            get { return (Brush)GetValue(CTVIBackgroundNotActivateProperty); }
            set { SetValue(CTVIBackgroundNotActivateProperty, value); }
        }


        public Brush CTVIForegroundNormal
        {
            get { return (Brush)GetValue(CTVIForegroundNormalProperty); }
            set { SetValue(CTVIForegroundNormalProperty, value); }
        }

        /// <summary>
        /// Runs as the change callback of CTVIForegroundNormalProperty; the as-cast with a null
        /// check just ignores any object that is not a CustomTreeViewItem.
        /// </summary>
        static void OnForegroundNormalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomTreeViewItem item = d as CustomTreeViewItem;
            if (item != null)
            {
                // Writes Foreground as a local value, which outranks style setters and style
                // triggers in WPF's precedence. After this has run, Foreground follows
                // CTVIForegroundNormal rather than any style rule for Foreground. Reading the
                // property back gives the same brush as e.NewValue.
                item.Foreground = item.CTVIForegroundNormal;
            }
        }

        public Brush CTVIForegroundHover
        {
            get { return (Brush)GetValue(CTVIForegroundHoverProperty); }
            set { SetValue(CTVIForegroundHoverProperty, value); }
        }
        public Brush CTVIForegroundSelected
        {
            get { return (Brush)GetValue(CTVIForegroundSelectedProperty); }
            set { SetValue(CTVIForegroundSelectedProperty, value); }
        }
        public Brush CTVIForegroundDisabled
        {
            get { return (Brush)GetValue(CTVIForegroundDisabledProperty); }
            set { SetValue(CTVIForegroundDisabledProperty, value); }
        }
        public Brush CTVIForegroundNotActivite
        {
            get { return (Brush)GetValue(CTVIForegroundNotActiviteProperty); }
            set { SetValue(CTVIForegroundNotActiviteProperty, value); }
        }

        public Brush CTVIBorderBrushNormal
        {
            get { return (Brush)GetValue(CTVIBorderBrushNormalProperty); }
            set { SetValue(CTVIBorderBrushNormalProperty, value); }
        }
        /// <summary>
        /// Mirrors OnForegroundNormalChanged for the border: each change to CTVIBorderBrushNormal
        /// is copied into BorderBrush as a local value, which outranks style setters and triggers
        /// for BorderBrush.
        /// </summary>
        static void OnBorderBrushNormalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomTreeViewItem item = d as CustomTreeViewItem;
            if (item != null)
            {
                item.BorderBrush = item.CTVIBorderBrushNormal;
            }
        }

        public Brush CTVIBorderBrushHover
        {
            get { return (Brush)GetValue(CTVIBorderBrushHoverProperty); }
            set { SetValue(CTVIBorderBrushHoverProperty, value); }
        }
        public Brush CTVIBorderBrushSelected
        {
            get { return (Brush)GetValue(CTVIBorderBrushSelectedProperty); }
            set { SetValue(CTVIBorderBrushSelectedProperty, value); }
        }
        public Brush CTVIBorderBrushDisabled
        {
            get { return (Brush)GetValue(CTVIBorderBrushDisabledProperty); }
            set { SetValue(CTVIBorderBrushDisabledProperty, value); }
        }
        public Brush CTVIBorderBrushNotActivate
        {
            get { return (Brush)GetValue(CTVIBorderBrushNotActivateProperty); }
            set { SetValue(CTVIBorderBrushNotActivateProperty, value); }
        }


        public Style CTVIExpanderStyle
        {
            get { return (Style)GetValue(CTVIExpanderStyleProperty); }
            set { SetValue(CTVIExpanderStyleProperty, value); }
        }

        public double CTVIItemHeight
        {
            get { return (double)GetValue(CTVIItemHeightProperty); }
            set { SetValue(CTVIItemHeightProperty, value); }
        }
        #endregion

        /// <summary>
        /// Runs once, before the first instance is built. Overriding DefaultStyleKey makes WPF look
        /// up the theme style keyed by typeof(CustomTreeViewItem). Without it, the item would use
        /// the TreeViewItem template, which reads none of the CTVI properties.
        /// </summary>
        static CustomTreeViewItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTreeViewItem), new FrameworkPropertyMetadata(typeof(CustomTreeViewItem)));
        }
    }
}
