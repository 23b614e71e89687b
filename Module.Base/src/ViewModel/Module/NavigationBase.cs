using Module.Base.Model;
using Prism.Regions;
using Project.Enums.Control;
using Service.iOSSupport.Model;
using AnimationType = Project.Structure.SEnum.NavigationAnimationType;
using RegionName = Project.Structure.SEnum.RegionName;

namespace Module.Base.ViewModel.Module
{
    /// <summary>
    /// A page of an iOS module: its typed module parameter (NavigationParameter.ModuleParameter), entering and
    /// leaving the page, going back, and navigating by region name.
    /// </summary>
    public abstract class NavigationBase<T> : ModuleBase where T : ModuleParameter
    {
        protected new T ModuleParameter
        {
            get => base.ModuleParameter as T;
            set => base.ModuleParameter = value;
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            var parameter = GetNavigateParameterValue<T>(NavigationParameter.ModuleParameter);
            if (parameter != null)
            {
                ModuleParameter = parameter;
                parameter.GoBackEvent = OnGoBackEvent;
            }
            OnLoaded();
            OnEnterView(navigationContext);
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            OnQuitView(navigationContext);
        }

        public override void OnGoBackEvent()
        {
            OnGoBack();
        }

        protected virtual void OnLoaded() { }

        protected virtual void OnEnterView(NavigationContext navigationContext) { }

        protected virtual void OnQuitView(NavigationContext navigationContext) { }

        protected virtual void OnGoBack() { }

        /// <summary>Navigates the region to the page; the transition is the view's to show.</summary>
        public void RequestNavigate(RegionName regionName, NavigationName navigationName, AnimationType animation = AnimationType.None)
        {
            RequestNavigate(regionName.ToString(), navigationName);
        }

        /// <summary>Only a device in normal mode is supported; recovery and DFU are not.</summary>
        protected bool CheckDeviceModeIsSupport(DeviceData device, bool showRecoveryTip = true, bool showDFUTip = true)
        {
            return device != null && device.DeviceModel == DeviceModelEnum.Normal;
        }
    }
}
