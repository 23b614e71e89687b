using System.Windows.Controls;

namespace Module.PasswordManager.View
{
    public partial class IntroductionView : UserControl
    {
        public IntroductionView()
        {
            InitializeComponent();
        }
    }
}
