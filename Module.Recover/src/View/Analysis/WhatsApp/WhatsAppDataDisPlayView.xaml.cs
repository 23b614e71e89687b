using System.Windows.Controls;

namespace Module.Recover.View.Analysis.WhatsApp
{
    public partial class WhatsAppDataDisPlayView : UserControl
    {
        public WhatsAppDataDisPlayView()
        {
            InitializeComponent();
        }
    }
}
