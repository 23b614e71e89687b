using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Services.Dialogs;
using Project.Enums.Control;
using Project.Enums.Data;
using System.Collections.Generic;
using System.Linq;

namespace Module.Extract.ViewModel.DialogWindow
{
    /// <summary>
    /// Shows the categories and item counts about to be exported and lets the user go on or stop.
    /// </summary>
    public class SelectedDataConfirmViewModel : DialogWindowBase
    {
        public List<string> Items { get; private set; }

        public DelegateCommand OkCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public SelectedDataConfirmViewModel()
        {
            OkCommand = new DelegateCommand(() => CloseDialog(true));
            CancelCommand = new DelegateCommand(() => CloseDialog(false));
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            var data = GetParameter<Dictionary<DataCategory, List<object>>>(DialogWindowParameter.SelectedTransferData)
                ?? GetParameter<Dictionary<DataCategory, List<object>>>(DialogWindowParameter.Extract)
                ?? new Dictionary<DataCategory, List<object>>();
            Items = data.Where(p => p.Value.Count > 0).Select(p => p.Key + ": " + p.Value.Count).ToList();
            RaisePropertyChanged(nameof(Items));
        }
    }
}
