// Stand-in for Prism's container abstraction (Prism.Ioc), written from the callers in this repository;
// the work is handed on to the Unity container (Prism.Unity.UnityContainerExtension).
using System;
using System.Collections.Generic;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, string name);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);

        IContainerRegistry RegisterSingleton(Type from, Type to);

        IContainerRegistry Register(Type from, Type to);

        IContainerRegistry Register(Type from, Type to, string name);

        bool IsRegistered(Type type);

        bool IsRegistered(Type type, string name);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }

    public static class ContainerExtensions
    {
        // Names given to RegisterForNavigation, with the view type each one builds.
        internal static readonly Dictionary<string, Type> NavigationViews = new Dictionary<string, Type>();

        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));

        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry registry, TInterface instance)
            => registry.RegisterInstance(typeof(TInterface), instance);

        public static IContainerRegistry RegisterSingleton(this IContainerRegistry registry, Type type)
            => registry.RegisterSingleton(type, type);

        public static bool IsRegistered<T>(this IContainerRegistry registry) => registry.IsRegistered(typeof(T));

        public static bool IsRegistered<T>(this IContainerRegistry registry, string name) => registry.IsRegistered(typeof(T), name);

        public static void RegisterForNavigation(this IContainerRegistry registry, Type view, string name)
        {
            lock (NavigationViews) NavigationViews[name] = view;
            registry.Register(typeof(object), view, name);
        }

        public static void RegisterForNavigation<TView>(this IContainerRegistry registry, string name)
            => registry.RegisterForNavigation(typeof(TView), name);

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name)
        {
            ViewModelLocationProvider.Register<TView, TViewModel>();
            registry.RegisterForNavigation(typeof(TView), name);
        }

        public static void RegisterDialog<TView>(this IContainerRegistry registry, string name)
            => registry.Register(typeof(object), typeof(TView), name);

        public static void RegisterDialog<TView, TViewModel>(this IContainerRegistry registry, string name) where TViewModel : IDialogAware
        {
            ViewModelLocationProvider.Register<TView, TViewModel>();
            registry.Register(typeof(object), typeof(TView), name);
        }

        public static void RegisterDialogWindow<TWindow>(this IContainerRegistry registry) where TWindow : IDialogWindow
            => registry.Register(typeof(IDialogWindow), typeof(TWindow));
    }
}
