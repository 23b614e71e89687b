/*
 * A page view model that starts a Google account login and, on success, stores the returned login
 * info in the shared extract parameter and moves to the function-switch view. Entering the page
 * caches the module parameter, shows and enables the back button, turns function buttons on and
 * clears the Google back flag. The login result arrives through an event on the injected Google
 * service, which is subscribed only while a login is pending.
 */
using System;
using Core.Google.Data.Model.user;
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Module;
using Module.Extract.Model;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.Enums.Control;
using Project.Events.FunctionButton;
using Utilities;

namespace Module.Extract.ViewModel.GoogleBackup.GoogleCloud
{
    public class GoogleCloudViewModel : ModuleBase
    {
        /// <summary>
        /// Set from ModuleParameter in OnNavigatedTo; OnLoginCloud reads its SelectedTypeString for
        /// tracking.
        /// </summary>
        private ExtractModuleParameter extract;
        private readonly global::Service.Google.IGoogle _goolgeRetore;
        /// <summary>
        /// 连接Google帐号
        /// </summary>
        public DelegateCommand LoginGoogleCloudCommand { get; set; }

        public GoogleCloudViewModel()
        {
            _goolgeRetore = CommonServiceLocator.ServiceLocator.Current.GetInstance<global::Service.Google.IGoogle>();
            //连接Google帐号命令
            LoginGoogleCloudCommand = new DelegateCommand(OnLoginCloud);
        }

        private void OnLoginCloud()
        {
            ModuleParameter.SubmitAction(EventAction.Click, TrackingLableType.Log_Button_Event,
                                         new object[] { "Click", extract.SelectedTypeString });
            // Removing before adding keeps a single subscription however often the button is
            // clicked, so one login result runs the handler once.
            _goolgeRetore.LoginGoogleEvent -= GoolgeRetore_LoginGoogleEvent;
            _goolgeRetore.LoginGoogleEvent += GoolgeRetore_LoginGoogleEvent;
            _goolgeRetore.LoginGoogle();
        }

        private void GoolgeRetore_LoginGoogleEvent(bool msg, CloudLoginInfoModel cloudLoginInfoModel)
        {
            // Detaching first means later events from the shared service are ignored until a new
            // login starts.
            _goolgeRetore.LoginGoogleEvent -= GoolgeRetore_LoginGoogleEvent;
            ModuleParameter.SubmitAction(EventAction.Login, TrackingLableType.Facebook_GoogleSetup_Login,
                new object[] { msg ? "Successfully" : "Failure", extract.SelectedTypeString });
            // msg is the success flag: both outcomes are tracked, but only success stores the
            // login info and navigates.
            if (msg)
            {
                this.extract = ((ExtractModuleParameter)this.ModuleParameter);
                extract.googleParameter.CloudInfo = cloudLoginInfoModel;
                RequestNavigate("Extract_SwitchFunction", NavigationName.Extract_SwitchFunction);
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            extract = ((ExtractModuleParameter)this.ModuleParameter);
            extract.NavigationBarVM.IsBackButtonEnabled = true;
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(true);
            extract.NavigationBarVM.IsShowBackButton = true;
            extract.googleParameter.isBack = false;
        }

        public override void OnGoBackEvent()
        {
            // Navigation to home runs before the base back handling.
            RequestNavigate("Extract_SwitchFunction", NavigationName.Extract_Home);
            base.OnGoBackEvent();
        }
    }
}
