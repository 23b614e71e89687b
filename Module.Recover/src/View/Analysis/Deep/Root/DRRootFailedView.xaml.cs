using System.Windows.Controls;

namespace Module.Recover.View.Analysis.Deep.Root
{
    public partial class DRRootFailedView : UserControl
    {
        public DRRootFailedView()
        {
            InitializeComponent();
        }
    }
}
