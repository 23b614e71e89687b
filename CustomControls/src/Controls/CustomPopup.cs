/*
 * Extends Popup so that its position is computed by PlacementTool from the chosen CPPlacement,
 * CPMargin and FlowDirection, and can be kept in step with the host window. The constructor
 * switches to custom placement and registers CallBackPlacement. When the popup loads, or
 * IsPositionUpdate changes, it finds the enclosing Window. If updating is on, it subscribes to
 * that window's move and resize events, and PositionChanged then forces the open popup to
 * recompute its position.
 */
using CustomControls.Enum;
using System.Reflection;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace CustomControls.Controls
{
    public class CustomPopup : Popup
    {
        /// <summary>
        /// WPF resolves the default style by CustomPopup's type rather than Popup's.
        /// </summary>
        static CustomPopup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomPopup), new FrameworkPropertyMetadata(typeof(CustomPopup)));
        }
        /// <summary>
        /// Custom placement is needed for WPF to call CustomPopupPlacementCallback; under any other
        /// Placement mode CallBackPlacement is ignored.
        /// </summary>
        public CustomPopup()
        {
            Placement = PlacementMode.Custom;
            CustomPopupPlacementCallback += new CustomPopupPlacementCallback(CallBackPlacement);
            this.Loaded += pup_Loaded;
        }
        /// <summary>
        /// 是否自动更新位置
        /// </summary>
        public static readonly DependencyProperty IsPositionUpdateProperty = DependencyProperty.Register("IsPositionUpdate", typeof(System.Boolean), typeof(CustomPopup), new PropertyMetadata(true, IsPositionUpdateChanged));
        public bool IsPositionUpdate
        {
            get { return (bool)GetValue(IsPositionUpdateProperty); }
            set { SetValue(IsPositionUpdateProperty, value); }
        }
        /// <summary>
        /// This reruns the window hookup whenever the flag flips. If the popup is not yet in a
        /// visual tree, the walk finds no Window and nothing is attached, and the Loaded event does
        /// the hookup later.
        /// </summary>
        private static void IsPositionUpdateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CustomPopup).pup_Loaded(d as CustomPopup, null);
        }
        /// <summary>
        /// 跟随位置
        /// </summary>
        private void pup_Loaded(object sender, RoutedEventArgs e)
        {
            // The walk climbs the visual tree until it reaches a Window or the root. When there is
            // no Window ancestor, parent ends up null and no events are subscribed.
            var parent = System.Windows.Media.VisualTreeHelper
                  .GetParent(sender as Popup);
            while (parent != null && !(parent is System.Windows.Window))
            {
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            }
            // Removing both handlers before adding them keeps at most one subscription per window,
            // even though Loaded can fire more than once and the property callback also calls this
            // method. If the flag is false, the handlers are only removed.
            if (parent is System.Windows.Window)
            {
                (parent as System.Windows.Window).LocationChanged -= PositionChanged;
                (parent as System.Windows.Window).SizeChanged -= PositionChanged;
                if (IsPositionUpdate)
                {
                    (parent as System.Windows.Window).LocationChanged += PositionChanged;
                    (parent as System.Windows.Window).SizeChanged += PositionChanged;
                }
            }
        }

        /// <summary>
        /// Uses reflection to call Popup's non-public UpdatePosition, which re-runs placement and
        /// therefore CallBackPlacement. A closed popup is skipped. Any exception from the lookup or
        /// the call is swallowed, so a failed update leaves the popup where it was.
        /// </summary>
        private void PositionChanged(object sender, System.EventArgs e)
        {
            try
            {
                var methodInfo = typeof(Popup).GetMethod(name: "UpdatePosition", bindingAttr: BindingFlags.NonPublic | BindingFlags.Instance);
                if (IsOpen)
                {
                    //调用包私有方法--UpdatePosition()
                    methodInfo.Invoke(obj: this, parameters: null);
                }
            }
            catch { }
        }
        /// <summary>
        /// 代理Popup的自定义位置方法
        /// </summary>
        private CustomPopupPlacement[] CallBackPlacement(Size popupSize, Size targetSize, Point offset)
        {
            // Returns a single candidate with PopupPrimaryAxis.None, so WPF has no alternative
            // position to switch to. The point depends only on the two sizes, CPPlacement,
            // CPMargin and FlowDirection.
            CustomPopupPlacement[] _arrPlacement = new CustomPopupPlacement[1];
            var point = PlacementTool.GetPopupPoint(popupSize, targetSize, CPPlacement, CPMargin, FlowDirection);
            _arrPlacement[0] = new CustomPopupPlacement(point, PopupPrimaryAxis.None);
            return _arrPlacement;
        }
        /// <summary>
        /// 自定义弹窗打开位置
        /// </summary>
        public static readonly DependencyProperty CPPlacementProperty = DependencyProperty.Register("CPPlacement", typeof(PlacementEnum), typeof(CustomPopup), new PropertyMetadata(PlacementEnum.Right));
        /// <summary>
        /// CPPlacement and CPMargin have no change callbacks. A new value is used only the next
        /// time placement runs, such as when the popup opens or after a window move triggers
        /// PositionChanged.
        /// </summary>
        public PlacementEnum CPPlacement
        {
            get { return (PlacementEnum)GetValue(CPPlacementProperty); }
            set { SetValue(CPPlacementProperty, value); }
        }

        /// <summary>
        /// 弹窗与关联的父元素的间隔
        /// </summary>
        public static readonly DependencyProperty CPMarginProperty = DependencyProperty.Register("CPMargin", typeof(Thickness), typeof(CustomPopup), new PropertyMetadata(new Thickness(0)));
        public Thickness CPMargin
        {
            get { return (Thickness)GetValue(CPMarginProperty); }
            set { SetValue(CPMarginProperty, value); }
        }
    }
}
