using System.Windows.Controls;

namespace Module.DeviceVerify.View
{
    public partial class UnconnectView : UserControl
    {
        public UnconnectView()
        {
            InitializeComponent();
        }
    }
}
