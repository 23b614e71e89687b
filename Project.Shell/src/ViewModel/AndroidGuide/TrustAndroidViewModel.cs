/*
 * Dialog view model with two outcomes: ContinueCommand closes it with true and CancelCommand with
 * false, both through CloseDialog inherited from DialogWindowBase.
 */
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using System.Windows;

namespace Project.Shell.ViewModel.AndroidGuide
{
    public class TrustAndroidViewModel : DialogWindowBase
    {
        public DelegateCommand ContinueCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public TrustAndroidViewModel()
        {
            this.ContinueCommand = new DelegateCommand(OnContinue);
            this.CancelCommand = new DelegateCommand(OnCancel);

        }

        private void OnContinue()
        {
            this.CloseDialog(true);
        }
        private void OnCancel()
        {
            this.CloseDialog(false);
        }
    }
}
