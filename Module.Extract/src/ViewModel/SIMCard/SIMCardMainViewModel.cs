/*
 * Serves as the start page of the SIM card feature. Each visit hides the back button, switches
 * tracking to the ExtractCard category and replaces the shared SIM parameter with a new one. Next
 * then opens the connected or the not-connected view, depending on whether AndroidConnect
 * currently reports a device.
 */
#region using

using Core.AndroidSupport.AdbTool;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.CommonControl.Guide;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.Enums.Control;
using Project.Events.FunctionButton;
using Service.Android.Connection;
using System.Reflection;
using System.Runtime.CompilerServices;
using Utilities;
using Core.Tracing.Enum;
using Module.Extract.Model;
using Module.Extract.Model.SIM;

#endregion

namespace Module.Extract.ViewModel.SIMCard
{
    public class SIMCardMainViewModel : GuideViewModelBase
    {
        #region Method
        public SIMCardMainViewModel() : base()
        {
            CommandNext = new DelegateCommand(OnNext);

        }

        public DelegateCommand CommandNext { get; set; }

        private void OnNext()
        {
            ModuleParameter.SubmitAction(EventAction.SelectedDataType);
            // The device state is read at click time, not when the page was shown.
            if(AndroidConnect.Instance.IsHasDevice)
            {
                RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_SIM_Connect_Android);
            }
            else
            {
                RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_SIM_Not_Connect_Android);
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;// 初始界面不能点击返回按钮
            // The category is switched before this page submits its own action. Afterwards the SIM
            // parameter is replaced with a new SIMParameter, discarding the DeviceNumber and
            // IsBack values left from any earlier pass.
            ModuleParameter.TrackingEventCategory = EventCategory.ExtractCard;
            ModuleParameter.SubmitAction(EventAction.RepairSIMCard);

            (ModuleParameter as ExtractModuleParameter).sIMParameter = new SIMParameter();
        }

        #endregion
    }
}
