using System.Windows.Controls;

namespace Module.Clean.View
{
    public partial class ConnectedView : UserControl
    {
        public ConnectedView()
        {
            InitializeComponent();
        }
    }
}
