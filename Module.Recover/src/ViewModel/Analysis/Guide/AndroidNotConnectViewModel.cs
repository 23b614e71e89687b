/*
 * Backs the page asking the user to connect an Android device, for both the recovery flow and
 * entries from the extract module. OnNavigatedTo builds the recovery parameter and publishes it
 * for the next page. A connect event moves to the connected-device guide in the region that
 * matches the origin. Going back returns to the extract module, or to the chooser for the current
 * function type.
 */
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.CommonControl.Guide;
using Module.Recover.Enums;
using Module.Recover.Model;
using Project.AndroidData.Connect;
using Prism.Regions;
using Service.Android.Connection;

namespace Module.Recover.ViewModel.Analysis.Guide
{
    public class AndroidNotConnectViewModel : DeviceNotConnectedViewModel
    {
        private RecoverModuleParameter recoverModuleParameter { get; set; }

        private RecoverParameterBuilder _recoverParameterBuilder;
        public AndroidNotConnectViewModel()
        {
            _recoverParameterBuilder = new RecoverParameterBuilder();
        }
        public override void OnDeviceConnected(AdbDevice device)
        {
            // recoverModuleParameter is assigned in OnNavigatedTo, so this handler relies on
            // navigation having happened first.
            if (recoverModuleParameter.IsFromExtractModule)
            {
                RequestNavigate("Extract_SwitchFunction", Project.Enums.Control.NavigationName.Recover_AndroidConnectedGuide);
                return;
            }
            RequestNavigate("Recover_SwitchFunction", Project.Enums.Control.NavigationName.Recover_AndroidConnectedGuide);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            recoverModuleParameter = _recoverParameterBuilder.Get(base.ModuleParameter);
            // Unlike the connected-device page, this page stores the original parameter even when
            // the builder returned that same object.
            recoverModuleParameter.ExtractModuleParamwter = base.ModuleParameter;
            AddNavigateParameter(Project.Enums.Control.NavigationParameter.Recover, recoverModuleParameter);

        }
        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            if (recoverModuleParameter.IsFromExtractModule)
            {
                // Restores the extract module's own parameter before handing control back to it.
                AddNavigateParameter(Project.Enums.Control.NavigationParameter.Recover, recoverModuleParameter.ExtractModuleParamwter);
                RequestNavigate("Extract_SwitchFunction", Project.Enums.Control.NavigationName.Extract_AndroidConnectTip);
                return ;
            }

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
