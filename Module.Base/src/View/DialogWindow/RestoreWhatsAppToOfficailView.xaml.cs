using System.Windows.Controls;

namespace Module.Base.View.DialogWindow
{
    /// <summary>
    /// How to bring a restored backup back into the official WhatsApp.
    /// </summary>
    public partial class RestoreWhatsAppToOfficailView : UserControl
    {
        public RestoreWhatsAppToOfficailView()
        {
            InitializeComponent();
        }
    }
}
