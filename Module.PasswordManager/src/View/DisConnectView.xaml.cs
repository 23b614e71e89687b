using System.Windows.Controls;

namespace Module.PasswordManager.View
{
    public partial class DisConnectView : UserControl
    {
        public DisConnectView()
        {
            InitializeComponent();
        }
    }
}
