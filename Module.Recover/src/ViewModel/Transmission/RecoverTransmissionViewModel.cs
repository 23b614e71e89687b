/*
 * Hosts the transfer step of the recover module. On navigation it chooses a transmission view
 * model from the function type and runs that model's StartTransfer through
 * FunctionInvoke.InvokeByThread. If that invocation reports an error, the transfer is marked
 * failed and the module returns to its function-switch page.
 */
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Module;
using Module.Base.ViewModel.Transmisstion;
using Module.Recover.Enums;
using Module.Recover.Model;
using Prism.Mvvm;
using Prism.Regions;
using Project.Enums.Control;
using System;
using Utilities;
using Utilities.Extensions;
using Utilities.ThreadInvoke;

namespace Module.Recover.ViewModel.Transmission
{
    public class RecoverTransmissionViewModel : ModuleBase
    {
        private TransmissionBaseViewModel transmissionVM;
        public TransmissionBaseViewModel TransmissionVM
        {
            get { return transmissionVM; }
            set { SetProperty(ref transmissionVM, value); }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Quick and Deep share the device export. An unmatched type leaves TransmissionVM as
            // it was, and if it is still null, the null-conditional call below starts nothing.
            switch (((RecoverModuleParameter)ModuleParameter).FuntionType)
            {
                case FunctionType.WhatsApp:
                    TransmissionVM = new WhatsAppTransferViewModel(ModuleParameter);
                    break;
                case FunctionType.Quick:
                    TransmissionVM = new DeviceTransmissionViewModel(ModuleParameter);
                    break;
                case FunctionType.Deep:
                    TransmissionVM = new DeviceTransmissionViewModel(ModuleParameter);
                    break;
                case FunctionType.SDCard:
                    TransmissionVM = new SDCardTransmission(ModuleParameter);
                    break;
            }

            FunctionInvoke.InvokeByThread(new Action(() =>
            {
                TransmissionVM?.StartTransfer();
            }), "RecoverModule_Transfer",delegate(string errorEvent)
            {
                // Failure is recorded before navigating so the function-switch page is reached
                // with IsTransferSuccess false.
                ModuleParameter.IsTransferSuccess = false;
                RequestNavigate("Recover_SwitchFunction", NavigationName.MAIN_WINDOW_CONTENT_REGION);
            });
        }
    }
}
