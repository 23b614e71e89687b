using System.Windows.Controls;

namespace Module.PasswordManager.View
{
    public partial class FailedView : UserControl
    {
        public FailedView()
        {
            InitializeComponent();
        }
    }
}
