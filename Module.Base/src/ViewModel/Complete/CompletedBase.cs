using Module.Base.Model;
using Module.Base.ViewModel.Module;
using Prism.Commands;

namespace Module.Base.ViewModel.Complete
{
    /// <summary>An iOS module's closing page: title, tip with its link command, and a left and a right button.</summary>
    public abstract class CompletedBase<T> : NavigationBase<T> where T : ModuleParameter
    {
        private string _completeTitle, _buttonTextLeft, _buttonTextRight, _tip;
        private bool _isShowButtonLeft, _isShowButtonRight;
        private DelegateCommand _tipCommand;

        protected CompletedBase()
        {
            LeftCommand = new DelegateCommand(OnLeftButtonClick);
            RightCommand = new DelegateCommand(OnRightButtonClick);
        }

        public string CompleteTitle { get => _completeTitle; set => SetProperty(ref _completeTitle, value); }
        public string ButtonTextLeft { get => _buttonTextLeft; set => SetProperty(ref _buttonTextLeft, value); }
        public string ButtonTextRight { get => _buttonTextRight; set => SetProperty(ref _buttonTextRight, value); }
        public bool IsShowButtonLeft { get => _isShowButtonLeft; set => SetProperty(ref _isShowButtonLeft, value); }
        public bool IsShowButtonRight { get => _isShowButtonRight; set => SetProperty(ref _isShowButtonRight, value); }
        public string Tip { get => _tip; set => SetProperty(ref _tip, value); }
        public DelegateCommand TipCommand { get => _tipCommand; set => SetProperty(ref _tipCommand, value); }
        public DelegateCommand LeftCommand { get; }
        public DelegateCommand RightCommand { get; }

        /// <summary>The tip: its text with the link text and address (either may be empty) and what the link does.</summary>
        protected void CreateCompleteSuccessTip(string text, string linkText, string link, DelegateCommand command)
        {
            Tip = string.IsNullOrEmpty(linkText) ? text : text + " " + linkText;
            TipCommand = command;
        }

        protected abstract void OnLeftButtonClick();

        protected abstract void OnRightButtonClick();
    }
}
