using System.Windows.Controls;

namespace Module.PasswordManager.View.Window
{
    public partial class ExportControlView : UserControl
    {
        public ExportControlView()
        {
            InitializeComponent();
        }
    }
}
