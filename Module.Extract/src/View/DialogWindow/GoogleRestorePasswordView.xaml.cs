using System.Windows.Controls;

namespace Module.Extract.View.DialogWindow
{
    public partial class GoogleRestorePasswordView : UserControl
    {
        public GoogleRestorePasswordView()
        {
            InitializeComponent();
        }
    }
}
