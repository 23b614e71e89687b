/*
 * A dialog view model whose only command, CommandContinue, closes the dialog with a true result
 * and a null parameter.
 */
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;

namespace Module.Recover.ViewModel.Windows
{
    public class SDCardNotSupportViewModel : DialogWindowBase
    {
        public DelegateCommand CommandContinue { get; }

        public SDCardNotSupportViewModel()
        {
            CommandContinue = new DelegateCommand(OnCommandContinue);
        }

        void OnCommandContinue()
        {

            CloseDialog(true, null);
        }

    }
}
