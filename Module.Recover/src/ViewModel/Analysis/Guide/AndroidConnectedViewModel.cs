/*
 * Backs the page shown once an Android device is connected. The page is used both inside the
 * recovery flow and when entered from the extract module. On arrival, RecoverParameterBuilder
 * turns the incoming module parameter into a recovery parameter, which is then passed on as the
 * navigation parameter. Next records the connected device's serial number and routes by origin and
 * function type. Going back, or losing the device, routes to the page that leads here for the same
 * origin and function type.
 */
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.CommonControl.Guide;
using Module.Recover.Enums;
using Module.Recover.Model;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Prism.Regions;
using Service.Android.Connection;
using Service.Android.Device;
using Core.Tracing.Enum;

namespace Module.Recover.ViewModel.Analysis.Guide
{
    public class AndroidConnectedViewModel : DeviceConnectedViewModel
    {
        /// <summary>
        /// Either the incoming module parameter itself or a new one built for the extract-module
        /// case. It is set again on every navigation to the page.
        /// </summary>
        private RecoverModuleParameter recoverModuleParameter { get; set; }

        private RecoverParameterBuilder _recoverParameterBuilder;
        public AndroidConnectedViewModel()
        {
            _recoverParameterBuilder = new RecoverParameterBuilder();
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            this.DeviceImg = GetImageSourceValue("IMG_AndroidConnect_Connected_Phone");
            recoverModuleParameter = _recoverParameterBuilder.Get(base.ModuleParameter);
            // A different object means the builder created a new parameter. The original is kept
            // so it can be restored when the user goes back to the extract module.
            if (!ReferenceEquals(recoverModuleParameter, base.ModuleParameter))
                recoverModuleParameter.ExtractModuleParamwter = base.ModuleParameter;
            // Deep, and any value without a case, submits no page-loaded event here.
            switch (recoverModuleParameter.FuntionType)
            {
                case FunctionType.None:
                    ModuleParameter.SubmitAction(EventAction.DeviceConnectedPageLoaded);
                    break;
                case FunctionType.WhatsApp:
                case FunctionType.Quick:
                    ModuleParameter.SubmitAction(EventAction.DeviceConnectedPageLoaded, TrackingLableType.DataCategory, new object[] { recoverModuleParameter.TrackingSelectedCategoryString });
                    break;
            }
            // Hands the recovery parameter to whichever page is navigated to next.
            AddNavigateParameter(Project.Enums.Control.NavigationParameter.Recover, recoverModuleParameter);
        }


        public override void OnCommandNext()
        {
            // _currentDevice comes from the base class. Its serial number becomes the device that
            // later steps address.
            recoverModuleParameter.DeviceRecoverParameter.DeviceNumber = _currentDevice.SerialNumber;
            // Entries from the extract module skip the function switch and navigate in the extract
            // module's region instead.
            if (recoverModuleParameter.IsFromExtractModule)
            {
                RequestNavigate("Extract_SwitchFunction", Project.Enums.Control.NavigationName.Recover_GuideMain);
                return;
            }
            switch (recoverModuleParameter.FuntionType)
            {
                case FunctionType.WhatsApp:
                    ModuleParameter.SubmitAction(EventAction.ConnectedDeviceClick, TrackingLableType.Click, new object[] { "Click"});
                    RequestNavigate("Recover_SwitchFunction", Project.Enums.Control.NavigationName.Recover_WhatsApp);
                    break;
                case FunctionType.Quick:
                    ModuleParameter.SubmitAction(EventAction.ConnectedDeviceClick, TrackingLableType.ClickDataCategory,new object[] {"Click", recoverModuleParameter.TrackingSelectedCategoryString });
                    RequestNavigate("Recover_SwitchFunction", Project.Enums.Control.NavigationName.Recover_GuideMain);
                    break;
                case FunctionType.Deep:
                    ModuleParameter.SubmitAction(EventAction.ConnectedDeviceClick, TrackingLableType.ClickDataCategory, new object[] { "Click", recoverModuleParameter.TrackingSelectedCategoryString });
                    RequestNavigate("Recover_SwitchFunction", Project.Enums.Control.NavigationName.Recover_AnalysisPathCheckin);
                    break;
            }
        }
        /// <summary>
        /// A disconnect is handled exactly like the back button.
        /// </summary>
        public override void OnDeviceDisconnect(AdbDevice device)
        {
            OnGoBackEvent();
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            if (recoverModuleParameter.IsFromExtractModule)
            {
                // The extract module's own parameter, saved in OnNavigatedTo, is restored as the
                // navigation parameter before returning there.
                AddNavigateParameter(Project.Enums.Control.NavigationParameter.Recover, recoverModuleParameter.ExtractModuleParamwter);
                RequestNavigate("Extract_SwitchFunction", Project.Enums.Control.NavigationName.Extract_AndroidConnectTip);
                return;
            }

            // Each function type returns to the chooser page that led here. Values without a case,
            // such as None, get only the base back handling.
            switch (recoverModuleParameter.FuntionType)
            {
                case FunctionType.WhatsApp:
                    RequestNavigate("Recover_SwitchFunction", Project.Enums.Control.NavigationName.Recover_GuideFunctionChooese);
                    break;
                case FunctionType.Quick:
                    RequestNavigate("Recover_SwitchFunction", Project.Enums.Control.NavigationName.Recover_GuideCategoryChooese);
                    break;
                case FunctionType.Deep:
                    RequestNavigate("Recover_SwitchFunction", Project.Enums.Control.NavigationName.Recover_GuidePathChooese);
                    break;
            }
        }
    }
}
