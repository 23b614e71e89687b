using System.Windows.Controls;

namespace Module.Repair.View
{
    public partial class FlashRomCompleteView : UserControl
    {
        public FlashRomCompleteView()
        {
            InitializeComponent();
        }
    }
}
