using System.Windows.Controls;

namespace Module.Extract.View.SIMCard
{
    public partial class AndroidConnectedView : UserControl
    {
        public AndroidConnectedView()
        {
            InitializeComponent();
        }
    }
}
