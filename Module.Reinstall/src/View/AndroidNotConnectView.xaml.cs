using System.Windows.Controls;

namespace Module.Reinstall.View
{
    public partial class AndroidNotConnectView : UserControl
    {
        public AndroidNotConnectView()
        {
            InitializeComponent();
        }
    }
}
