using System.Windows.Controls;

namespace Module.Clean.View
{
    public partial class NotConnectView : UserControl
    {
        public NotConnectView()
        {
            InitializeComponent();
        }
    }
}
