using System.Windows.Controls;

namespace Module.Reinstall.View
{
    public partial class ReinstallFlashRomCompleteView : UserControl
    {
        public ReinstallFlashRomCompleteView()
        {
            InitializeComponent();
        }
    }
}
