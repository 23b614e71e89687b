/*
 * Entry page for repairing a broken phone: the user picks which data categories to keep from a
 * fixed checkbox tree, and Next passes the choice on toward the Samsung recovery guide. The tree
 * is built once per instance with every category checked. Each visit attaches that same tree to a
 * new phoneParameter, so earlier choices stay and later pages read the checks from it. Check
 * changes on the root or on any child recompute IsNextButtonEnabled. Next stores the checked
 * categories as a comma-separated SelectedTypeString, checks the USB and device brand state, and
 * navigates with a GuideParameter.
 */
#region using
using Module.Base.Enums;
using Module.Base.Model;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.ViewModel.CommonControl.Guide;
using Prism.Commands;
using Prism.Events;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Project.Enums.Data;
using Project.Events.FunctionButton;
using Service.Android.Connection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Utilities;
using Utilities.WPF.UI;
using System.Windows.Controls;
using Prism.Regions;
using System.Windows;
using Project.Events;
using Core.Tracing.Enum;
using Project.AndroidData.Connect;
using Module.Extract.Model;

#endregion

namespace Module.Extract.ViewModel.SystemBrokenPhone
{
    public class PhoneBreakHomeViewModel : GuideViewModelBase
    {
        #region property
        
        /// <summary>
        /// Root of the category tree; this same instance is given to phoneParameter.CategoryRoot on
        /// each visit.
        /// </summary>
        private DataCategoryBase categoryRoot;
        public DataCategoryBase CategoryRoot
        {
            get {
                return categoryRoot;
            }
            set
            {
                SetProperty(ref categoryRoot, value);
            }
        }



        private bool isNextButtonEnabled;
        public bool IsNextButtonEnabled
        {
            get { return isNextButtonEnabled; }
            set
            {
                SetProperty(ref isNextButtonEnabled, value);
            }
        }

        /// <summary>
        /// Clickable help text rebuilt on each navigation; its link opens the Samsung disaster
        /// recovery help dialog.
        /// </summary>
        private TextBlock _furtherSupportText;
        public TextBlock FurtherSupportText
        {
            get { return _furtherSupportText; }
            set { SetProperty(ref _furtherSupportText, value); }
        }


        #endregion
        #region Method
        public PhoneBreakHomeViewModel()
        {
            CommandNext = new DelegateCommand(OnCommandNext);
            // The tree is built in the constructor, so it exists before OnNavigatedTo hands it on.
            CreateSupportDataItem();
        }

        public DelegateCommand CommandNext { get; }

