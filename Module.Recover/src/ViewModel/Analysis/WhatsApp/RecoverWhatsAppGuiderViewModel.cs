using Module.Base.ViewModel.Module;
using Module.Recover.Model;
using Prism.Commands;
using Prism.Regions;
using Project.Enums.Control;

namespace Module.Recover.ViewModel.Analysis.WhatsApp
{
    /// <summary>
    /// Guide page of the WhatsApp recovery between the connected phone and the data page: it tells the
    /// user to keep WhatsApp's local backup on the phone; Next makes the data page take and read it.
    /// </summary>
    public class RecoverWhatsAppGuiderViewModel : ModuleBase
    {
        public DelegateCommand CommandNext { get; }

        public RecoverWhatsAppGuiderViewModel()
        {
            CommandNext = new DelegateCommand(OnCommandNext);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
        }

        void OnCommandNext()
        {
            ((RecoverModuleParameter)ModuleParameter).whatsAppRecoveryParameter.IsNeedReadData = true;
            RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_WhatsApp_DataDisPlayView);
        }

        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_AndroidConnectedGuide);
        }
    }
}
