/*
 * Registers two popup settings: a placement of type PlacementEnum defaulting to Bottom, and a
 * content padding defaulting to zero on every side. Neither setting inherits down the element
 * tree.
 */
using CustomControls.Enum;
using System.Windows;

namespace CustomControls.Controls.ElementProperty;

    /// <summary>
    /// Derives directly from ElementBaseProperty, so it carries none of the colour or border sets.
    /// </summary>
    public class ElementPopupProperty : ElementBaseProperty
    {
        #region 构造函数

        public ElementPopupProperty()
        {

        }

        #endregion
        /// <summary> Popup方向 </summary>
        public static readonly DependencyProperty IPopupPlacementProperty = DependencyProperty.Register("IPopupPlacement",
                   typeof(PlacementEnum), typeof(ElementPopupProperty), new PropertyMetadata(PlacementEnum.Bottom));

        /// <summary> Popup内容位置 </summary>
        public static readonly DependencyProperty IContentPaddingProperty = DependencyProperty.Register("IContentPadding",
            typeof(Thickness), typeof(ElementPopupProperty), new PropertyMetadata(new Thickness(0)));
    }
