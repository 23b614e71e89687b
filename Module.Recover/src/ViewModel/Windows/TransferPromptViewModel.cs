using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;

namespace Module.Recover.ViewModel.Windows
{
    /// <summary>
    /// Prompt shown after WhatsApp data with attachments was restored to a phone; OK closes it.
    /// </summary>
    public class TransferPromptViewModel : DialogWindowBase
    {
        public DelegateCommand CommandOk { get; }

        public TransferPromptViewModel()
        {
            CommandOk = new DelegateCommand(() => CloseDialog(true));
        }
    }
}
