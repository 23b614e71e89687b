/*
 * Result page shown after flashing. InitUI shows success or failure text and animation based on
 * ModuleParameter.IsTransferSuccess and re-enables the home button. The left button goes to the
 * repair home page in either case, and the right button does nothing.
 */
using Module.Base.ViewModel.Complete;
using Module.Base.View.Animation;
using Prism.Regions;
using Project.Enums.Control;

namespace Module.Repair.ViewModel
{
    public class FlashRomCompleteViewModel : CompletedBaseViewModel
    {
        public override void OnCommandLeftButton()
        {
            // Both the Done and the Restart labels lead here, so a failed flash restarts from the
            // repair home page.
            this.RequestNavigate(RegionNames.Repair_MainView, NavigationName.Repair_Home);
        }

        public override void OnCommandRightButton()
        {
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            InitUI();
        }

        private void InitUI()
        {
            #region Init Text
            if (this.ModuleParameter.IsTransferSuccess)
            {
                CompleteTitle = GetResourceValue("Pepair_Flash_Rom_Complete_Title");
                CompleteTip = GetResourceValue("Pepair_Flash_Rom_Complete_Tip");
                YesConnect = GetResourceValue("Pepair_Flash_Rom_Complete_Done");
            }
            else
            {
                CompleteTitle = GetResourceValue("Pepair_Flash_Rom_Failed_Title");
                CompleteTip = GetResourceValue("Pepair_Flash_Rom_Failed_Tip");
                YesConnect = GetResourceValue("Pepair_Flash_Rom_Failed_Restart");
            }
            #endregion

            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            this.ShowNoContent = false;

            // Success and failure each get their own finishing animation, and the early return
            // keeps the failed one from overwriting it.
            if (this.ModuleParameter.IsTransferSuccess)
            {
                this.CompleteAnimation = new AnimationFinishedSuccessView();
                return;
            }

            this.CompleteAnimation = new AnimationFinishedFailedView();
        }
    }
}
