using System.Windows.Controls;

namespace Module.PasswordManager.View.Window
{
    public partial class SetPasswordView : UserControl
    {
        public SetPasswordView()
        {
            InitializeComponent();
        }
    }
}
