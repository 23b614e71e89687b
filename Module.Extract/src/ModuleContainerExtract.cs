/*
 * Registers the extract module's dialogs, services and navigable views with the container, grouped
 * by feature: dialogs, Google backup restore, SIM card extraction and Android system repair. Each
 * view is paired with its view model under a member of the shared DialogWindowName or
 * NavigationName enums, and other code must use that member to open it. Three service objects are
 * constructed here, during registration, and registered by interface. All work is in
 * OnRegisterTypes.
 */
using Module.Base;
using Module.Base.View.DialogWindow;
using Module.Base.ViewModel.DialogWindow;
using Module.Extract.Service;
using Module.Extract.View;
using Module.Extract.View.DialogWindow;
using Module.Extract.View.GoogleBackup;
using Module.Extract.View.GoogleBackup.AndroidBackup;
using Module.Extract.View.GoogleBackup.GoogleCloud;
using Module.Extract.View.GoogleBackup.WhatsApp;
using Module.Extract.View.SIMCard;
using Module.Extract.View.SystemBrokenPhone;
using Module.Extract.ViewModel;
using Module.Extract.ViewModel.DialogWindow;
using Module.Extract.ViewModel.GoogleBackup;
using Module.Extract.ViewModel.GoogleBackup.AndroidBackup;
using Module.Extract.ViewModel.GoogleBackup.GoogleCloud;
using Module.Extract.ViewModel.GoogleBackup.WhatsApp;
using Module.Extract.ViewModel.SIMCard;
using Module.Extract.ViewModel.SystemBrokenPhone;
using Prism;
using Prism.Ioc;
using Project.Enums.Control;
using Service.Google;
using Service.WhatsAppGoogleBackupDecrypt;

