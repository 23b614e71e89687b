using Core.Google.AndroidBackup.Models;
using Module.Base.ViewModel.Module;
using Module.Extract.Model;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;
using Service.Google;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Utilities.ThreadInvoke;

namespace Module.Extract.ViewModel.GoogleBackup.AndroidBackup
{
    /// <summary>
    /// Lists the phones whose backups the signed-in account holds; the chosen one is opened in the
    /// backup detail page.
    /// </summary>
    public class DeviceListViewModel : ModuleBase
    {
        private readonly IGoogle _google;
        private ExtractModuleParameter extract;

        public ObservableCollection<DeviceModel> Devices { get; } = new ObservableCollection<DeviceModel>();

        private DeviceModel _selectedDevice;
        public DeviceModel SelectedDevice { get => _selectedDevice; set => SetProperty(ref _selectedDevice, value); }

        public DelegateCommand CommandNext { get; }

        public DeviceListViewModel(IGoogle google)
        {
            _google = google;
            CommandNext = new DelegateCommand(OnNext);
        }

        private void OnNext()
        {
            if (SelectedDevice == null)
                return;
            extract.googleParameter.SelectAndroidDevice = SelectedDevice;
            extract.googleParameter.isBack = false;
            RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.AndroidBackupDeatilView);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            extract = (ExtractModuleParameter)ModuleParameter;
            extract.NavigationBarVM.IsShowBackButton = true;
            extract.NavigationBarVM.IsBackButtonEnabled = true;
            Devices.Clear();
            var service = extract.googleParameter.GoogleBankupUserinfo;
            FunctionInvoke.InvokeByThread(() =>
            {
                List<DeviceModel> devices = _google.GetAndroidDevice(service) ?? new List<DeviceModel>();
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    devices.ForEach(Devices.Add);
                    SelectedDevice = Devices.Count > 0 ? Devices[0] : null;
                });
            }, "Google_Load_Android_Devices", error => Trace.TraceError("Load Google backup devices error:" + error));
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.GoogleAccountLoginView);
        }
    }
}
