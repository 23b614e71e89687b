/*
 * Registers the feedback dialog with the module container by pairing FeedBackView with
 * FeedBackViewModel under the FeedBackDialogWindow name; initialization does nothing further.
 */
namespace Module.FeedBack
{
    using Module.Base;
    using Module.FeedBack.ViewModels;
    using Project.Enums.Control;
    using Module.FeedBack.Views;
    using Prism.Ioc;

   
    public class ModuleContainerFeedBack : ContainerBase
    {
        public override void OnInitialized(IContainerProvider containerProvider)
        {
          
        }

        public override void OnRegisterTypes()
        {
            RegisterDialog<FeedBackView, FeedBackViewModel>(DialogWindowName.FeedBackDialogWindow);
        }
    }
}