namespace Module.Extract
{
    public class ModuleContainerExtract : ContainerBase
    {
        /// <summary>
        /// Does nothing; every registration this module makes is in OnRegisterTypes.
        /// </summary>
        public override void OnInitialized(IContainerProvider containerProvider)
        {
        }
        public override void OnRegisterTypes()
        {
            // Pairs each dialog name with the view and view model to show for it.
            this.RegisterDialog<WhatsAppGuiderView, WhatsAppGuiderViewModel>(DialogWindowName.WhatsAppGuiderView);
            this.RegisterDialog<RestoreWhatsAppToOfficailView, RestoreWhatsAppToOfficailViewModel>(DialogWindowName.RestoreWAOfficailView);
            this.RegisterDialog<GoogleRestorePasswordView, GoogleRestorePasswordViewModel>(DialogWindowName.GoogleRestorePasswordDialog);
            // The same confirmation view and view model are registered under two names,
            // ExtractSelectDataTypeView and Transfer_RestoreContactPCDialog, so requests by either
            // name lead to the same dialog pair.
            this.RegisterDialog<SelectedDataConfirmView, SelectedDataConfirmViewModel>(DialogWindowName.ExtractSelectDataTypeView);
            this.RegisterDialog<SelectedDataConfirmView, SelectedDataConfirmViewModel>(DialogWindowName.Transfer_RestoreContactPCDialog);
            this.RegisterDialog<ExportPathView, ExportPathViewModel>(DialogWindowName.ExportPath);
            // The Google restore server and the WhatsApp backup decrypt client are created once
            // here and registered as IGoogle and IWhatsAppGoogleBackupDecrypt rather than by
            // concrete type.
            this.RegisterInstance(new GoolgeRestoreServer() as IGoogle);
            this.RegisterInstance(new WhatsAppGoogleBackupDecryptClient() as IWhatsAppGoogleBackupDecrypt);
          
            // The module's shell; its view model requests SelectionFunctionView, registered next,
            // when it loads.
            this.RegisterForNavigation<MainView, MainViewModel>(Project.Enums.Control.NavigationName.Extract_MainView);
            this.RegisterForNavigation<SelectionFunctionView, SelectionFunctionViewModel>(NavigationName.SelectionFunctionView);

            //Google备份恢复
            this.RegisterForNavigation<GoogleBackupHomeView, GoogleBackupHomeViewModel>(NavigationName.GoogleAccountBackupHomeView);
            this.RegisterForNavigation<GoogleAccountLoginView, GoogleAccountLoginViewModel>(NavigationName.GoogleAccountLoginView);
            this.RegisterForNavigation<WhatsAppDataListView, WhatsAppDataListViewModel>(NavigationName.WhatsAppDataListView);
            this.RegisterForNavigation<WhatsAppDetailView, WhatsAppDetailViewModel>(NavigationName.WhatsAppDetailView);
            this.RegisterForNavigation<GoogleAuthView, GoogleAuthViewModel>(NavigationName.GoogleAuthView);
            this.RegisterForNavigation<DeviceListView, DeviceListViewModel>(NavigationName.AndroidBackupDeviceListView);
            this.RegisterForNavigation<AndroidBackupDeatilView, AndroidBackupDeatilViewModel>(NavigationName.AndroidBackupDeatilView);
            this.RegisterForNavigation<GoogleCloudView, GoogleCloudViewModel>(NavigationName.GoogleCloudView);
            this.RegisterForNavigation<GoogleCloudDetailView, GoogleCloudDetailViewModel>(NavigationName.GoogleCloudDetailView);
            this.RegisterForNavigation<ExtractTransferView, ExtractTransferViewModel>(NavigationName.ExtractTransferView);
            this.RegisterForNavigation<CompleteView, CompleteViewModel>(NavigationName.CompleteView);

            //SIM卡提取
            this.RegisterForNavigation<SIMCardMainView, SIMCardMainViewModel>(NavigationName.SIMCardMainView);
            this.RegisterForNavigation<AndroidNotConnectView, AndroidNotConnectViewModel>(NavigationName.SIMAndroidNotConnectView);
            this.RegisterForNavigation<AndroidConnectedView, AndroidConnectedViewModel>(NavigationName.SIMAndroidConnectedView);
            this.RegisterForNavigation<SIMDataDisplayedView, SIMDataDisplayedViewModel>(NavigationName.SIMDataDisplayedView);
            this.RegisterForNavigation<SIMTransmissionView, SIMTransmissionViewModel>(NavigationName.SIMTransmissionView);
            this.RegisterForNavigation<SIMTransmissionCompleteView, SIMTransmissionCompleteViewModel>(NavigationName.SIMTransmissionCompleteView);
            this.RegisterInstance(new SIMDataService() as ISIMDataService);

            //Android系统修复
            this.RegisterForNavigation<PhoneBreakHomeView, PhoneBreakHomeViewModel>(Project.Enums.Control.NavigationName.PhoneBreakHomeView);
            this.RegisterForNavigation<RecoveryGuideView, RecoveryGuideViewModel>(Project.Enums.Control.NavigationName.RecoveryGuideView);
            this.RegisterForNavigation<RepairSystemBrandView, RepairSystemBrandViewModel>(Project.Enums.Control.NavigationName.RepairSystemBrandView);
            // Navigation names do not always match view names: DownloadAndroidRomView is
            // registered as DownloadAndroidRom and FlashRomView as FlashRom, so callers must use
            // the enum member, not the view name.
            this.RegisterForNavigation<DownloadAndroidRomView, DownloadAndroidRomViewModel>(Project.Enums.Control.NavigationName.DownloadAndroidRom);
            this.RegisterForNavigation<DownloadAndroidRomCompleteView, DownloadAndroidRomCompleteViewModel>(Project.Enums.Control.NavigationName.DownloadAndroidRomCompeleteView);
            this.RegisterForNavigation<FlashRomView, FlashRomViewmodel>(Project.Enums.Control.NavigationName.FlashRom);
            this.RegisterForNavigation<FlashRomCompleteView, FlashRomCompleteViewModel>(Project.Enums.Control.NavigationName.FlashRomCompleteView);
        }
    }
}
