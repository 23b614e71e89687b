using System.Windows.Controls;

namespace Module.Recover.View.Analysis.Deep
{
    public partial class DRMainView : UserControl
    {
        public DRMainView()
        {
            InitializeComponent();
        }
    }
}
