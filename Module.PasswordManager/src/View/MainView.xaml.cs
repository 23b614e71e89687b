using System.Windows.Controls;

namespace Module.PasswordManager.View
{
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
