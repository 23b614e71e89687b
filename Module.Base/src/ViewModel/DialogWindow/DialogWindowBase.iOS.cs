namespace Module.Base.ViewModel.DialogWindow
{
    public abstract partial class DialogWindowBase
    {
        private bool _isVisibilityIcon = true;

        /// <summary>Whether the dialog's window shows its icon.</summary>
        public bool IsVisibilityIcon
        {
            get => _isVisibilityIcon;
            set => SetProperty(ref _isVisibilityIcon, value);
        }
    }
}
