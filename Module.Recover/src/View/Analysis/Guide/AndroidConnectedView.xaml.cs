using System.Windows.Controls;

namespace Module.Recover.View.Analysis.Guide
{
    public partial class AndroidConnectedView : UserControl
    {
        public AndroidConnectedView()
        {
            InitializeComponent();
        }
    }
}
