using System.Windows.Controls;

namespace Module.Base.View.DialogWindow
{
    /// <summary>
    /// Tells the user to connect the phone by USB: OK, or skip and go on without it.
    /// </summary>
    public partial class NotUSBConnectView : UserControl
    {
        public NotUSBConnectView()
        {
            InitializeComponent();
        }
    }
}
