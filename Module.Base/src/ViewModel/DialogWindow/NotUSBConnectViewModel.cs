/*
 * Dialog with two commands: OK closes it with false and Skip closes it with true, so the caller
 * sees true only when the user chose to skip.
 */
using Prism.Commands;
using Prism.Services.Dialogs;
using Utilities;
using Utilities.TWeb;

namespace Module.Base.ViewModel.DialogWindow
{
    public class NotUSBConnectViewModel : DialogWindowBase
    {

        public DelegateCommand OKCommand { get; }

        public DelegateCommand SkipCommand { get; }

        public NotUSBConnectViewModel()
        {
            OKCommand = new DelegateCommand(OnOK);
            SkipCommand = new DelegateCommand(OnSkip);
        }

        private void OnOK()
        {
            CloseDialog(false);
        }

        private void OnSkip()
        {
            CloseDialog(true);
        }

    }
}