        private void OnCommandNext()
        {
            StringBuilder builder = new StringBuilder();
            // Relies on at least one checked child, as an enabled Next button implies; only then
            // is there a trailing comma for the step below to remove.
            foreach (DataItemBase t in CategoryRoot.Child)
            {
                if (t.IsChecked == true)
                {
                    builder.Append(String.Format("{0},", ((DataCategoryBase)t).CategoryType));
                }
            }
            // Drops the trailing comma. If the checked types print as A and B, the builder holds
            // "A,B," and the result is "A,B".
            string selectedtype = builder.ToString().Remove(builder.Length - 1, 1);
            (ModuleParameter as ExtractModuleParameter).SelectedTypeString = selectedtype;
            // The same string is stored for later pages, which attach it to their own tracking
            // actions.
            ModuleParameter.SubmitAction(EventAction.SelectedDataType,TrackingLableType.SelectedDataType, "Click",selectedtype);
            if (!AndroidConnect.Instance.IsHasUsbDevice)
            {
                OpenDialogWindow(DialogWindowName.Select_Usb_Debug_Dialog_For_Repairsystem);
            }
            // A non-Samsung device stops the flow here with an error message, and no navigation
            // happens.
            if (AndroidConnect.Instance.IsHasNotSamsungDevice)
            {
                OpenConfirmationWindow(GetResourceValue("Bypass_Error_Message_Device"), ConfirmWindowButtonType.YesOnly);
                return;
            }

            // Tells the recovery guide which region and view come before it and that the brand is
            // Samsung; the brand page's back action builds the same parameter.
            GuideParameter guideParameter = new GuideParameter();
            guideParameter.PreRegionName = NavigationConstant.ExtractSwitchFunctionRegion;
            guideParameter.PreViewName = NavigationName.Extract_Connect_Android;
            guideParameter.BrandEnum = BrandEnum.Samsung;

            AddNavigateParameter(NavigationParameter.MyParameter, guideParameter);

            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Enter_System_Recover);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            ModuleParameter.NavigationBarVM.IsShowHomeButton = true;
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;
            (ModuleParameter as ExtractModuleParameter).phoneParameter = new Model.Phone.PhoneParameter();
            (ModuleParameter as ExtractModuleParameter).phoneParameter.CategoryRoot = categoryRoot;
            ModuleParameter.SubmitAction(EventAction.RepairSystemEnterPageView);
            // Next is disabled first, then recomputed from the root's current state by calling the
            // root handler directly. This makes the button match a tree that may still hold
            // choices from an earlier visit.
            IsNextButtonEnabled = false;
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(true);
            CategoryRoot_CheckChangedEvent(new SelectionChagedArg()
            {
                Data = categoryRoot
            });
            FurtherSupportText = UITool.CreateClickTextBlock(GetResourceValue("PhoneBreak_Note_Tip2"),
                                                            GetBrushValue("Brush_Foreground_Explian"),
                                                            "XXXX",
                                                            GetResourceValue("PhoneBreak_Note_Link"),
                                                            new DelegateCommand(() =>
                                                            {
                                                                OpenDialogWindow(DialogWindowName.SamsungDisasterRecoveryHelpDialog);
                                                            }),
                                                            "StyleFontButton");
        }

        private void CreateSupportDataItem()
        {
            CategoryRoot = new DataCategoryBase(DataCategory.DataRoot, false);
            CategoryRoot.CheckChangedEvent += CategoryRoot_CheckChangedEvent;
            // Thirteen categories are offered. Changing this list changes both CategoryRoot.Child
            // and what SelectedTypeString can contain.
            List<DataCategory> list = new List<DataCategory>()
            {
                DataCategory.Contacts,
                DataCategory.Message,
                DataCategory.SDALL,
                DataCategory.Backup_Setting,
                DataCategory.Backup_RecoverySecureTime,
                DataCategory.Backup_Contact,
                DataCategory.Backup_Government,
                DataCategory.Backup_ContactAll,
                DataCategory.Backup_Quickstep,
                DataCategory.Photo,
                DataCategory.Backup_WhatsApp,
                DataCategory.Backup_Calllog,
                DataCategory.Backup_Calendar
            };
            foreach (DataCategory item in list)
            {
                DataCategoryBase item1 = new DataCategoryBase(item, false);
                item1.Parent = CategoryRoot;
                item1.IsAsChildren = true;
                item1.IsChecked = true;//全部设为选中
                // Each child reports its own check changes to OnCheckedChanged.
                item1.RegistCheckedChangedEvent(OnCheckedChanged);
                CategoryRoot.Child.Add(item1);
            }
            CategoryRoot.IsChecked = true;//全部设为选中
            // The root's event registration is made only after all children are added and every
            // check is set.
            CategoryRoot.RegistCheckChangedEvent();
        }
        private void CategoryRoot_CheckChangedEvent(SelectionChagedArg obj)
        {
            // Next stays enabled unless the root reports false, so a partly checked root whose
            // state is not false still enables it.
            IsNextButtonEnabled = obj.Data.IsChecked != false;
        }

        private void OnCheckedChanged(DataItemBase obj)
        {
            // Recomputed from all children on every single change; one checked child out of the
            // thirteen is enough.
            IsNextButtonEnabled = CategoryRoot.Child.Any(j => j.IsChecked == true);
        }
        #endregion

    }
}
