using System.Windows;
using Prism.Services.Dialogs;

namespace Module.Base
{
    /// <summary>
    /// The window the registered dialogs open in (RegisterDialogWindow&lt;WindowBase&gt;): it sizes
    /// itself to the dialog's view, centred on the window that opened it, and carries the result
    /// the dialog closes with.
    /// </summary>
    public class WindowBase : Window, IDialogWindow
    {
        public WindowBase()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
        }

        public IDialogResult Result { get; set; }
    }
}
