/*
 * Drives the deep-recovery category page. The constructor builds a checkable tree of data
 * categories with every category selected, and wires check changes to the Next button's enabled
 * state. Each navigation to the page resets the navigation bar and works out that state again from
 * the root. On Next, the checked categories go into a fresh device-recovery parameter on the
 * shared module parameter, along with a comma-joined tracking string. Navigation then moves to the
 * connected-device guide or to the connect tip, depending on whether a device is present.
 */
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Module;
using Module.Recover.Model;
using Project.Enums.Control;
using Project.Enums.Data;
using Project.Events.FunctionButton;
using Prism.Commands;
using Prism.Events;
using Service.Android.Connection;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Tracing.Enum;

namespace Module.Recover.ViewModel.Analysis.Deep
{
    public class DRMainViewModel: ModuleBase
    {
        /// <summary>
        /// Root node of the category tree. Its Child list holds one node per supported category,
        /// and OnCommandNext reads that list to find the selection.
        /// </summary>
        DataCategoryBase categoryRoot;
        public DataCategoryBase CategoryRoot 
        {
            set { SetProperty(ref categoryRoot, value); }
            get { return categoryRoot; }
        }

        bool isNextButtonEnabled;
        public bool IsNextButtonEnabled
        {
            set { SetProperty(ref isNextButtonEnabled, value); }
            get { return isNextButtonEnabled; }
        }

        public DelegateCommand CommandNext { get; }

        public DRMainViewModel()
        {
            CommandNext = new DelegateCommand(OnCommandNext);
            CreateSupportDataItem();
        }

        

        public override void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            this.ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            this.ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            this.ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            // Next is disabled first and then recomputed on the following line from the root's
            // current check state, so the button matches selections kept from an earlier visit to
            // the page.
            IsNextButtonEnabled = false;
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(true);
            CategoryRoot_CheckChangedEvent(new Module.Base.Model.SelectionChagedArg() { Data = this.categoryRoot });
            ModuleParameter.SubmitAction(EventAction.DaraCategoryPageLoaded);
        }

        private void OnCommandNext()
        {
            // At least one child must be checked. This also guarantees that the tracking string
            // built below is non-empty, so removing its last character is valid.
            if (CategoryRoot.Child.FirstOrDefault(p=> p.IsChecked == true) == null)
                return;
            RecoverModuleParameter recoverParameter = (RecoverModuleParameter)ModuleParameter;
            recoverParameter.FuntionType = Enums.FunctionType.Deep;
            // A new DeviceRecoverParameter replaces any earlier one, so values from a previous
            // pass through the flow are not carried into this one.
            recoverParameter.DeviceRecoverParameter = new Module.Recover.Model.Device.DeviceRecoverParameter()
            {
                IsNeedReadData = true,
                IsDeepRecover = true,
            };
            recoverParameter.DeviceRecoverParameter.SelectedCategorys.Clear();
            StringBuilder categoryStringBuilder = new StringBuilder();
            foreach (var node in this.CategoryRoot.Child)
            {
                if (node.IsChecked == true)
                {
                    // Children are visited in the order they were added, and the string follows
                    // that order. If the checked children have CategoryType values A and B, the
                    // builder holds "A,B," and the Remove call below drops the trailing comma to
                    // leave "A,B".
                    categoryStringBuilder.Append($"{ (node as DataCategoryBase).CategoryType},");
                    recoverParameter.DeviceRecoverParameter.SelectedCategorys.Add(node as DataCategoryBase);
                }
                
            }
            recoverParameter.TrackingSelectedCategoryString = categoryStringBuilder.Remove(categoryStringBuilder.Length - 1, 1).ToString();
            ModuleParameter.SubmitAction(EventAction.DaraCategoryPageBtnNextClick, TrackingLableType.ClickDataCategory, new object[] { "Click", recoverParameter.TrackingSelectedCategoryString });
            // The next page is chosen by whether any device is connected at all, not by a
            // particular serial number.
            if(AndroidConnect.Instance.IsHasDevice)
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_AndroidConnectedGuide);
            else
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_AnalysisConnectTip);
        }
        private void CreateSupportDataItem()
        {
            // Builds the tree as an AppRoot node with one child per listed category. Each child is
            // checked and linked back to the root, and then the root itself is checked, so the
            // page starts with everything selected.
            this.CategoryRoot = new DataCategoryBase(DataCategory.AppRoot, false);
            this.CategoryRoot.CheckChangedEvent += CategoryRoot_CheckChangedEvent;
            List<DataCategory> ds = new List<DataCategory>()
            {
                DataCategory.PhoneBook,
                DataCategory.SMS,
                DataCategory.Gallery,
                DataCategory.Installed,
                DataCategory.ScreenShot,
                DataCategory.Note,
                DataCategory.CallLog,
                DataCategory.Calendar,
                DataCategory.WhatsApp,
                DataCategory.Others,
                DataCategory.KeyFolder,
                DataCategory.Ringtone,
                DataCategory.Document,

            };
            foreach (var node in ds)
            {
                var data = new DataCategoryBase(node, false);
                data.Parent = this.CategoryRoot;
                data.IsAsChildren = true;
                data.IsChecked = true;
                data.RegistCheckedChangedEvent(this.OnCheckedChanged);
                this.CategoryRoot.Child.Add(data);
            }
            this.CategoryRoot.IsChecked = true;
            this.CategoryRoot.RegistCheckChangedEvent();
        }

        /// <summary>
        /// Runs for a check change on any child. Next is disabled only when the root reports false;
        /// any other value enables it.
        /// </summary>
        private void OnCheckedChanged(DataItemBase obj)
        {
            if (this.CategoryRoot.IsChecked == false)
                this.IsNextButtonEnabled = false;
            else
                this.IsNextButtonEnabled = true;
        }

        /// <summary>
        /// Handler for the root's own check change. OnNavigatedTo also calls it directly with the
        /// root as the data. It applies the same rule as OnCheckedChanged.
        /// </summary>
        private void CategoryRoot_CheckChangedEvent(Base.Model.SelectionChagedArg obj)
        {
            if (this.CategoryRoot.IsChecked == false)
                this.IsNextButtonEnabled = false;
            else
                this.IsNextButtonEnabled = true;
        }
    }
}
