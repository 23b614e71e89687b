using System.Windows.Controls;

namespace Module.Extract.View.SIMCard
{
    public partial class AndroidNotConnectView : UserControl
    {
        public AndroidNotConnectView()
        {
            InitializeComponent();
        }
    }
}
