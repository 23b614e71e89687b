/*
 * Shows the contacts read from a SIM card on the selected Android device and sends the chosen ones
 * to the PC export. On a fresh entry it resolves the device from the serial in sIMParameter. It
 * then adds a single contacts category and fills it on a worker thread through ISIMDataService.
 * When IsBack is set, as SIMTransmissionCompleteViewModel does, the existing list is kept instead.
 * While the page is shown, a disconnect of that device sends the user back to the data selection
 * page. The To PC command writes the selection into sIMParameter.TransferData, which
 * SIMTransmissionViewModel then exports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Project.AndroidData.Connect;
using Service.Android.Connection;
using Utilities;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.ViewModel.CommonControl.DataDisplayed;
using Module.Extract.Model;
using Module.Extract.Service;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Project.Enums.Data;
using Service.Android.Device;
using System.Diagnostics;
using Module.Base.Enums;
using Utilities.AppTool;
using Utilities.ThreadInvoke;
using Core.Tracing.Enum;
using AppTool = Utilities.AppTool;

namespace Module.Extract.ViewModel.SIMCard
{
    /// <summary>
    /// Data displayed ViewModel of SIM card extraction
    /// </summary>
    /// 
    public class SIMDataDisplayedViewModel : DataDisplayedViewModel
    {
        #region Fields
        private ExtractModuleParameter _extractParameter;
        private readonly ISIMDataService _simDataService;
        #endregion


        /// <summary>
        /// Creates the view model with the service that reads the SIM card.
        /// </summary>
        /// <param name="simDataService"></param>
        public SIMDataDisplayedViewModel(ISIMDataService simDataService)
        {
            _simDataService = simDataService;
            DataDisplayedRegionName = "Extract_DataDisplayed_Sim";
            // Only export to PC is offered on this page; the device and trash commands are empty
            // overrides.
            IsShowToPC = true;
            IsShowToDevice = false;
        }

        public override void OnCommandToDevice()
        {
        }

        /// <summary>
        /// Stops unless the registration check for ExtractSIMContact passes. Otherwise it clears
        /// earlier result records and replaces TransferData with the first category's selection
        /// under the SIM_卡_PC key. It then records a click and moves to the copy progress page.
        /// </summary>
        public override void OnCommandToPC()
        {
            if (!CheckIsRegisted(PageType.ExtractSIMContact, ""))
            {
                return;
            }

            //清空模块传递数据
            AppTool.ResultDataManager.ClearRecord();

            #region 设置恢复到电脑的数据
            _extractParameter.sIMParameter.TransferData.Clear();
            var category = CategoryItems.FirstOrDefault(p => p.CategoryType == DataCategory.SIM_卡_联系人);
            // Uses the first entry in CategoryItems, which LoadData fills with the contacts
            // category; First throws if CategoryItems is empty.
            _extractParameter.sIMParameter.TransferData.Add(DataCategory.SIM_卡_PC, CategoryItems.First().GetSelectedItem(false));
            #endregion

            #region 统计
            ModuleParameter.SubmitAction(EventAction.Click, default(TrackingLableType), "Click");
            #endregion


            RequestNavigate("Extract_SwitchFunction", NavigationName.SwitchFunctionSIMCopyProgress);
        }

        public override void OnCommandToTrash()
        {
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            // The handler is detached here because OnNavigatedToNew attaches it on every entry;
            // without this, each past visit would add another navigation on disconnect.
            AndroidConnect.Instance.DeviceDisconnectedEvent -= Instance_DeviceConnectedEvent;
        }

        public override void OnNavigatedToNew(NavigationContext navigationContext)
        {

            #region 统计
            //开始统计
            ModuleParameter.SubmitAction(EventAction.EnterPage);
            #endregion

            _extractParameter = (ExtractModuleParameter)ModuleParameter;

            // Looked up from the serial on every entry; CategoryName becomes null when no matching
            // device is found.
            _extractParameter._currentDevice =
              AndroidDeviceTool.Instance.GetDeviceFromSerialNumber(_extractParameter.sIMParameter.DeviceNumber);
            //窗体显示手机名称
            CategoryRoot.CategoryName = _extractParameter._currentDevice?.DeviceInfo.deviceName;

            // The SIM result page's right button sets IsBack. In that case the previous list and
            // checks are kept instead of being reset and queried again.
            if (!_extractParameter.sIMParameter.IsBack)
            {
                ResetProperty();
                LoadData();
            }

            AndroidConnect.Instance.DeviceDisconnectedEvent += Instance_DeviceConnectedEvent;
        }

        /// <summary>
        /// Compares the disconnected device's serial with sIMParameter.DeviceNumber, ignoring case.
        /// Only this page's device triggers the return to data selection; other devices are
        /// ignored.
        /// </summary>
        private void Instance_DeviceConnectedEvent(AdbDevice obj)
        {
            if (obj.SerialNumber.Equals(((ExtractModuleParameter)ModuleParameter).sIMParameter.DeviceNumber,
                StringComparison.CurrentCultureIgnoreCase))
            {
                RequestNavigate("Extract_SwitchFunction", NavigationName.SwitchFunctionDataSelection);
            }
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();

            RequestNavigate("Extract_SwitchFunction", NavigationName.SwitchFunctionDataSelection);
        }

        /// <summary>
        /// The category is added to CategoryRoot and CategoryItems before the query, so it appears
        /// while still loading. The worker then parents each contact, sets the count and enables
        /// checking. Errors are only traced. The completion callback marshals LoadDataFinished onto
        /// the main thread.
        /// </summary>
        private void LoadData()
        {
            DataCategoryBase category = new DataCategoryBase(DataCategory.SIM_卡_联系人) { Parent = CategoryRoot };
            DataCategoryBase buff = category;
            this.CategoryRoot.Child.Add(buff);
            this.CategoryItems.Add(buff);

            // Captured before the worker starts, so the query uses the device named on this page.
            string deviceNumber = _extractParameter.sIMParameter.DeviceNumber;
            FunctionInvoke.InvokeByThread(() =>
            {
                List<DataContact> buffs = _simDataService.QueryContact(deviceNumber);
                buffs.ForEach(p => p.Parent = buff);
                buff.Child.AddRange(buffs);
                buff.ItemCount = buffs.Count;
                buff.IsLoadingData = false;
                buff.IsCheckEnabled = true;
            }, "QuerySIMData",
            (string error) => Trace.TraceError("Load contact from sim card error:" + error),
            (bool result) => FunctionInvoke.InvokeByMainThread(() => LoadDataFinished()));
        }
    }
}
