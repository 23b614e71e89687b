using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Utilities.FileOperation;

namespace Module.PasswordManager.ViewModel.Window
{
    /// <summary>The export dialog: the file the passwords go to; OK closes with true, Cancel with false.</summary>
    public class ExportControlViewModel : DialogWindowBase
    {
        private string _path;

        public string Path { get => _path; set => SetProperty(ref _path, value); }

        public DelegateCommand BrowseCommand { get; }
        public DelegateCommand ExportCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public ExportControlViewModel()
        {
            BrowseCommand = new DelegateCommand(() => Path = DirectoryTool.SaveFileDialog(GetResourceStringValue("PasswordManage_Export_Title"), "*.csv|.csv"));
            ExportCommand = new DelegateCommand(() => CloseDialog(!string.IsNullOrEmpty(Path)));
            CancelCommand = new DelegateCommand(() => CloseDialog(false));
        }
    }
}
