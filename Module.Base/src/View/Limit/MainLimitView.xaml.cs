/*
 * Code-behind for a limit view that brings the owning window to the front when its buy popup is
 * pressed. The preview mouse-down handler finds that window through the popup's parents and
 * activates it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Module.Base.View.Limit
{
    /// <summary>
    /// Interaction logic for MainLimitView.xaml
    /// </summary>
    public partial class MainLimitView : UserControl
    {
        public MainLimitView()
        {
            InitializeComponent();
        }
        //由于buy按钮属于popup控件  所以点击popup控件  弹出窗体在其他窗体下面  需要处理hide掉的情况 添加如下方法
        private void PopupBuy_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A sender that is not a Popup gives null here, and activatewindow would then fail on
            // element.Parent.
            Popup p = sender as Popup;
            activatewindow(p);
        }
        /// <summary>
        /// Handles two layouts: the popup placed directly in a Window, or in a Grid inside a
        /// MainLimitView inside a Window.
        /// </summary>
        private void activatewindow(Popup element)
        {
            var parent = element.Parent as Window;
            if (parent != null)
            {
                parent.Activate();
                return;
            }
            // Any other parent chain leaves a null in the cast sequence below, and the call throws
            // a NullReferenceException.
            var gridparent = element.Parent as Grid;
            ((gridparent.Parent as MainLimitView).Parent as Window)
                .Activate();
        }
    }
}
