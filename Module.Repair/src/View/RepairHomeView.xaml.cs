using System.Windows.Controls;

namespace Module.Repair.View
{
    public partial class RepairHomeView : UserControl
    {
        public RepairHomeView()
        {
            InitializeComponent();
        }
    }
}
