using System.Windows.Controls;

namespace Module.PasswordManager.View
{
    public partial class PasswordManagerView : UserControl
    {
        public PasswordManagerView()
        {
            InitializeComponent();
        }
    }
}
