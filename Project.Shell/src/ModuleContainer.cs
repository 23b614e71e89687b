/*
 * Supplies the shell's container registrations: App.RegisterTypes creates this class and passes it
 * Prism's registry, and OnRegisterTypes fills it through ContainerBase's helpers. It names the
 * window type for dialogs and puts one shared IRegisterService instance in the container. It then
 * pairs each dialog view with its view model under a DialogWindowName key, and each navigable view
 * with its view model under a NavigationName key. Callers reach these views through those keys, so
 * changing a key or a pair here changes what they open. OnInitialized is empty, so nothing runs
 * after the container is built.
 */
using Module.Base;
using Project.Enums.Control;
using Project.Shell.View.AndroidGuide;
using Project.Shell.View.Window;
using Project.Shell.ViewModel.AndroidGuide;
using Project.Shell.ViewModel.Window;
using Prism.Ioc;
using Service.DllResSvrLibrary;
using Module.Base.View.DialogWindow;
using Module.Base.ViewModel.DialogWindow;
using Module.Base.View.DialogWindow.Permission.Android;
using Module.Base.ViewModel.DialogWindow.Permission.Android;
using Module.Extract.ViewModel.GoogleBackup;
using Module.Base.View.DialogWindow.Activation.Preferences;
using Module.Base.ViewModel.DialogWindow.Activation.Preferences;
using Module.Base.Activity.View;
using Module.Base.Activity.ViewModel;

namespace Project.Shell
{
    /// <summary>
    /// No access modifier is given, so the class is internal and only code in the shell assembly
    /// can create it.
    /// </summary>
    class ModuleContainer : ContainerBase
    {

