// Stand-in for Prism's Unity application base (Prism.Unity.PrismApplication), written from the callers in
// this repository: it builds the Unity container, points CommonServiceLocator at it, registers the program's
// and the modules' types, creates the shell and shows it.
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        public IContainerProvider Container { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ConfigureViewModelLocator();
            var extension = new UnityContainerExtension();
            Container = extension;
            var locator = new UnityServiceLocator(extension.Instance);
            ServiceLocator.SetLocatorProvider(() => locator);
            extension.RegisterInstance(typeof(IEventAggregator), new EventAggregator());
            extension.RegisterInstance(typeof(IRegionManager), new RegionManager());
            extension.RegisterSingleton(typeof(IDialogService), typeof(DialogService));
            RegisterTypes(extension);

            var catalog = CreateModuleCatalog();
            catalog.Initialize();
            extension.RegisterInstance(typeof(IModuleCatalog), catalog);
            var modules = catalog.Modules.Select(t => (IModule)extension.Resolve(t)).ToList();
            foreach (var module in modules) module.RegisterTypes(extension);

            var shell = CreateShell();
            if (shell != null) MainWindow = shell;
            foreach (var module in modules) module.OnInitialized(extension);
            shell?.Show();
        }

        protected virtual void ConfigureViewModelLocator()
        {
            ViewModelLocationProvider.SetDefaultViewModelFactory(type => Container.Resolve(type));
        }

        protected virtual IModuleCatalog CreateModuleCatalog() => new ModuleCatalog();

        protected abstract Window CreateShell();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);
    }
}
