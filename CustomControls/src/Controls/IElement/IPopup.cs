using CustomControls.Enum;

using CustomControls.Controls.ElementProperty;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace CustomControls.Controls.IElement
{
    /// <summary>
    /// Popup that always uses custom placement. Its position is worked out from IPopupPlacement and
    /// IContentPadding rather than from the built-in Placement modes.
    /// </summary>
    public class IPopup : Popup
    {
        #region 依赖属性

        /// <summary>
        /// 依赖属性: IPopupPlacement | CustomControls.Enum.PlacementEnum
        /// </summary>
        /// <remarks>
        /// 设置 Popup 放置位置
        /// </remarks>
        /// <example>
        /// <code>
        ///     &lt;CustomControls:IPopup IPopupPlacement="LeftBottom" IContentPadding="5" Height="200" Width="100" PopupAnimation="Fade"&gt;
        ///     &lt;/CustomControls:IPopup&gt;
        /// </code>
        /// </example>
        public static readonly DependencyProperty IPopupPlacementProperty =
            ElementPopupProperty.IPopupPlacementProperty.AddOwner(typeof(IPopup));

        /// <summary>
        /// 依赖属性: IContentPadding | Thickness
        /// </summary>
        /// <remarks>
        /// 设置 Popup 显示内容的Padding
        /// </remarks>
        /// <example>
        /// <code>
        ///     &lt;CustomControls:IPopup IPopupPlacement="LeftBottom" IContentPadding="5" Height="200" Width="100" PopupAnimation="Fade"&gt;
        ///     &lt;/CustomControls:IPopup&gt;
        /// </code>
        /// </example>
        public static readonly DependencyProperty IContentPaddingProperty =
            ElementPopupProperty.IContentPaddingProperty.AddOwner(typeof(IPopup));

        #endregion

        #region 依赖属性相关
        /// <summary>
        /// 依赖属性: IPopupPlacement | CustomControls.Enum.PlacementEnum
        /// </summary>
        /// <remarks>
        /// 设置 Popup 放置位置
        /// </remarks>
        /// <example>
        /// <code>
        ///     &lt;CustomControls:IPopup IPopupPlacement="LeftBottom" IContentPadding="5" Height="200" Width="100" PopupAnimation="Fade"&gt;
        ///     &lt;/CustomControls:IPopup&gt;
        /// </code>
        /// </example>
        public PlacementEnum IPopupPlacement
        {
            get { return (PlacementEnum)GetValue(IPopupPlacementProperty); }
            set { SetValue(IPopupPlacementProperty, value); }
        }

        /// <summary>
        /// 依赖属性: IContentPadding | Thickness
        /// </summary>
        /// <remarks>
        /// 设置 Popup 显示内容的Padding
        /// </remarks>
        /// <example>
        /// <code>
        ///     &lt;CustomControls:IPopup IPopupPlacement="LeftBottom" IContentPadding="5" Height="200" Width="100" PopupAnimation="Fade"&gt;
        ///     &lt;/CustomControls:IPopup&gt;
        /// </code>
        /// </example>
        public Thickness IContentPadding
        {
            get { return (Thickness)GetValue(IContentPaddingProperty); }
            set { SetValue(IContentPaddingProperty, value); }
        }

        #endregion

        public IPopup()
        {
            // Placement is forced to Custom so that WPF calls CallBackPlacement. Setting Placement
            // again later would bypass IPopupPlacement.
            Placement = System.Windows.Controls.Primitives.PlacementMode.Custom;
            CustomPopupPlacementCallback += CallBackPlacement;
        }

        /// <summary>
        /// Called by WPF with both sizes already measured. The offset argument is ignored, so
        /// HorizontalOffset and VerticalOffset do not shift the result.
        /// </summary>
        private System.Windows.Controls.Primitives.CustomPopupPlacement[] CallBackPlacement(
            System.Windows.Size popupSize, System.Windows.Size targetSize, System.Windows.Point offset)
        {
            // FlowDirection is passed through so that the computed point can take right-to-left
            // layouts into account.
            var point = PlacementTool.GetPopupPoint(popupSize, targetSize, IPopupPlacement, IContentPadding, FlowDirection);
            // Only one candidate position is returned. PopupPrimaryAxis.None tells WPF not to flip
            // the popup along either axis when it would go off-screen.
            return new System.Windows.Controls.Primitives.CustomPopupPlacement[]
            {
                new System.Windows.Controls.Primitives.CustomPopupPlacement(point, System.Windows.Controls.Primitives.PopupPrimaryAxis.None)
            };
        }
    }
}