        /// <summary>
        /// Empty, so this container adds no step once registration is complete.
        /// </summary>
        public override void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public override void OnRegisterTypes()
        {
            // The dialog window type is set once, ahead of the dialog pairs listed after it.
            RegisterDialogWindow<WindowBase>();
            // One RegisterService object is created here and registered as an instance, so every
            // resolve of IRegisterService returns that same object rather than a new one.
            RegisterInstance<IRegisterService>(new RegisterService());

            // Each dialog pair is keyed by a DialogWindowName value. The generic arguments fix
            // which view and view model open under that key, and the key as spelled here, such as
            // DialogWindow_Export_Fomat, is the one callers must use.
            RegisterDialog<ExpireView, ExpireViewModel>(DialogWindowName.DialogWindow_ExpireView);
            RegisterDialog<ExportFomatView, ExportFomatViewModel>(DialogWindowName.DialogWindow_Export_Fomat);
            RegisterDialog<WhatsAppEncrytView, WhatsAppEncrytViewModel>(DialogWindowName.DialogWindow_WhatsApp_Encryption);
            RegisterDialog<AboutView, AboutViewModel>(DialogWindowName.DialogWindow_About);
            RegisterDialog<ConfirmationView, ConfirmationViewModel>(DialogWindowName.DialogWindow_Confirmation);
            RegisterDialog<CheckUpdateView, CheckUpdateViewModel>(DialogWindowName.DialogWindow_CheckUpdate);
            RegisterDialog<UpdateView, UpdateViewModel>(DialogWindowName.DialogWindow_Update);
            RegisterDialog<SwitchLanguageView, SwitchLanguageViewModel>(DialogWindowName.DialogWindow_SwitchLanguage);
            RegisterDialog<OpenUsbDebugView, OpenUsbDebugViewModel>(DialogWindowName.DialogWindow_Open_UsbDebug);
            // TrustAndroid is the view type itself, without a View suffix, paired with
            // TrustAndroidViewModel.
            RegisterDialog<TrustAndroid, TrustAndroidViewModel>(DialogWindowName.DialogWindow_Trust_Android);
            RegisterDialog<MTPView, MTPViewModel>(DialogWindowName.DialogWindow_MTP_Android);
            RegisterDialog<NotUSBConnectView, NotUSBConnectViewModel>(DialogWindowName.DialogWindow_NotUSB_Connect);
            RegisterDialog<CheckPermissionView, CheckPermissionViewModel>(DialogWindowName.DialogWindow_Android_CheckPermission);
            RegisterDialog<PermissionRequestView, PermissionRequestViewModel>(DialogWindowName.DialogWindow_Android_PermissionRequest);            
            // Full namespaces pin this pair to the ChangeMesageApp view and view model in
            // Module.Base's Permission.Android namespaces, the same ones imported at the top.
            RegisterDialog<Module.Base.View.DialogWindow.Permission.Android.ChangeMesageAppView, Module.Base.ViewModel.DialogWindow.Permission.Android.ChangeMesageAppViewModel>(DialogWindowName.DialogWindow_ChangeMesageApp);
            RegisterDialog<RequestSuperuserView, RequestSuperuserViewModel>(DialogWindowName.DialogWindow_Android_RequestSuperuser);
            RegisterDialog<SuperuserRefusedView, SuperuserRefusedViewModel>(DialogWindowName.DialogWindow_Android_SuperuserRefused);
            RegisterDialog<DeviceConnectionView, DeviceConnectionViewModel>(DialogWindowName.DialogWindow_DeviceConnectionView);
            // The limit view and view model live in Module.Base.View.Limit and
            // Module.Base.ViewModel.Limit, which are not imported, so their full names are written
            // out.
            RegisterDialog<Module.Base.View.Limit.MainLimitView, Module.Base.ViewModel.Limit.MainLimitViewModel>(DialogWindowName.DialogWindow_MainLimitView);
            RegisterDialog<CheckReasonView, CheckReasonViewModel>(DialogWindowName.DialogWindow_CheckReasonView);
            RegisterDialog<PrefernecesView,PrefernecesViewModel>(DialogWindowName.DialogWindow_PrefernecesView);
            RegisterDialog<ExpiredFeatureView, ExpiredFeatureViewModel>(DialogWindowName.DialogWindow_ExpiredFeatureView);
            RegisterDialog<ReplaceProductView, ReplaceProductViewModel>(DialogWindowName.DialogWindow_ReplaceProductView);
            // View.ActiveView and ViewModel.ActiveViewModel resolve relative to the enclosing
            // Project.Shell namespace, meaning Project.Shell.View.ActiveView and
            // Project.Shell.ViewModel.ActiveViewModel.
            RegisterDialog<View.ActiveView, ViewModel.ActiveViewModel>(DialogWindowName.DialogWindow_ActiveView);


            // 主窗口
            RegisterForNavigation<View.MainView, ViewModel.MainViewModel>(NavigationName.MainView);

            // 通用
            RegisterForNavigation<Module.Base.View.CommonControl.Guide.FlashGuideView, Module.Base.ViewModel.CommonControl.Guide.FlashGuideViewModel>(NavigationName.FlashFirmwareGuidePage);
            // The guide pages are registered as navigation targets rather than dialogs, each under
            // its own NavigationName key.
            RegisterForNavigation<Module.Base.View.CommonControl.Guide.WipeRecoveryView, Module.Base.ViewModel.CommonControl.Guide.WipeRecoveryViewModel>(NavigationName.WipeRecoveryGuidePage);
            // GuideStepPage takes its view and view model from the Step sub-namespaces of the
            // guide namespaces.
            RegisterForNavigation<Module.Base.View.CommonControl.Guide.Step.GuideStepView, Module.Base.ViewModel.CommonControl.Guide.Step.GuideStepViewModel>(NavigationName.GuideStepPage);

            // 备份和恢复
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedAlbumPhotoView, Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedAlbumPhotoViewModel>(NavigationName.DisplayedAlbumPhoto);
            // Each displayed data category gets its own view and view model under a NavigationName
            // key, so a category's page is chosen by navigating to that key.
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedApkView, Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedApkViewModel>(NavigationName.DisplayedApk);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedCalendarView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedCalendarViewModel>(NavigationName.DisplayedCalendar);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedContactView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedContactViewModel>(NavigationName.DisplayedContact);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedDocumentView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedDocumentViewModel>(NavigationName.DisplayedDocument);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedBooksView, Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedBooksViewModel>(NavigationName.DisplayedBooks);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedCallLogView, Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedCallLogViewModel>(NavigationName.DisplayedCallLog);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedChatView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedChatViewModel>(NavigationName.DisplayedChat);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedMusicView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedMusicViewModel>(NavigationName.DisplayedMusic);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedZipView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedZipViewModel>(NavigationName.DisplayedZip);
            // A category added without a line here and a NavigationName key of its own cannot be
            // reached through these registrations.
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedWiFiView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedWiFiViewModel>(NavigationName.DisplayedWiFi);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedCacheView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedCacheViewModel>(NavigationName.DisplayedCache);
            // Key names do not always follow view names: DisplayedRuningAppView is keyed
            // NavigationName.DisplayedRunAppData and DisplayedGridView is keyed
            // NavigationName.DisplayedGrild, so callers must use those keys.
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedRuningAppView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedRuningAppViewModel>(NavigationName.DisplayedRunAppData);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedVideoView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedVideoViewModel>(NavigationName.DisplayedVideo);
            RegisterForNavigation<Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory.DisplayedGridView , Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory.DisplayedGridViewModel>(NavigationName.DisplayedGrild);


        }

    }
}
