/*
 * Acts as the entry page of a WhatsApp recovery flow. Each arrival resets the shared recovery
 * parameters for WhatsApp, and the start command opens the function-switch view in one of two
 * viewports, chosen by whether an Android device is connected.
 */
namespace Module.Recover.ViewModel.Analysis.WhatsApp
{
    using global::Service.Android.Connection;
    using Module.Base.ViewModel.Module;
    using Module.Recover.Model;
    using Module.Recover.Model.Device;
    using Module.Recover.Model.WhatsApp;
    using Prism.Commands;
    using Prism.Regions;
    using Project.Enums.Control;
    using Project.Events.FunctionButton;
    using System;

    public class WRMainViewModel : ModuleBase
    {
        public DelegateCommand StartCommand { get; set; }

        public WRMainViewModel()
        {
            StartCommand = new DelegateCommand(OnStart);
        }

        private void OnStart()
        {
            // Records the click for tracing before navigating.
            this.ModuleParameter.SubmitAction(Core.Tracing.Enum.EventAction.MouseLeftClick, TrackingLableType.Click, "Click");
            // With a device connected, Viewport4 is used; otherwise Viewport2.
            if (AndroidConnect.Instance.IsHasDevice)
            {
                RequestNavigate("Recover_SwitchFunction", NavigationName.Viewport4);
            }
            else
            {
                RequestNavigate("Recover_SwitchFunction", NavigationName.Viewport2);
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            this.ModuleParameter.SubmitAction(Core.Tracing.Enum.EventAction.ToNewPage);
            base.ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            
            WhatsAppRecoveryParameter waRecoveryParameter = new WhatsAppRecoveryParameter();
            // The cast throws InvalidCastException if the module parameter is not a
            // RecoverModuleParameter. New parameter objects replace any from an earlier visit, so
            // each arrival starts a fresh WhatsApp recovery.
            RecoverModuleParameter para = (RecoverModuleParameter)this.ModuleParameter;
            para.DeviceRecoverParameter = new DeviceRecoverParameter();
            para.FuntionType = Enums.FunctionType.WhatsApp;
            para.whatsAppRecoveryParameter = waRecoveryParameter;

            // Tells subscribers that function buttons may be enabled.
            base.GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(true);
        }
    }

}
