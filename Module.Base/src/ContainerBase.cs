/*
 * Lets a Prism module register its types through helper methods, which forward to the container
 * registry it stores when Prism calls RegisterTypes. RegisterTypes saves the registry first and
 * then calls the abstract OnRegisterTypes, where subclasses make their registrations. The dialog
 * and navigation helpers use the enum member's ToString() as the registration name, so code that
 * later opens or navigates by that name must use the same member name. Every helper reads
 * _containerRegistry, so calling one before RegisterTypes has run throws a NullReferenceException.
 */
using System;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Services.Dialogs;
using Prism.Mvvm;
using Project.Enums.Control;

namespace Module.Base
{
    public abstract class ContainerBase:IModule
    {
        /// <summary>
        /// Null until RegisterTypes runs; every helper below depends on it.
        /// </summary>
        private IContainerRegistry _containerRegistry;

        /// <summary>
        /// Subclasses implement this for work after all modules are registered, using the resolved
        /// container.
        /// </summary>
        public abstract void OnInitialized(IContainerProvider containerProvider);

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            _containerRegistry = containerRegistry;
            // Runs after the registry is stored so subclass registrations inside OnRegisterTypes
            // can use the helpers.
            OnRegisterTypes();
        }

        public abstract void OnRegisterTypes();

        public void RegisterDialogWindow<TWindow>() where TWindow : IDialogWindow
        {
            _containerRegistry.RegisterDialogWindow<TWindow>();
        }

        public void RegisterDialog<TView>(DialogWindowName dialogWindowName)
        {
            _containerRegistry.RegisterDialog<TView>(dialogWindowName.ToString());
        }

        public void RegisterDialog<TView, TViewModel>(DialogWindowName dialogWindowName) where TViewModel : IDialogAware
        {
            // Maps the view type to its view model in the locator, so auto-wiring picks this view
            // model for this view, then registers the dialog under the enum name.
            ViewModelLocationProvider.Register<TView, TViewModel>();
            _containerRegistry.RegisterDialog<TView, TViewModel>(dialogWindowName.ToString());
        }

        public void RegisterForNavigation(Type view, NavigationName navigativeName)
        {
            _containerRegistry.RegisterForNavigation(view, navigativeName.ToString());
        }

        public void RegisterForNavigation<TView>(NavigationName navigativeName)
        {
            _containerRegistry.RegisterForNavigation<TView>(navigativeName.ToString());
        }

        public void RegisterForNavigation<TView, TViewModel>(NavigationName navigativeName)
        {
            // Same pairing as for dialogs: the locator mapping first, then the navigation
            // registration under the enum name.
            ViewModelLocationProvider.Register<TView, TViewModel>();
            _containerRegistry.RegisterForNavigation<TView, TViewModel>(navigativeName.ToString());
        }


        /// <summary>
        /// Registers the type as a singleton of itself, so every resolve returns one shared
        /// instance.
        /// </summary>
        public void RegisterSingleton(Type from)
        {
            _containerRegistry.RegisterSingleton(from);
        }

        public void RegisterInstance(Type type, object instance)
        {
            _containerRegistry.RegisterInstance(type, instance);
        }
        public void RegisterInstance<TInterface>(TInterface from)
        {
            _containerRegistry.RegisterInstance(from);
        }
        public bool IsRegistered(Type from)
        {
            return _containerRegistry.IsRegistered(from);
        }

        public bool IsRegistered(Type from, string name)
        {
            return _containerRegistry.IsRegistered(from, name);
        }

        public bool IsRegistered<T>()
        {
            return _containerRegistry.IsRegistered<T>();
        }
        public bool IsRegistered<T>(string name)
        {
            return _containerRegistry.IsRegistered<T>(name);
        }
    }
}
