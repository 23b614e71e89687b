/*
 * Registers each dialog and navigable page of the recover module with the container, each under a
 * DialogWindowName or NavigationName key. Other code passes that key when it opens a dialog or
 * navigates. All the work is in OnRegisterTypes; OnInitialized does nothing. The registrations
 * follow the module's flows: the entry MainView, Android connection guides, WhatsApp recovery,
 * deep recovery with its root states, quick recovery, SD card recovery with its guides and result
 * pages, then transfer, completion and the WhatsApp guide.
 */
using Module.Base;
using Module.Recover.View.Analysis;
using Project.Enums.Control;
using Prism.Ioc;
using System;
using View = Module.Recover.View;
namespace Module.Recover
{
    public class ModuleContainerRecover : ContainerBase
    {
        /// <summary>
        /// Left empty, so nothing runs after initialisation beyond what the registrations set up.
        /// </summary>
        public override void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public override void OnRegisterTypes()
        {
            // Page
            this.RegisterDialog<View.Windows.SDCardNotSupportView, ViewModel.Windows.SDCardNotSupportViewModel>(DialogWindowName.RecoverCorruptedSDCardOvertimeWindow);
            // Dialog keys need not match view names: the SD card not-supported view just above
            // opens under the corrupted-SD-card overtime window key.
            this.RegisterDialog<View.Windows.TransferPromptView, ViewModel.Windows.TransferPromptViewModel>(DialogWindowName.TRANSFER_PROMPT_WINDOW);

            // Pae
            this.RegisterForNavigation<MainView, MainViewModel>(NavigationName.Recover_MainView);
            // The shell's home page opens the module under this name.
            this.RegisterForNavigation<MainView, MainViewModel>(NavigationName.View_RecoverModeView);

            // Android connect recover
            this.RegisterForNavigation<View.Analysis.Guide.AndroidNotConnectView, ViewModel.Analysis.Guide.AndroidNotConnectViewModel>(NavigationName.Recover_Analysis_Guide_AndroidNotConnectView);
            // The not-connected and connected guides are separate registrations, so the two states
            // are reached by navigating to two different keys.
            this.RegisterForNavigation<View.Analysis.Guide.AndroidConnectedView, ViewModel.Analysis.Guide.AndroidConnectedViewModel>(NavigationName.Recover_Analysis_Guide_AndroidConnectedView);

            // This WhatsApp results page uses a Recover_WhatsApp key, while the WhatsApp main page
            // below uses a Recover_Analysis_WhatsApp key; callers must use each exact name.
            this.RegisterForNavigation<View.Analysis.WhatsApp.WhatsAppDataDisPlayView, ViewModel.Analysis.WhatsApp.WhatsAppDataDisPlayViewModel>(NavigationName.Recover_WhatsApp_DataDisPlayView);

            //恢复模式 - 页面导航
            this.RegisterForNavigation<SelectionFunctionView, ViewModel.Analysis.SelectionFunctionViewModel>(NavigationName.Recover_Analysis_SelectionFunctionView);
            this.RegisterForNavigation<View.Analysis.WhatsApp.WRMainView, ViewModel.Analysis.WhatsApp.WRMainViewModel>(NavigationName.Recover_Analysis_WhatsApp_MainView);
            // Deep recovery's main page comes first. Each root-related state after it (checking,
            // not rooted, rooting, failed) is its own page with its own key.
            this.RegisterForNavigation<View.Analysis.Deep.DRMainView, ViewModel.Analysis.Deep.DRMainViewModel>(NavigationName.Recover_Deep_MainView);
            this.RegisterForNavigation<View.Analysis.Deep.Root.DRCheckRootView, ViewModel.Analysis.Deep.Root.DRCheckRootViewModel>(NavigationName.Recover_DeepRecover_CheckRootView);
            this.RegisterForNavigation<View.Analysis.Deep.Root.DRNotRootView, ViewModel.Analysis.Deep.Root.DRNotRootViewModel>(NavigationName.Recover_DeepRecover_DRNotRootView);
            this.RegisterForNavigation<View.Analysis.Deep.Root.DRRootingView, ViewModel.Analysis.Deep.Root.DRRootingViewModel>(NavigationName.Recover_DeepRecover_DRRootingView);
            this.RegisterForNavigation<View.Analysis.Deep.Root.DRRootFailedView, ViewModel.Analysis.Deep.Root.DRRootFailedViewModel>(NavigationName.Recover_DeepRecover_RootFailedView);
            // Quick recovery has an entry page and a results page.
            this.RegisterForNavigation<View.Analysis.Quick.QRMainView, ViewModel.Analysis.Quick.QRMainViewModel>(NavigationName.Recover_Analysis_Quick_View);
            this.RegisterForNavigation<View.Analysis.Quick.QRDataDisplayedView, ViewModel.Analysis.Quick.QRDataDisplayedViewModel>(NavigationName.Recover_Analysis_Quick_DataDisplayedView);
            // SD card recovery follows the same pattern as the Android flow: a main page,
            // not-connected and connected guides, then a results page.
            this.RegisterForNavigation<View.Analysis.SDCard.SRMainView, ViewModel.Analysis.SDCard.SRMainViewModel>(NavigationName.Recover_Analysis_SDcard_MainView);
            this.RegisterForNavigation<View.Analysis.SDCard.Guid.SRNotConnectView, ViewModel.Analysis.SDCard.Guid.SRNotConnectViewModel>(NavigationName.Recover_Analysis_SDcard_GuideNotConnectView);
            this.RegisterForNavigation<View.Analysis.SDCard.Guid.SRConnectedView, ViewModel.Analysis.SDCard.Guid.SRConnectedViewModel>(NavigationName.Recover_Analysis_SDcard_GuideConnectedView);
            this.RegisterForNavigation<View.Analysis.SDCard.SRDataDisplayedView, ViewModel.Analysis.SDCard.SRDataDisplayedViewModel>(NavigationName.Recover_SDCard_DataDisplayView);
            // Registered with a view type only, so this registration pairs no view model with the
            // all-category page.
            this.RegisterForNavigation<View.Analysis.SDCard.CategoryDisplayed.AllCategoryView>(NavigationName.Recover_SDCard_AllCategoryDisplayView);

            // 恢复
            this.RegisterForNavigation<View.Transmission.RecoverTransmissionView, ViewModel.Transmission.RecoverTransmissionViewModel>(NavigationName.Recover_Transmission_RecoverTransmissionView);
            // The completion page follows the transmission page registered just above it.
            this.RegisterForNavigation<View.Complete.RecoverCompleteView, ViewModel.Complete.RecoverCompleteViewModel>(NavigationName.Recover_Complete_RecoverCompleteView);

            // whatsapp数据恢复指南
            this.RegisterForNavigation<View.Analysis.WhatsApp.RecoverWhatsAppGuiderView, ViewModel.Analysis.WhatsApp.RecoverWhatsAppGuiderViewModel>(NavigationName.Recover_WhatsApp_RecoverWhatsAppGuiderView);
        }
    }
}
