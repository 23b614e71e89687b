using System.Windows.Controls;

namespace Module.Extract.View.SystemBrokenPhone
{
    public partial class RepairSystemBrandView : UserControl
    {
        public RepairSystemBrandView()
        {
            InitializeComponent();
        }
    }
}
