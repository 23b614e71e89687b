using System.Windows.Controls;

namespace Module.Recover.View.Analysis.SDCard.Guid
{
    public partial class SRNotConnectView : UserControl
    {
        public SRNotConnectView()
        {
            InitializeComponent();
        }
    }
}
