using System.Windows.Controls;

namespace Module.Extract.View.SIMCard
{
    public partial class SIMTransmissionCompleteView : UserControl
    {
        public SIMTransmissionCompleteView()
        {
            InitializeComponent();
        }
    }
}
