/*
 * Lets the user type a Samsung system version by hand and checks it before the repair continues.
 * The text is upper-cased as it is set, rejected if empty, trimmed, and then passed as the PDA of
 * a RomInfo to ISamsungService.CheckVersionAvailable on a worker thread. A valid version fills a
 * new SamRomModel in RepairModuleParameter from the returned RomInfo and navigates to
 * Repair_BlankPage on the main thread. An invalid one shows the input error, and IsLoading spans
 * the whole check.
 */
using Core.Samsung.Interface;
using Core.Tracing.Enum;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Module;
using Module.Repair.Model;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Project.Events;
using Service.Android.Connection;
using Service.Android.Rom;
using Service.Android.Rom.Model;
using System;
using Utilities;
using Utilities.ThreadInvoke;

namespace Module.Repair.ViewModel
{
    public class RepairSystemBrandViewModel : ModuleBase
    {
        private ISamsungService _samsungService;
        public RepairSystemBrandViewModel(ISamsungService samsungService)
        {
            _samsungService = samsungService;
            CommandNext = new DelegateCommand(OnCommandNext);
        }

        private string _androidSystemVersion;
        public string AndroidSystemVersion
        {
            get
            {
                return _androidSystemVersion;
            }
            set
            {
                // Every assignment is upper-cased, including the empty string set in
                // OnNavigatedTo; for example, "abc1" is stored as "ABC1".
                value = value.ToUpper();
                SetProperty(ref _androidSystemVersion, value);
            }
        }

        private bool textInputEnabled = true;
        public bool TextInputEnabled
        {
            get
            {
                return textInputEnabled;
            }
            set
            {
                SetProperty(ref this.textInputEnabled, value);
            }
        }

        private bool _isLoading = false;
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

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            base.ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            base.ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            base.ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            base.ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            // Each visit starts with an empty field and input enabled.
            AndroidSystemVersion = "";
            TextInputEnabled = true;
        }

        public override void OnGoBackEvent()
        {
            base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_Welcome_View);
        }

        private bool CheckCondition()
        {
            if (string.IsNullOrEmpty(_androidSystemVersion))
            {
                base.OpenConfirmationWindow(GetResourceValue("Repair_Device_Code_To_PC_Error_Input"));
                return false;
            }
            // Trimming writes the field directly instead of going through the setter, so no change
            // notification is raised for the trimmed text. OnCheckRom later reads the trimmed
            // value through the getter.
            _androidSystemVersion = _androidSystemVersion.Trim();
            return true;
        }

        public DelegateCommand CommandNext { get; }

        private void OnCommandNext()
        {
            base.ModuleParameter.SubmitAction(EventAction.Repair_Complete_Version_Button, TrackingLableType.Event, "Click");
            if (!CheckCondition())
            {
                return;
            }
            IsLoading = true;
            FunctionInvoke.InvokeByThread(OnCheckRom,"Check_Version_Vailable_Thread", (string error) => { }, OnCheckComplete);
        }

        private void OnCheckRom()
        {
            // CheckVersionAvailable takes romInfo by ref, and on success the PDA, CSC, ModemCP,
            // Region and Model are read back from it into the new SamRomModel.
            Core.Samsung.Model.RomInfo romInfo = new Core.Samsung.Model.RomInfo();
            romInfo.PDA = AndroidSystemVersion;
            if (!_samsungService.CheckVersionAvailable(ref romInfo))
            {
                // This failure path runs on the worker thread, and IsLoading is cleared again by
                // OnCheckComplete.
                IsLoading = false;
                base.OpenConfirmationWindow(GetResourceValue("Repair_Device_Code_To_PC_Error_Input"));
            }
            else
            {
                ((RepairModuleParameter)base.ModuleParameter).SamRomModel = new SamRomModel();
                ((RepairModuleParameter)base.ModuleParameter).SamRomModel.PDAVersion = romInfo.PDA;
                ((RepairModuleParameter)base.ModuleParameter).SamRomModel.CSCVersion = romInfo.CSC;
                ((RepairModuleParameter)base.ModuleParameter).SamRomModel.MODEMVersion = romInfo.ModemCP;
                ((RepairModuleParameter)base.ModuleParameter).SamRomModel.Region = romInfo.Region;
                ((RepairModuleParameter)base.ModuleParameter).SamRomModel.Model = romInfo.Model;
                // The model is written on the worker thread, but navigation is passed to the main
                // thread.
                FunctionInvoke.InvokeByMainThread(OnRequestNavigated);
            }
        }

        private void OnRequestNavigated()
        {
            base.RequestNavigate(Region_Repair.Repair_MainView_Name, NavigationName.Repair_BlankPage);
        }

        private void OnCheckComplete(bool result)
        {
            // Completion callback of the worker, which clears the loading state set in
            // OnCommandNext.
            IsLoading = false;
        }
    }
}
