using System.Windows.Controls;

namespace Module.Repair.View
{
    public partial class RepairSystemBrandView : UserControl
    {
        public RepairSystemBrandView()
        {
            InitializeComponent();
        }
    }
}
