// Stand-in for Prism's dialog service (Prism.Services.Dialogs), written from the callers in this repository:
// a dialog is the view registered under its name, shown inside the registered IDialogWindow.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;

namespace Prism.Services.Dialogs
{
    public enum ButtonResult
    {
        None,
        OK
    }

    public interface IDialogParameters
    {
        void Add(string key, object value);

        bool ContainsKey(string key);

        T GetValue<T>(string key);
    }

    // Derives from NavigationParameters: callers read dialog parameters as navigation parameters.
    public class DialogParameters : NavigationParameters, IDialogParameters
    {
    }

    public interface IDialogResult
    {
        ButtonResult Result { get; }

        IDialogParameters Parameters { get; }
    }

    // Without arguments, the result a dialog closed without one gives: no button, no parameters.
    public class DialogResult : IDialogResult
    {
        public DialogResult()
        {
        }

        public DialogResult(ButtonResult result, IDialogParameters parameters)
        {
            Result = result;
            Parameters = parameters;
        }

        public ButtonResult Result { get; } = ButtonResult.None;

        public IDialogParameters Parameters { get; } = new DialogParameters();
    }

    public interface IDialogAware
    {
        string Title { get; }

        event Action<IDialogResult> RequestClose;

        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);
    }

    public interface IDialogWindow
    {
        object Content { get; set; }

        object DataContext { get; set; }

        Window Owner { get; set; }

        IDialogResult Result { get; set; }

        event CancelEventHandler Closing;

        event EventHandler Closed;

        void Close();

        void Show();

        bool? ShowDialog();
    }

    // Host used when the program registers no dialog window of its own.
    public class DialogWindow : Window, IDialogWindow
    {
        public IDialogResult Result { get; set; }
    }

    public interface IDialogService
    {
        void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback);

        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    public class DialogService : IDialogService
    {
        private readonly IContainerExtension container;

        public DialogService(IContainerExtension container)
        {
            this.container = container;
        }

        public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => Open(name, parameters, callback, false);

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback) => Open(name, parameters, callback, true);

        private void Open(string name, IDialogParameters parameters, Action<IDialogResult> callback, bool modal)
        {
            var content = (FrameworkElement)container.Resolve(typeof(object), name);
            if (content.DataContext == null)
                ViewModelLocationProvider.AutoWireViewModelChanged(content, (v, vm) => ((FrameworkElement)v).DataContext = vm);
            if (!(content.DataContext is IDialogAware aware))
                throw new InvalidOperationException($"the view model of dialog {name} is not an IDialogAware");

            var window = container.IsRegistered(typeof(IDialogWindow))
                ? (IDialogWindow)container.Resolve(typeof(IDialogWindow))
                : new DialogWindow();
            Action<IDialogResult> requestClose = result =>
            {
                window.Result = result;
                window.Close();
            };
            CancelEventHandler closing = (s, e) => e.Cancel = !aware.CanCloseDialog();
            EventHandler closed = null;
            closed = (s, e) =>
            {
                aware.RequestClose -= requestClose;
                window.Closing -= closing;
                window.Closed -= closed;
                aware.OnDialogClosed();
                callback?.Invoke(window.Result ?? new DialogResult());
                window.Content = null;
                window.DataContext = null;
            };
            aware.RequestClose += requestClose;
            window.Closing += closing;
            window.Closed += closed;
            window.Content = content;
            window.DataContext = aware;
            if (window is Window w) w.Title = aware.Title;
            var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive) ?? Application.Current?.MainWindow;
            if (!ReferenceEquals(owner, window)) window.Owner = owner;
            aware.OnDialogOpened(parameters ?? new DialogParameters());
            if (modal) window.ShowDialog();
            else window.Show();
        }
    }
}
