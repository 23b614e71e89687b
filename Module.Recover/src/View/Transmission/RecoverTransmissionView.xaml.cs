using System.Windows.Controls;

namespace Module.Recover.View.Transmission
{
    public partial class RecoverTransmissionView : UserControl
    {
        public RecoverTransmissionView()
        {
            InitializeComponent();
        }
    }
}
