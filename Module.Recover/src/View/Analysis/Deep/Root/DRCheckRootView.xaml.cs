using System.Windows.Controls;

namespace Module.Recover.View.Analysis.Deep.Root
{
    public partial class DRCheckRootView : UserControl
    {
        public DRCheckRootView()
        {
            InitializeComponent();
        }
    }
}
