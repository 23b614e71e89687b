/*
 * View model for a dialog whose only behavior is a close command that calls the base CloseDialog
 * with true.
 */
namespace Module.FeedBack.ViewModels
{
    using Module.Base.ViewModel.DialogWindow;
    using Prism.Commands;

    public class FeedBackBetaViewModel : DialogWindowBase
    {
        public DelegateCommand CloseCommand { get; }

        public FeedBackBetaViewModel()
        {
            CloseCommand = new DelegateCommand(OnCloseExecute);
            
        }

        private void OnCloseExecute()
        {
            base.CloseDialog(true);
        }
    }
}
