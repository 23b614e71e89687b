using System.Windows.Controls;

namespace Module.Recover.View.Analysis.SDCard.Guid
{
    public partial class SRConnectedView : UserControl
    {
        public SRConnectedView()
        {
            InitializeComponent();
        }
    }
}
