/*
 * Shows a tooltip at a position chosen through CPPlacement and CPMargin instead of WPF's built-in
 * placement modes. The constructor switches the tooltip to custom placement and registers
 * CallBackPlacement, which WPF calls whenever it positions the popup. That callback asks
 * PlacementTool.GetPopupPoint for a single point from the popup size, target size, chosen side,
 * margin and FlowDirection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CustomControls.Controls
{
    public class CustomToolTip : ToolTip
    {
        #region DP

        /// <summary>
        /// 依赖属性：布局位置。
        /// </summary>
        public static readonly DependencyProperty CPPlacementProperty;

        /// <summary>
        /// 依赖属性：布局边距。
        /// </summary>
        public static readonly DependencyProperty CPMarginProperty;

        #endregion

        #region Init

        static CustomToolTip()
        {
            // Defaults to Right, so a tooltip with no setting starts at its target's right edge,
            // aligned with the target's top.
            CPPlacementProperty = DependencyProperty.Register(
                "CPPlacement",
                typeof(Enum.PlacementEnum),
                typeof(CustomToolTip),
                new PropertyMetadata(Enum.PlacementEnum.Right));
            // Zero by default. Before use, each side is multiplied by the screen's horizontal DPI
            // factor.
            CPMarginProperty = DependencyProperty.Register(
                "CPMargin",
                typeof(Thickness),
                typeof(CustomToolTip),
                new PropertyMetadata(new Thickness(0d)));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomToolTip),
                new FrameworkPropertyMetadata(typeof(CustomToolTip)));
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        public CustomToolTip()
        {
            // PlacementMode.Custom makes WPF ask CustomPopupPlacementCallback for positions, which
            // is why the callback is attached here.
            Placement = PlacementMode.Custom;
            CustomPopupPlacementCallback += CallBackPlacement;
        }

        #endregion

        #region Methods

        /// <summary>
        /// 获取布局CallBack。
        /// </summary>
        /// <param name="popupSize">弹窗大小。</param>
        /// <param name="targetSize">目标拜托大小。</param>
        /// <param name="offset">偏移值。</param>
        /// <returns>布局结果数组。</returns>
        private CustomPopupPlacement[] CallBackPlacement(Size popupSize, Size targetSize, Point offset)
        {
            // Exactly one candidate is returned, with PopupPrimaryAxis.None. WPF therefore has one
            // position to use and no preferred axis to slide along when the popup does not fit the
            // screen.
            var placements = new CustomPopupPlacement[1];
            var point = PlacementTool.GetPopupPoint(popupSize, targetSize,
                CPPlacement, CPMargin, FlowDirection);
            placements[0] = new CustomPopupPlacement(point, PopupPrimaryAxis.None);
            return placements;
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// 布局位置。
        /// </summary>
        public Enum.PlacementEnum CPPlacement
        {
            get => (Enum.PlacementEnum) GetValue(CPPlacementProperty);
            set => SetValue(CPPlacementProperty, value);
        }

        /// <summary>
        /// 布局边距。
        /// </summary>
        public Thickness CPMargin
        {
            get => (Thickness) GetValue(CPMarginProperty);
            set => SetValue(CPMarginProperty, value);
        }

        #endregion
    }
}
