using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup.WhatsApp
{
    public partial class WhatsAppDetailView : UserControl
    {
        public WhatsAppDetailView()
        {
            InitializeComponent();
        }
    }
}
