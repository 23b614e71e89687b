/*
 * Builds the extraction entry menu of three functions and turns a user's pick into navigation
 * inside the Extract_SwitchFunction region. Each entry's selection event reaches
 * Item_SelectionChangedEvent. That handler sets a tracking category, stores the entry's index as
 * the FunctorType navigation parameter and navigates to the entry's view. When this page is shown
 * again, OnNavigatedTo re-enables every entry, and SetSelectFunction reads the stored index back
 * to restore which entry is highlighted.
 */
using Module.Base.Model;
using Module.Base.Model.SwtchFunction;
using Module.Base.ViewModel.Module;
using Prism.Regions;
using System.Collections.ObjectModel;
using System.Linq;

namespace Module.Extract.ViewModel
{
    public class SelectionFunctionViewModel : ModuleBase
    {
        #region FunctionList

        private ObservableCollection<ModuleFunction> functionList;

        /// <summary>
        /// The order of this list defines the index saved as FunctorType, so reordering entries
        /// changes which entry a saved index restores.
        /// </summary>
        public ObservableCollection<ModuleFunction> FunctionList
        {
            get { return functionList; }
            set { SetProperty(ref functionList, value); }
        }

        #endregion

        public SelectionFunctionViewModel() : base()
        {
            CreateFunctionList();
        }

        private void CreateFunctionList()
        {
            // Entries are created in a fixed order: 0 for phone, 1 for Google, 2 for SIM. Normal
            // and hover share one image resource, and disabled uses the _Disabled variant.
            FunctionList = new ObservableCollection<ModuleFunction>();
            var splitBackup = new ModuleFunction("ModuleEntry_Extract_Phone", Project.Enums.Control.NavigationName.ExtractPhoneHome);
            splitBackup.ImageNormal = GetImageSourceValue("IMG_extract1");
            splitBackup.ImageHover = GetImageSourceValue("IMG_extract1");
            splitBackup.ImageDisabled = GetImageSourceValue("IMG_extract1_Disabled");
            FunctionList.Add(splitBackup);

            var androidBackup = new ModuleFunction("ModuleEntry_Extract_Google", Project.Enums.Control.NavigationName.GoogleBackup);
            androidBackup.ImageNormal = GetImageSourceValue("IMG_extract2");
            androidBackup.ImageHover = GetImageSourceValue("IMG_extract2");
            androidBackup.ImageDisabled = GetImageSourceValue("IMG_extract2_Disabled");
            FunctionList.Add(androidBackup);

            var simContact = new ModuleFunction("ModuleEntry_Extract_SIM", Project.Enums.Control.NavigationName.ES_ExtractSim);
            simContact.ImageNormal = GetImageSourceValue("IMG_extract3");
            simContact.ImageHover = GetImageSourceValue("IMG_extract3");
            simContact.ImageDisabled = GetImageSourceValue("IMG_extract3_Disabled");
            FunctionList.Add(simContact);

            // Handlers are attached only after all three entries exist, giving one subscription
            // per entry.
            foreach (var item in FunctionList)
            {
                item.SelectionChangedEvent += Item_SelectionChangedEvent;
            }
        }

        private void Item_SelectionChangedEvent(SelectionChagedArg model)
        {
            if (model.Data is ModuleFunction m)
            {
                // Only a change to selected triggers tracking and navigation; deselection events
                // are ignored.
                if (model.Data.IsSelected)
                {
                    // Only the phone and SIM entries set a tracking category. Choosing the Google
                    // entry leaves TrackingEventCategory at whatever value it already had.
                    switch (m.ModuleType)
                    {
                        case Project.Enums.Control.NavigationName.ExtractPhoneHome:
                            ModuleParameter.TrackingEventCategory = Core.Tracing.Enum.EventCategory.FunctionSelection_ExtractPhone;
                            break;
                        case Project.Enums.Control.NavigationName.ES_ExtractSim:
                            ModuleParameter.TrackingEventCategory = Core.Tracing.Enum.EventCategory.FunctionSelection_Sim;
                            break;
                    }
                    // Saving the index lets SetSelectFunction highlight the same entry when this
                    // page is shown again; for example, picking the SIM entry stores 2.
                    AddNavigateParameter(Project.Enums.Control.NavigationParameter.FunctorType, FunctionList.IndexOf(m));
                    RequestNavigate("Extract_SwitchFunction", m.ModuleType);
                }
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Every entry is re-enabled and the function buttons are told they are enabled before
            // the previous selection is restored.
            FunctionList.ToList().ForEach(p => p.IsEnabled = true);
            base.OnNavigatedTo(navigationContext);
            GetEvent<Project.Events.FunctionButton.FunctionButtonEnabledChanged<bool>>().Publish(true);
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;

            SetSelectFunction();
        }

        private void SetSelectFunction()
        {
            var seletedIndex = GetNavigateParameterValue<int>(Project.Enums.Control.NavigationParameter.FunctorType);
            // An out-of-range saved index falls back to the first entry already marked selected,
            // or to 0 if none is. For example, index 5 with three entries and entry 1 selected
            // gives 1.
            if (seletedIndex < 0 || seletedIndex >= FunctionList.Count)
            {
                seletedIndex = 0;
                for (int i = 0; i < FunctionList.Count; i++)
                {
                    if (FunctionList[i].IsSelected)
                    {
                        seletedIndex = i;
                        break;
                    }
                }
            }

            // Clearing every flag first leaves exactly one entry selected.
            FunctionList.ToList().ForEach(p => p.IsSelected = false);
            FunctionList[seletedIndex].IsSelected = true;
        }
    }
}
