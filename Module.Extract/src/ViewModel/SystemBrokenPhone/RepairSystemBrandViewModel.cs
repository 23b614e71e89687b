/*
 * Collects the device code entered for a broken Samsung phone and checks it with the Samsung
 * service before the flow moves on to ROM version selection. Next tracks the click, rejects an
 * empty entry and stops unless CheckIsRegisted passes. It then shows loading and runs
 * CheckDeviceCode on a named background thread, whose completion callback clears the loading flag.
 * A valid code fills a new SamRomModel on the shared phone parameter and navigates on the main
 * thread; an invalid one shows the input error. Going back reopens the recovery guide with Samsung
 * as the brand.
 */
#region using

using Core.AndroidSupport.AdbTool;
using Core.Tracing.Enum;
using Module.Base.Enums;
using Module.Base.Model;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.ViewModel.Module;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Project.Events.FunctionButton;
using Service.Android.Connection;
using System;
using System.Reflection;
using Utilities;
using Utilities.ThreadInvoke;
using Utilities.Extensions;

#endregion

namespace Module.Extract.ViewModel.SystemBrokenPhone
{
    using Core.Samsung.Interface;
    using Core.Samsung.Model;
    using Module.Extract.Model;

    public class RepairSystemBrandViewModel : ModuleBase
    {
        #region property
        /// <summary>
        /// Injected service that validates the entered code and reports ROM details back through a
        /// RomInfo.
        /// </summary>
        private ISamsungService _samsungService;

        /// <summary>
        /// Bound to the code input; each visit clears it.
        /// </summary>
        private string _androidSystemVersion;
        public string AndroidSystemVersion
        {
            get
            {
                return _androidSystemVersion;
            }
            set
            {
                SetProperty(ref _androidSystemVersion, value);
            }
        }

        private bool textInputEnabled = true;// 加这个字段，为了文本后面取消框框，看起来不像输入框，用户体验友好
        public bool TextInputEnabled
        {
            get { return textInputEnabled; }
            set
            {
                SetProperty(ref textInputEnabled, value);
            }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                SetProperty(ref _isLoading, value);
            }
        }

        #endregion
        #region Method

        public RepairSystemBrandViewModel(ISamsungService samsungService) : base()
        {
            _samsungService = samsungService;
            CommandNext = new DelegateCommand(OnCommandNext);
        }

        public DelegateCommand CommandNext { get; }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Publishes false on this event, whereas the home page publishes true when it opens.
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(false);
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            AndroidSystemVersion = "";
            TextInputEnabled = true;
        }

        public override void OnGoBackEvent()
        {
            // Builds the same GuideParameter as the home page's Next, so returning reopens the
            // guide in the same configuration.
            GuideParameter guideParameter = new GuideParameter();
            guideParameter.PreRegionName = NavigationConstant.ExtractSwitchFunctionRegion;
            guideParameter.PreViewName = NavigationName.Extract_Connect_Android;
            guideParameter.BrandEnum = BrandEnum.Samsung;

            AddNavigateParameter(NavigationParameter.MyParameter, guideParameter);

            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Enter_System_Recover);
        }

        // 检查条件
        private bool CheckCondition()
        {
            // Only null or empty text fails here; whitespace around a code is handled by the trim
            // below.
            if (string.IsNullOrEmpty(_androidSystemVersion))
            {
                OpenConfirmationWindow(GetResourceValue("Repair_Device_Code_To_PC_Error_Input"), ConfirmWindowButtonType.YesOnly);
                return false;
            }
            // The trimmed text is written to the backing field directly, without SetProperty, and
            // CheckDeviceCode reads it through AndroidSystemVersion.
            _androidSystemVersion = _androidSystemVersion.Trim();
            return true;
        }

        private void OnCommandNext()
        {

            ModuleParameter.SubmitAction(EventAction.RepairSystemContinueClicked, TrackingLableType.SelectedDataType, "Click", ((ExtractModuleParameter)ModuleParameter).SelectedTypeString);

            if (!CheckCondition())
            {
                return;
            }

            // The registration check comes after input validation, so an empty code is reported
            // before any registration prompt.
            if (!CheckIsRegisted(PageType.IsCheckModuleSelectPage, "", true))
            {
                return;
            }
            IsLoading = true;
            // CheckDeviceCode runs off the UI thread. CheckResult is the completion callback that
            // clears IsLoading, and the error callback does nothing.
            FunctionInvoke.InvokeByThread(CheckDeviceCode, "Check_Version_Vailable_Thread", (error) =>
             {

             }, CheckResult);
        }

        private void CheckDeviceCode()
        {
            RomInfo romInfo = new RomInfo();
            // The entered text is sent as the PDA value. romInfo is passed by ref, and its PDA,
            // CSC, ModemCP, Region and Model are read back after a successful check.
            romInfo.PDA = AndroidSystemVersion;
            if (!_samsungService.CheckVersionAvailable(ref romInfo))
            {
                IsLoading = false;
                OpenConfirmationWindow(GetResourceValue("Repair_Device_Code_To_PC_Error_Input"), ConfirmWindowButtonType.YesOnly);
            }
            else
            {
                var extractModuleParameter = (ModuleParameter as ExtractModuleParameter).phoneParameter;
                // A new SamRomModel replaces any earlier one, so checking a second code overwrites
                // the previous version data.
                extractModuleParameter.SamRomModel = new global::Service.Android.Rom.Model.SamRomModel();
                extractModuleParameter.SamRomModel.PDAVersion = romInfo.PDA;
                extractModuleParameter.SamRomModel.CSCVersion = romInfo.CSC;
                extractModuleParameter.SamRomModel.MODEMVersion = romInfo.ModemCP;
                extractModuleParameter.SamRomModel.Region = romInfo.Region;
                extractModuleParameter.SamRomModel.Model = romInfo.Model;

                // Navigation is moved to the main thread; the loading flag is cleared separately
                // by CheckResult.
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_Flash_Rom_Select_Version);
                });
            }
        }

        private void CallBack()
        {
            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_Flash_Rom_Select_Version);
        }

        /// <summary>
        /// Receives the thread's completion result, ignores its value and ends the loading state.
        /// </summary>
        private void CheckResult(bool r)
        {
            IsLoading = false;
        }
        #endregion

    }
}
