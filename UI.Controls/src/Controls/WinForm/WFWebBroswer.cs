/*
 * Embeds a Windows Forms WebBrowser in WPF through WindowsFormsHost and exposes a bindable Url
 * plus navigating, failure and new-window events. The constructor creates and configures the
 * browser, writes a registry value keyed by the process name, wires the browser's events and
 * installs the browser as Child. Setting Url calls OpenUrl through OnUrlChanged. After a document
 * completes, a URL check decides whether to raise NavigateFailedEvent, and new-window requests are
 * forwarded with the browser's status text.
 */
namespace UI.Controls.Controls.WinForm
{
    using UI.Controls.Controls.WinForm.EventArgs;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;

    public class WFWebBroswer : WindowsFormsHost
    {
        /// <summary>
        /// This is the single browser instance created in InitWebBrowser; every other member of the
        /// class works through it.
        /// </summary>
        private WebBrowser _webBrowser;
        /// <summary>
        /// The default is null, so nothing loads until Url is set. The change callback fires only
        /// when the value differs, so setting the same string twice never reloads; call OpenUrl for
        /// that.
        /// </summary>
        public static readonly DependencyProperty UrlProperty = DependencyProperty.Register("Url", typeof(string), typeof(WFWebBroswer), new PropertyMetadata(null, OnUrlChanged));

        public delegate void NavigateFailedEventHandler(object sender, WFWebBroswerNavigateFailedEventArgs e);
        public delegate void NavigatingEventHandler(object sender);
        public delegate void NewWindowEventHandler(object sender, WFWebBroswerNewWindowArgs e);

        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }
        private static void OnUrlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctl = (WFWebBroswer)d;
            // A cleared Url arrives here as null, and OpenUrl ignores it.
            ctl.OpenUrl(e.NewValue?.ToString());
        }

        /// <summary>
        /// 页面打开的事件
        /// </summary>
        public event NavigatingEventHandler NavigatingEvent;
        /// <summary>
        /// 导航失败的事件
        /// </summary>
        public event NavigateFailedEventHandler NavigateFailedEvent;
        /// <summary>
        /// 新建窗口的打开事件
        /// </summary>
        public event NewWindowEventHandler NewWindowEvent;

        #region Function

        public WFWebBroswer()
        {
            InitWebBrowser();
        }

        /// <summary>
        /// 设置并初始化内核
        /// </summary>
        private void InitWebBrowser()
        {
            _webBrowser = new WebBrowser();
            _webBrowser.IsWebBrowserContextMenuEnabled = false;//是否启用默认的浏览器菜单
            _webBrowser.WebBrowserShortcutsEnabled = false;//是否启用快捷键
            _webBrowser.ScriptErrorsSuppressed = false;//是否释放错误提示
            _webBrowser.AllowWebBrowserDrop = false;

            // This call must come after the browser is created because SetIEKernel reads its
            // Version.
            SetIEKernel();

            _webBrowser.Navigating += (s, e) =>
            {
                // The event is forwarded without the target URL or the cancel flag, so subscribers
                // learn that a navigation started but cannot stop it.
                NavigatingEvent?.Invoke(this);
            };

            _webBrowser.Navigated += _webBrowser_Navigated;
            _webBrowser.DocumentCompleted += _webBrowser_DocumentCompleted;
            _webBrowser.NewWindow += _webBrowser_NewWindow;

            Child = _webBrowser;
        }
        /// <summary>
        /// 设置内核版本
        /// </summary>
        private void SetIEKernel()
        {

            if (_webBrowser.Version == null)
            {
                Trace.TraceWarning("IE version is null.");
                return;
            }

            // The value depends on the major version: 11 or higher stores 11001, 10 stores 10001,
            // 9 stores 9999, 8 stores 8888, and anything lower stores 7000.
            var browserVer = _webBrowser.Version.Major;
            var ieMode = 9999;
            if (browserVer >= 11)
                ieMode = 11001;
            else if (browserVer == 10)
                ieMode = 10001;
            else if (browserVer == 9)
                ieMode = 9999;
            else if (browserVer == 8)
                ieMode = 8888;
            else
                ieMode = 7000;

            try
            {
                // The key is opened writable under HKCU. If it does not exist, OpenSubKey returns
                // null and nothing is written, and an exception is only traced, so construction
                // still completes.
                using (var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", true))
                {
                    if (regKey != null)
                    {
                        // The value name is the current AppDomain's friendly name, so the setting
                        // applies to this executable rather than to every browser.
                        regKey.SetValue(AppDomain.CurrentDomain.FriendlyName, ieMode, Microsoft.Win32.RegistryValueKind.DWord);
                        regKey.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceWarning($"set registry value of <{GetType().Name}> failed: {ex.Message}");
            }
        }

        /// <summary>
        /// 当页面载入时
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void _webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (_webBrowser.Document == null)
                return;

            // This runs after each navigation, so every new document gets the background reset and
            // its own error handler; marking errors handled stops them surfacing as script error
            // dialogs.
            _webBrowser.Document.BackColor = System.Drawing.Color.Empty;
            _webBrowser.Document.Window.Error += (s1, e1) => { e1.Handled = true; };
        }


        private void _webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            CheckIsNavigateError();
        }

        /// <summary>
        /// 检测是否加载异常
        /// </summary>
        private bool CheckIsNavigateError()
        {
            // The check starts as a failure and clears only when a document URL passes all three
            // tests. For example, a plain http address has port 80 and passes, while about:blank
            // has port -1 and raises NavigateFailedEvent.
            var isError = true;
            var documentUri = _webBrowser.Document?.Url;
            if (documentUri != null)
            {
                if (documentUri.Port >= 0 && !documentUri.Host.EndsWith(".dll") && documentUri.LocalPath != @"//")
                {
                    isError = false;
                }
            }
            if (isError)
                RaiseErrorEvent();
            return isError;
        }

        /// <summary>
        /// 引发错误事件
        /// </summary>
        private void RaiseErrorEvent()
        {
            NavigateFailedEvent?.Invoke(this, new WFWebBroswerNavigateFailedEventArgs());
        }

        private void _webBrowser_NewWindow(object sender, CancelEventArgs e)
        {
            // The browser's current status text serves as the target, and an empty status raises
            // nothing. This handler never cancels e, so the browser's default new-window handling
            // still runs.
            if (string.IsNullOrEmpty(_webBrowser.StatusText))
                return;
            NewWindowEvent?.Invoke(this, new WFWebBroswerNewWindowArgs() { Uri = _webBrowser.StatusText });
        }

        /// <summary>
        /// The current page is matched by an ordinal comparison against Uri.ToString(). A host
        /// given without a trailing slash therefore differs from the normalized form and is
        /// navigated to rather than refreshed.
        /// </summary>
        public void OpenUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return;
            // A url equal to the current page is reloaded with Refresh; any other url is navigated
            // to. An empty url is ignored, so setting Url to "" never clears the page.
            if (_webBrowser.Url != null && _webBrowser.Url.ToString() == url)
                _webBrowser.Refresh();
            else
                _webBrowser.Navigate(url);
        }
        #endregion
    }
}
