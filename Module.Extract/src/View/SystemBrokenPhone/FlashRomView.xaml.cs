using System.Windows.Controls;

namespace Module.Extract.View.SystemBrokenPhone
{
    public partial class FlashRomView : UserControl
    {
        public FlashRomView()
        {
            InitializeComponent();
        }
    }
}
