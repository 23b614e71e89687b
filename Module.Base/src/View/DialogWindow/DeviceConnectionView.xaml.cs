using System.Windows.Controls;

namespace Module.Base.View.DialogWindow
{
    /// <summary>
    /// Waits for an Android phone: the connection state, the guides for enabling the connection, and start once connected.
    /// </summary>
    public partial class DeviceConnectionView : UserControl
    {
        public DeviceConnectionView()
        {
            InitializeComponent();
        }
    }
}
