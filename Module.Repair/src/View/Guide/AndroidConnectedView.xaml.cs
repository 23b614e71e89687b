using System.Windows.Controls;

namespace Module.Repair.View.Guide
{
    public partial class AndroidConnectedView : UserControl
    {
        public AndroidConnectedView()
        {
            InitializeComponent();
        }
    }
}
