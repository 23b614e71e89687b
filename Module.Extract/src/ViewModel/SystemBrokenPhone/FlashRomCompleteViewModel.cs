/*
 * Ends the broken-phone flashing flow. On entry it picks success or failure texts from
 * ModuleParameter.IsTransferSuccess. The left button copies the user's checked data categories
 * into a fresh ExtendParameter and then waits on a named background thread for an Android device.
 * The wait polls AndroidConnect up to retryCount times, pausing between attempts. Its completion
 * callback returns to the main thread, clears the loading state and opens the connect guide view
 * if a device was found, or the connect wait view otherwise.
 */
#region using

using Module.Base.Model;
using Module.Base.Model.DataDisplayed;
using Module.Base.Utilities;
using Module.Base.View.Animation;
using Module.Base.ViewModel.Complete;
using Module.Extract.Model;
using Project.Enums.Control;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.Events.FunctionButton;
using Service.Android.Connection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Utilities;
using Utilities.ThreadInvoke;
using Module.Base.Model.Parameter;
using Project.Events;
using Core.Tracing.Enum;

#endregion

namespace Module.Extract.ViewModel.SystemBrokenPhone
{
    public class FlashRomCompleteViewModel : CompletedBaseViewModel
    {
        /// <summary>
        /// Attempts left for the device wait loop. Five attempts with 10 seconds of sleep each give
        /// at most about 50 seconds of waiting.
        /// </summary>
        private int retryCount = 5;
        public override void OnCommandLeftButton()
        {
            AddNavigateParameter(NavigationParameter.MyParameter, null);
            // Only direct children of the phone parameter's category tree whose IsChecked equals
            // true are taken.
            List<DataItemBase> list = (ModuleParameter as ExtractModuleParameter).phoneParameter.CategoryRoot.Child.Where(t => t.IsChecked == true).ToList();
            List<DataCategoryBase> selectList = new List<DataCategoryBase>();
            list.ForEach(t =>
            {
                // Each selection is rebuilt as a new unchecked DataCategoryBase that carries only
                // the item type, so the passed list is separate from the tree shown earlier.
                selectList.Add(new DataCategoryBase(t.ItemType, false));
            });
            ModuleParameter.ExtendParameter = new ExtendParameter();
            ModuleParameter.ExtendParameter.SelectedCategorys = selectList;
            ModuleParameter.ExtendParameter.IsFromExtractModule = true;
            ModuleParameter.SubmitAction(global::Core.Tracing.Enum.EventAction.RepairSystemTransferContinueClicked, TrackingLableType.SelectedDataType, "Click",((ExtractModuleParameter)ModuleParameter).SelectedTypeString);
            LeftLoading = true;
            FunctionInvoke.InvokeByThread(() =>
            {
                // The loop exits as soon as a device is known or the count reaches zero. For
                // example, a device appearing during the second sleep ends the loop after two
                // attempts, leaving retryCount at 3.
                while (!AndroidConnect.Instance.IsHasDevice && retryCount > 0)
                {
                    retryCount--;
                    AndroidConnect.Instance.GetFirstConnectDevice();
                    Thread.Sleep(10 * 1000);
                }
            }, "Wait_Flash_Connected_Thread", (error) => { }, (r) =>
            {
                // The completion callback is not on the UI thread, so the loading flag and the
                // navigation are moved onto the main thread here.
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    LeftLoading = false;
                    if (AndroidConnect.Instance.IsHasDevice)
                    {
                        RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_Flash_Rom_Connect_Guide);
                    }
                    else
                    {
                        RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_Flash_Rom_Connect_Wait);
                    }
                });
            });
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
            // Restores the full retry budget on every visit, because the left button's loop counts
            // it down.
            retryCount = 5;
            if (ModuleParameter.IsTransferSuccess)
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
            ShowNoContent = false;
            CompleteAnimation = new AnimationFinishedSuccessView();
        }


        public override void OnGoBackEvent()
        {
            RequestNavigate(NavigationConstant.ExtractSwitchFunctionRegion, NavigationName.Extract_Connect_Android);
        }
    }
}
