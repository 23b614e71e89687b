using System.Windows.Controls;

namespace Module.DeviceVerify.View
{
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
