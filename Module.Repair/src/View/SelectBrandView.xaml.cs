using System.Windows.Controls;

namespace Module.Repair.View
{
    public partial class SelectBrandView : UserControl
    {
        public SelectBrandView()
        {
            InitializeComponent();
        }
    }
}
