/*
 * Presents the four recovery modes (WhatsApp, quick, deep, SD card) as selectable ModuleFunction
 * entries and turns a selection into navigation. The constructor builds the list and subscribes
 * Item_SelectionChangedEvent to each entry. When an entry becomes selected, the handler records a
 * tracking category, stores the entry's position as the PreviousSelectIndex navigation parameter,
 * and navigates the Recover_SwitchFunction region to that entry's ModuleType. On return,
 * OnNavigatedTo re-enables every entry, and SetSelectFunction reads the stored position back to
 * restore which entry is highlighted.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Core.Tracing.Enum;
using Module.Base.Model;
using Module.Base.Model.SwtchFunction;
using Module.Base.ViewModel.Module;
using Module.Recover.Model;
using Prism.Regions;
using Project.Enums.Control;

namespace Module.Recover.ViewModel.Analysis
{
    public class SelectionFunctionViewModel : ModuleBase
    {
        private ObservableCollection<ModuleFunction> functionList;

        /// <summary>
        /// SetProperty raises change notification, but entries in a collection assigned here are
        /// not subscribed to Item_SelectionChangedEvent; only CreateFunctionList wires that
        /// handler.
        /// </summary>
        public ObservableCollection<ModuleFunction> FunctionList
        {
            get { return functionList; }
            set { SetProperty(ref functionList, value); }
        }



        public SelectionFunctionViewModel()
        {
            CreateFunctionList();
        }


        /// <summary>
        /// Insertion order defines the indices later stored as PreviousSelectIndex: WhatsApp 0,
        /// quick 1, deep 2, SD card 3. Reordering entries changes which one a saved index restores.
        /// Each entry uses the same image for normal and hover.
        /// </summary>
        private void CreateFunctionList()
        {
            FunctionList = new ObservableCollection<ModuleFunction>();

            ModuleFunction whatsApp = new ModuleFunction("ModuleEntry_Recover_WhatsApp", NavigationName.WhatsApp);
            whatsApp.ImageNormal = GetImageSourceValue("IMG_Recover_SwitchFunction_WhatsApp");
            whatsApp.ImageHover = GetImageSourceValue("IMG_Recover_SwitchFunction_WhatsApp");
            whatsApp.ImageDisabled = GetImageSourceValue("IMG_Recover_SwitchFunction_WhatsAppDisabled");
            FunctionList.Add(whatsApp);

            ModuleFunction quick = new ModuleFunction("ModuleEntry_Recover_Quick", NavigationName.Quick);
            quick.ImageNormal = GetImageSourceValue("IMG_Recover_SwitchFunction_Quick");
            quick.ImageHover = GetImageSourceValue("IMG_Recover_SwitchFunction_Quick");
            quick.ImageDisabled = GetImageSourceValue("IMG_Recover_SwitchFunction_QuickHoverDisabled");
            FunctionList.Add(quick);

            ModuleFunction deeps = new ModuleFunction("ModuleEntry_Recover_Deep", NavigationName.Deep);
            deeps.ImageNormal = GetImageSourceValue("IMG_Recover_SwitchFunction_Deep");
            deeps.ImageHover = GetImageSourceValue("IMG_Recover_SwitchFunction_Deep");
            deeps.ImageDisabled = GetImageSourceValue("IMG_Recover_SwitchFunction_DeepDisabled");
            FunctionList.Add(deeps);

            ModuleFunction sdCard = new ModuleFunction("ModuleEntry_Recover_SDCard", NavigationName.SDCard);
            sdCard.ImageNormal = GetImageSourceValue("IMG_Recover_SwitchFunction_SDCard");
            sdCard.ImageHover = GetImageSourceValue("IMG_Recover_SwitchFunction_SDCard");
            sdCard.ImageDisabled = GetImageSourceValue("IMG_Recover_SwitchFunction_SDCardDisabled");
            FunctionList.Add(sdCard);

            // Handlers are attached once, after all four entries are in the list.
            foreach (var item in FunctionList)
            {
                item.SelectionChangedEvent += Item_SelectionChangedEvent;
            }
        }

        /// <summary>
        /// Reacts only when the event data is a ModuleFunction that is now selected; deselection
        /// events fall through without navigating.
        /// </summary>
        private void Item_SelectionChangedEvent(SelectionChagedArg model)
        {
            if (model.Data is ModuleFunction vm)
            {
                if (model.Data.IsSelected)
                {

                    // There is no default case, so any other ModuleType leaves the previous
                    // TrackingEventCategory unchanged.
                    switch (vm.ModuleType)
                    {
                        case NavigationName.WhatsApp:
                            ModuleParameter.TrackingEventCategory = EventCategory.WhatsApp;
                            break;
                        case NavigationName.Deep:
                            ModuleParameter.TrackingEventCategory = EventCategory.SelectDeep;
                            break;
                        case NavigationName.Quick:
                            ModuleParameter.TrackingEventCategory = EventCategory.SelectQuick;
                            break;
                        case NavigationName.SDCard:
                            ModuleParameter.TrackingEventCategory = EventCategory.SDCard;
                            break;
                    }

                    // The position is stored before navigating so SetSelectFunction can restore it
                    // on return; choosing the SD card entry stores 3.
                    AddNavigateParameter(NavigationParameter.PreviousSelectIndex, FunctionList.IndexOf(vm));
                    RequestNavigate(NavigationTable.Recover_SwitchFunction, vm.ModuleType);
                }
            }
        }



        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // ObservableCollection has no ForEach, so a List copy supplies it.
            FunctionList.ToList().ForEach(p =>
            {
                p.IsEnabled = true;
            });
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            SetSelectFunction();
        }


        private void SetSelectFunction()
        {

            // A stored index within 0..Count-1 wins. Otherwise the first entry already selected is
            // used, with 0 as the fallback. For example, a stored 7 while entry 2 is selected
            // yields 2.
            int index = GetNavigateParameterValue<int>(NavigationParameter.PreviousSelectIndex);
            if (index < 0 || index >= FunctionList.Count)
            {
                index = 0;

                for (int i = 0; i < FunctionList.Count; i++)
                {
                    if (FunctionList[i].IsSelected)
                    {
                        index = i;
                        break;
                    }
                }
            }

            // Every entry is cleared first so that exactly one ends up selected.
            FunctionList.ToList().ForEach(p => p.IsSelected = false);
            FunctionList[index].IsSelected = true;
        }




    }
}
