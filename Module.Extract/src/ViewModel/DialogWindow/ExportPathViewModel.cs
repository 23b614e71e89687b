using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Services.Dialogs;
using System.IO;
using Utilities.Config;

namespace Module.Extract.ViewModel.DialogWindow
{
    /// <summary>
    /// Asks for the folder the export is written to and keeps it as the default export folder.
    /// </summary>
    public class ExportPathViewModel : DialogWindowBase
    {
        private string _path;
        public string Path { get => _path; set => SetProperty(ref _path, value); }

        public DelegateCommand OkCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public ExportPathViewModel()
        {
            OkCommand = new DelegateCommand(() =>
            {
                if (string.IsNullOrWhiteSpace(Path))
                    return;
                Directory.CreateDirectory(Path);
                ConfigTool.Instance.SetValueOfSecondNode(CRootKey.CDataSetKey, CSecondNodeKey.CDefaultExportPath, Path, true);
                CloseDialog(true);
            });
            CancelCommand = new DelegateCommand(() => CloseDialog(false));
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            Path = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.CDataSetKey, CSecondNodeKey.CDefaultExportPath);
        }
    }
}
