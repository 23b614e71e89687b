using System.Windows.Controls;

namespace Module.Recover.View.Analysis.Deep.Root
{
    public partial class DRRootingView : UserControl
    {
        public DRRootingView()
        {
            InitializeComponent();
        }
    }
}
