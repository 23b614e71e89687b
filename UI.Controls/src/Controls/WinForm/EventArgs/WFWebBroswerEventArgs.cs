/*
 * Event argument types raised by the embedded browser control.
 */
namespace UI.Controls.Controls.WinForm.EventArgs
{
    public class WFWebBroswerNavigateFailedEventArgs
    {

    }
    public class WFWebBroswerNewWindowArgs
    {
        public string Uri { get; internal set; }
    }
}
