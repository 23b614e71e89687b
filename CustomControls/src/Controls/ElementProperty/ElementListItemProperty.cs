/*
 * Registers list-item values for the selected state, split by whether the item is active or not.
 * For each case there is a background, a foreground and a border brush, plus one selected border
 * thickness shared by both. The six brushes default to Brushes.Transparent and are flagged
 * Inherits. The thickness uses plain PropertyMetadata, defaults to 0 and does not inherit.
 */
using System.Windows;
using System.Windows.Media;

namespace CustomControls.Controls.ElementProperty;

    /// <summary>
    /// Derives from ElementBorderProperty, so the Normal, Hover, Pressed and Disabled border,
    /// foreground and background sets also apply here. The selected values are separate properties,
    /// not overrides of those. Registered names must be matched exactly: the border brush names end
    /// in "Activate"/"Unactivate", while the background and foreground names end in
    /// "Actived"/"Unactived".
    /// </summary>
    public class ElementListItemProperty : ElementBorderProperty
    {
        #region 构造函数

        /// <summary>
        /// Empty. The registrations are static and run at type initialization.
        /// </summary>
        public ElementListItemProperty()
        {

        }

        #endregion


        #region 已选中属性

        /// <summary> 已选择未激活状态下 Background </summary>
        public static readonly DependencyProperty IBackgroundSelectedUnactivedProperty =
            DependencyProperty.Register("IBackgroundSelectedUnactived", typeof(Brush), typeof(ElementListItemProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 已选择激活状态下 Background </summary>
        public static readonly DependencyProperty IBackgroundSelectedActivedProperty =
            DependencyProperty.Register("IBackgroundSelectedActived", typeof(Brush), typeof(ElementListItemProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 已选择未激活状态下 Foreground </summary>
        public static readonly DependencyProperty IForegroundSelectedUnactivedProperty =
            DependencyProperty.Register("IForegroundSelectedUnactived", typeof(Brush), typeof(ElementListItemProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 已选择激活状态下 Foreground </summary>
        public static readonly DependencyProperty IForegroundSelectedActivedProperty =
            DependencyProperty.Register("IForegroundSelectedActived", typeof(Brush), typeof(ElementListItemProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 已选择未激活状态下 BorderBrush</summary>
        public static readonly DependencyProperty IBorderBrushSelectedUnactivateProperty =
            DependencyProperty.Register("IBorderBrushSelectedUnactivate", typeof(Brush), typeof(ElementListItemProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 已选择激活状态下 BorderBrush</summary>
        public static readonly DependencyProperty IBorderBrushSelectedActivateProperty =
            DependencyProperty.Register("IBorderBrushSelectedActivate", typeof(Brush), typeof(ElementListItemProperty), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary> 已选择状态下 borderthickness </summary>
        public static readonly DependencyProperty IBorderThicknessSelectedProperty = DependencyProperty.Register("IBorderThicknessSelected",
            typeof(Thickness), typeof(ElementListItemProperty), new PropertyMetadata(new Thickness(0)));

        #endregion
    }
