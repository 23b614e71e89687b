using System.Windows.Controls;

namespace Module.Recover.View.Analysis.Guide
{
    public partial class AndroidNotConnectView : UserControl
    {
        public AndroidNotConnectView()
        {
            InitializeComponent();
        }
    }
}
