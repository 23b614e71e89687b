using System.Windows.Controls;

namespace Module.DeviceVerify.View
{
    public partial class DeviceVerifyView : UserControl
    {
        public DeviceVerifyView()
        {
            InitializeComponent();
        }
    }
}
