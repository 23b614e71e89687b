/*
 * Code-behind for the main shell window. It opens one shared context menu under whichever button
 * was clicked and starts its view model when loaded. It also publishes WindowActivated on
 * activation and, once its native handle exists, forwards Win32 messages as FlashEvent while a
 * config flag is set.
 */
using Project.Events;
using Prism.Events;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using Utilities;
using Utilities.Config;
using CommonServiceLocator;
using System.Windows.Controls;

namespace Project.Shell
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : CustomControls.Controls.Window
    {
        /// <summary>
        /// A field initializer runs as the window is constructed, so ServiceLocator.Current must be
        /// ready before any MainWindow is created.
        /// </summary>
        IEventAggregator _iEvent = ServiceLocator.Current.GetInstance<IEventAggregator>();

        public MainWindow()
        {
            InitializeComponent();
        }
        private void MenuBtn_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            // One menu serves every menu button; taking the clicked button's DataContext and
            // placement makes its items bind to and appear under that button.
            menu.DataContext = button.DataContext;
            menu.PlacementTarget = button;
            menu.IsOpen = true;
        }
        // The view model's start (navigation home, update check, device monitoring) runs when the window is loaded.
        private void CustomWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ((MainWindowViewModel)DataContext).LoadedCommand.Execute(null);
        }
        private void CustomWindow_Activated(object sender, EventArgs e)
        {
            // Published from a pool task, so subscribers on Prism's default publisher thread run
            // off the UI thread.
            Task.Factory.StartNew(() =>
            {
                ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<WindowActivated>().Publish();
            });
        }
        /// <summary>
        /// 为窗口句柄添加消息钩子，将收到的win32消息通过FlashEvent转发出去
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource hwndSource = PresentationSource.FromVisual(this) as HwndSource;
            // The hook is attached here because the window's HwndSource exists only once the
            // source is initialized.
            hwndSource.AddHook(WndProc);
        }
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (ConfigTool.Instance.IsSendWindowHookMsg == true)
	        {
                _iEvent.GetEvent<FlashEvent>().Publish(new FlashEventData
                {
                    msg = msg,
                    wParam = wParam,
                    lParam = lParam
                });
            }
            // Returning zero without setting handled leaves every message to WPF's normal
            // processing.
            return IntPtr.Zero;
        }
    }
}
