using System.Windows.Controls;

namespace Module.Recover.View.Analysis.Deep.Root
{
    public partial class DRNotRootView : UserControl
    {
        public DRNotRootView()
        {
            InitializeComponent();
        }
    }
}
