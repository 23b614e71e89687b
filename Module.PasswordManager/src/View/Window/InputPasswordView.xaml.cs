using System.Windows.Controls;

namespace Module.PasswordManager.View.Window
{
    public partial class InputPasswordView : UserControl
    {
        public InputPasswordView()
        {
            InitializeComponent();
        }
    }
}
