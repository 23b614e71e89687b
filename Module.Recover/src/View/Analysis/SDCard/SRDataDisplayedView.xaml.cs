using System.Windows.Controls;

namespace Module.Recover.View.Analysis.SDCard
{
    public partial class SRDataDisplayedView : UserControl
    {
        public SRDataDisplayedView()
        {
            InitializeComponent();
        }
    }
}
