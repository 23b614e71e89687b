using System;
using Prism.Services.Dialogs;
using Project.Enums.Control;
using Utilities.ThreadInvoke;

namespace Module.Base.ViewModel.DialogWindow
{
    /// <summary>
    /// Base of the dialog view models: the title, the parameters the dialog was opened with, and
    /// closing with a result, also when DialogWindowTool asks the dialog's guid to close.
    /// </summary>
    public abstract partial class DialogWindowBase : ViewModelBase, IDialogAware
    {
        private string title;

        public event Action<IDialogResult> RequestClose;

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        /// <summary>
        /// The id the dialog was opened under (DialogWindowParameter.Guid).
        /// </summary>
        public string Guid { get; private set; }

        protected IDialogParameters Parameters { get; private set; }

        public bool CanCloseDialog() => CanClose();

        public virtual bool CanClose() => true;

        public void OnDialogClosed()
        {
            Utilities.DialogWindowTool.Instance.CloseDialogWindowEvent -= OnCloseDialogWindowEvent;
            DialogClosed();
        }

        public virtual void DialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            Parameters = parameters;
            Guid = GetParameter<string>(DialogWindowParameter.Guid);
            Utilities.DialogWindowTool.Instance.CloseDialogWindowEvent += OnCloseDialogWindowEvent;
            DialogOpened(parameters);
        }

        public virtual void DialogOpened(IDialogParameters parameters)
        {
            DialogOpened();
        }

        protected virtual void DialogOpened()
        {
        }

        public T GetParameter<T>(DialogWindowParameter key)
        {
            return GetDialogParameterValue<T>(Parameters, key);
        }

        /// <summary>
        /// Closes the dialog; true reaches the opener as ButtonResult.OK.
        /// </summary>
        public void CloseDialog(bool result)
        {
            CloseDialog(result, new DialogParameters());
        }

        /// <summary>
        /// Closes the dialog handing back the device it chose, read by the opener under
        /// DialogWindowParameter.CurrentDevice.
        /// </summary>
        public void CloseDialog(bool result, object parameter)
        {
            var parameters = new DialogParameters();
            parameters.Add(DialogWindowParameter.CurrentDevice.ToString(), parameter);
            CloseDialog(result, parameters);
        }

        public void CloseDialog(bool result, IDialogParameters parameters)
        {
            FunctionInvoke.InvokeByMainThread(() =>
                RequestClose?.Invoke(new DialogResult(result ? ButtonResult.OK : ButtonResult.None, parameters)));
        }

        private void OnCloseDialogWindowEvent(string guid)
        {
            if (guid == Guid)
                CloseDialog(false);
        }
    }
}
