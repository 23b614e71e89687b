namespace Core.Tracing.Enum
{
    public enum EventCategory
    {
        /// <summary>
        /// None is rejected by SubmitAction and never sent.
        /// </summary>
        None,
        //Home Page
        OpenOrClose,
        Activate,
        DeviceConnection, 
        FeedBack,
        /// <summary>
        /// This one and the Christmas values have no display name or prefix entry, so they are sent
        /// by their enum name with spaces.
        /// </summary>
        SoftWare_Update,
        Recover_WhatsApp,
        Recover_Quick,
        Recover_Deep,
        Recover_SDCard,
        Extract_Device,
        Extract_GoogleWhatsApp,
        Extract_GoogleBackup,
        Extract_GoogleSync,
        Extract_SIMCard,
        FixOS,
        ReinstallOS,
        UnlockScreen,
        // Named by the clean module.
        Clean,
        BypassFRP,
        SystemClean,

        //Christmas
        Christmas_Incoming_2021,
        Christmas_Countdown_2021,

        // Named by Module.Base: the limit dialog, the step guides and the support pages.
        ShowPage,
        ToolkitFollowSteps,
        Support,

        // Named by the iOS device verification: printing its report.
        PrintReport,
        // Named by the shell: the start, the install check and the main window's close.
        Option,
        InstallApp,
        click,
        // Named by the Extract module.
        ExtractCard,
        FunctionSelection_ExtractPhone,
        FunctionSelection_Sim,
        // Named by the shell: the update, and the Christmas sale window running ("CMI") and over ("CMC").
        Update,
        ActivityUniversal,
        BlackFriday,
        // Named by the Reinstall and Repair modules for their categories.
        UpgradeOs = ReinstallOS,
        Module_Repair = FixOS,
        // Named by Module.Recover for its four functions and for its pages opened from Extract.
        WhatsApp = Recover_WhatsApp,
        SelectQuick = Recover_Quick,
        SelectDeep = Recover_Deep,
        SDCard = Recover_SDCard,
        Extract = Extract_Device,
    }
    public enum EventAction
    {
        /// <summary>
        /// None makes the EventAction overload return without sending.
        /// </summary>
        None = 0,
        /// <summary>
        /// Home Page
        /// </summary>
        HP_Show,
        HP_Pop_Show,
        HP_Click_Start,
        HP_Click_Continue,
        /// <summary>
        /// show the second page
        /// </summary>
        Connected_Show,
        /// <summary>
        /// extract hp, connect page
        /// </summary>
        Connected_Click_Next,
        Operate_Click_Next1,
        Operate_Click_Next2,
        Operate_Click_Next3,
        Operate_Click_Next4,

        /// <summary>
        /// show the third page
        /// </summary>
        Data_Show,
        Data_Export_to_Device,
        Data_Export_to_PC,
        Data_Export_Result,

        Unroot_Show,
        Unroot_Click_Root,
        Unroot_Click_QR,
        Root_Failed_Show,
        Root_Failed_Click_QR,
        Root_Failed_Click_Back,
        Recovery_Mode_Show,
        Recovery_Mode_Click_Next,

        /// <summary>
        /// show the third page after account not logged in
        /// </summary>
        Find_Code_Click_Download,
        Download_Result,
        Click_Repair,
        Download_Mode_Show,
        Download_Mode_Click_Next,

        Click_Extract,
        Click_Sign_in,
        Click_Sign_in_Result,
        Click_authorized,

        Backup_History_Show,
        Backup_Click_Download,
        Backup_Click_Next,
        Result,
        Firmware_Show,
        Firmware_Click_Download,
        Firmware_Click_Start,
        Preparate_Complete_Show,
        Preparate_Complete_Click_Unlock,
        Preparate_Complete_Click_Bypass,
        Brand_Choose_Show,
        Brand_Choose_Click_Other,
        Brand_Choose_Click_Next,
        Wipe_Show,
        Wipe_Click_Next,
        Result_Show,

        Choose_OS_Show,
        Choose_OS_Click_Next,
        OS_Step_Show,
        OS_Step_Click_Button,
        OS_Result,

        Data_Click_Clean,
        Data_Clean_Result,
        // Named by the feedback dialog.
        SubmitButton,
        SubmitSucceed,
        // Named by the clean module's pages.
        EnterPage,
        DeviceConnectPageClick,
        DeviceConnected,
        DeviceConnectedPageClick,
        TransferClick,

        First,
        Open,
        Close,
        Show,
        Click_Buy,
        Click_Active1,
        Click_Active2,
        Click_Active3,
        Active_Result,
        Send,
        SendResult,

        // Named by Module.Base: the limit dialog and the flash and wipe guides.
        Show_Limit,
        Limit_Click_Activate,
        Limit_Click_Confirm,
        Limit_Click_Buy,
        Limit_Activate_Result,
        FlashGuideMode,
        FlashGuideNext,
        WipeRecoveryMode,
        WipeRecoveryNext,

        // Named by the iOS modules.
        Export,
        Click,
        Scan,
        operatFunction,
        cancel,
        button,
        connect,
        // Named by Module.Recover: its other page views, clicks and results.
        DaraCategoryPageLoaded,
        DaraCategoryPageBtnNextClick,
        Recover,
        GoToPage,
        ModuleStart,
        ModuleContinue,
        ModuleNext,
        ModuleFunction,
        DataExport,
        MouseLeftClick,
        ToNewPage,
        Extract,
        NavigateEvent,
        FinishEdit,
        // Named by the shell: the start and the first start after the installer.
        AppStartup,
        NewUserFromShell,
        // Named by the Extract module.
        AndroidToDevice,
        AndroidToPc,
        Click_Detail,
        Click_ToDevice,
        Click_continue,
        Command,
        GoogleCloudDetail,
        GoogleCloudExportToDevice,
        GoogleCloudExportToPC,
        LoadData,
        Login,
        NEXT_BTN_CLICKED,
        RepairSIMCard,
        RepairSystemContinueClicked,
        RepairSystemEnterPageView,
        RepairSystemEnterRecoveryContinueClicked,
        RepairSystemEnterRecoveryPageView,
        RepairSystemTransferContinueClicked,
        SIMCardTransferContinueClicked,
        SIMCardTransferPageView,
        SelectedDataType,
        Transmit,
        WHATSAPP_BACKUP_LOADED_TOCLOUD,
        // Named by the Reinstall module for the OS and firmware steps.
        UpgradeOsPage,
        UpgradeOs,
        PP_0050_P_433,
        PP_0051_P_007,
        PP_0051_P_008,
        UpgradeOsResult,

        // Named by the Repair module for its pages and buttons.
        Repair_Home_View,
        Repair_Home_Button,
        Repair_Select_Brand_Button,
        Repair_Recovery_Mode_Guide_View,
        Repair_Recovery_Mode_Continue_Button,
        Repair_Complete_Version_Button,
        DidActionSuccessfulOrFail,
        DidClickButton,
        Repair_Step_Writing_Bar_View,

        // Named by Module.Recover: the deep recovery's root pages and its connect and data pages.
        DRRootGuideLoaded,
        DRUnrootDeepScanClick,
        DRUnrootQuickScanClick,
        DRRootFailedShowed,
        DRRootFailedRetryScanClick,
        DRRootFailedCancelClick,
        DeviceConnectedPageLoaded,
        ConnectedDeviceClick,
        ShowResult,
        ExportToComputer,

        // Named by the shell: the main window's close.
        close,
    }
}
