using System.Windows.Controls;

namespace Module.PasswordManager.View
{
    public partial class ConnectedView : UserControl
    {
        public ConnectedView()
        {
            InitializeComponent();
        }
    }
}
