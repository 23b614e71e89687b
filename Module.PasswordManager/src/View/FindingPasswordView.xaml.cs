using System.Windows.Controls;

namespace Module.PasswordManager.View
{
    public partial class FindingPasswordView : UserControl
    {
        public FindingPasswordView()
        {
            InitializeComponent();
        }
    }
}
