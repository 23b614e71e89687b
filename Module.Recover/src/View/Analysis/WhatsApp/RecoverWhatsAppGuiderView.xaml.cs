using System.Windows.Controls;

namespace Module.Recover.View.Analysis.WhatsApp
{
    public partial class RecoverWhatsAppGuiderView : UserControl
    {
        public RecoverWhatsAppGuiderView()
        {
            InitializeComponent();
        }
    }
}
