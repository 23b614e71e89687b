using System.Windows.Controls;

namespace Module.Extract.View.SystemBrokenPhone
{
    public partial class FlashRomCompleteView : UserControl
    {
        public FlashRomCompleteView()
        {
            InitializeComponent();
        }
    }
}
