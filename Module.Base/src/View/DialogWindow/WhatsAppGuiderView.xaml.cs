using System.Windows.Controls;

namespace Module.Base.View.DialogWindow
{
    /// <summary>
    /// The steps that prepare a phone's WhatsApp for a restore (backup, install, permission, sign-in).
    /// </summary>
    public partial class WhatsAppGuiderView : UserControl
    {
        public WhatsAppGuiderView()
        {
            InitializeComponent();
        }
    }
}
