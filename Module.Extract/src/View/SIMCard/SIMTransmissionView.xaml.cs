using System.Windows.Controls;

namespace Module.Extract.View.SIMCard
{
    public partial class SIMTransmissionView : UserControl
    {
        public SIMTransmissionView()
        {
            InitializeComponent();
        }
    }
}
