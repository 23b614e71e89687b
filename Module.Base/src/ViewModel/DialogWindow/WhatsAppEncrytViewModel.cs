using Prism.Commands;

namespace Module.Base.ViewModel.DialogWindow
{
    /// <summary>
    /// Tells the user that the WhatsApp backup is end-to-end encrypted; OK closes with true,
    /// Cancel with false.
    /// </summary>
    public class WhatsAppEncrytViewModel : DialogWindowBase
    {
        public WhatsAppEncrytViewModel()
        {
            OKCommand = new DelegateCommand(() => CloseDialog(true));
            CancelCommand = new DelegateCommand(() => CloseDialog(false));
        }

        public DelegateCommand OKCommand { get; }

        public DelegateCommand CancelCommand { get; }
    }
}
