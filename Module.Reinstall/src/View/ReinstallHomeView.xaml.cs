using System.Windows.Controls;

namespace Module.Reinstall.View
{
    public partial class ReinstallHomeView : UserControl
    {
        public ReinstallHomeView()
        {
            InitializeComponent();
        }
    }
}
