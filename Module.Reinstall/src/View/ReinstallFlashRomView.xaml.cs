using System.Windows.Controls;

namespace Module.Reinstall.View
{
    public partial class ReinstallFlashRomView : UserControl
    {
        public ReinstallFlashRomView()
        {
            InitializeComponent();
        }
    }
}
