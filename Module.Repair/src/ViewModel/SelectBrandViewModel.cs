using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;

namespace Module.Repair.ViewModel
{
    /// <summary>
    /// The brand dialog the repair home page opens when no phone is connected; the repair runs for Samsung
    /// phones, so choosing Samsung closes it with OK.
    /// </summary>
    public class SelectBrandViewModel : DialogWindowBase
    {
        public DelegateCommand SamsungCommand { get; }

        public SelectBrandViewModel()
        {
            SamsungCommand = new DelegateCommand(() => CloseDialog(true));
        }
    }
}
