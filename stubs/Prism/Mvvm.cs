// Stand-in for Prism's MVVM base (Prism.Mvvm.BindableBase), written from the callers in this repository.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            onChanged?.Invoke();
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace Prism.Mvvm
{
    public static class ViewModelLocationProvider
    {
        private static readonly Dictionary<Type, Type> viewModels = new Dictionary<Type, Type>();
        private static Func<Type, object> factory = Activator.CreateInstance;

        public static void Register<TView, TViewModel>()
        {
            lock (viewModels) viewModels[typeof(TView)] = typeof(TViewModel);
        }

        public static void SetDefaultViewModelFactory(Func<Type, object> viewModelFactory)
        {
            factory = viewModelFactory;
        }

        // Builds the view model registered for the view's type and hands it to setDataContext; a view
        // with no registration is left alone.
        public static void AutoWireViewModelChanged(object view, Action<object, object> setDataContext)
        {
            Type viewModelType;
            lock (viewModels)
            {
                if (!viewModels.TryGetValue(view.GetType(), out viewModelType)) return;
            }
            setDataContext(view, factory(viewModelType));
        }
    }
}
