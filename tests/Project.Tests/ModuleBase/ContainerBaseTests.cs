using System;
using Module.Base;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Prism.Unity;
using Project.Enums.Control;
using Xunit;

namespace Project.Tests.ModuleBase
{
    /// <summary>
    /// A module's ContainerBase registrations, handed to the container through the Prism stand-in: a
    /// dialog or page opened under the name its callers use is the one registered under the other name.
    /// </summary>
    public class ContainerBaseTests
    {
        private class PermissionView { }

        private class PageView { }

        private class PermissionViewModel : IDialogAware
        {
            public string Title => "";
            public event Action<IDialogResult> RequestClose;
            public bool CanCloseDialog() => true;
            public void OnDialogClosed() { }
            public void OnDialogOpened(IDialogParameters parameters) { }
        }

        private class PageViewModel { }

        private class Container : ContainerBase
        {
            public override void OnInitialized(IContainerProvider containerProvider) { }

            public override void OnRegisterTypes()
            {
                RegisterDialog<PermissionView, PermissionViewModel>(DialogWindowName.DialogWindow_Android_CheckPermission);
                RegisterForNavigation<PageView, PageViewModel>(NavigationName.GuideStepPage);
                RegisterInstance<IComparable>("registered");
            }
        }

        [Fact]
        public void ViewsOpenUnderTheNamesTheirCallersUse()
        {
            var container = new UnityContainerExtension();
            var module = new Container();
            module.RegisterTypes(container);

            var dialog = container.Resolve(typeof(object), DialogWindowName.AndroidCheckPermissionWindow.ToString());
            Assert.IsType<PermissionView>(dialog);
            object viewModel = null;
            ViewModelLocationProvider.AutoWireViewModelChanged(dialog, (v, vm) => viewModel = vm);
            Assert.IsType<PermissionViewModel>(viewModel);

            Assert.IsType<PageView>(container.Resolve(typeof(object), NavigationName.ContentUrl.ToString()));
            Assert.True(module.IsRegistered(typeof(object), NavigationName.GuideStepPage.ToString()));
            Assert.False(module.IsRegistered(typeof(object), NavigationName.FlashFirmwareGuidePage.ToString()));
            Assert.Equal("registered", container.Resolve(typeof(IComparable)));
        }
    }
}
