using System.Windows.Controls;

namespace Module.Extract.View.SIMCard
{
    public partial class SIMDataDisplayedView : UserControl
    {
        public SIMDataDisplayedView()
        {
            InitializeComponent();
        }
    }
}
