/*
 * Offers a fixed list of thirteen data categories, all checked at start, for a quick recovery
 * scan. Check changes on the root or any child recompute whether Next is enabled. Next writes a
 * fresh DeviceRecoverParameter with the checked categories and a tracking string into the shared
 * module parameter. It then navigates to device selection if a device is connected, or to the
 * connect prompt otherwise.
 */
using Core.Tracing.Enum;
using Module.Base.Model;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.Module;
using Module.Recover.Enums;
using Module.Recover.Model;
using Module.Recover.Model.Device;
using Service.Android.Connection;
using Prism.Commands;
using Prism.Regions;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Project.Enums.Control;
using Project.Enums.Data;

namespace Module.Recover.ViewModel.Analysis.Quick
{
    /// <summary>
    /// QRMainViewModel
    /// </summary>
    public class QRMainViewModel : ModuleBase
    {
        /// <summary>
        /// 数据分类根节点
        /// </summary>
        public DataCategoryBase CategoryRoot { get; set; }

        /// <summary>
        /// Backing field for IsNextButtonEnabled. It is kept true while the root's check state is
        /// true or partly checked.
        /// </summary>
        bool isNextButtonEnabled;
        /// <summary>
        /// 下一个按钮是否可用
        /// </summary>
        public bool IsNextButtonEnabled
        {
            get { return isNextButtonEnabled; }
            set { SetProperty(ref isNextButtonEnabled, value); }
        }
        #region Commands

        /// <summary>
        /// 下一步按钮命令
        /// </summary>
        public DelegateCommand CommandNext { get; }

        #endregion

        #region CTOR

        /// <summary>
        /// 设置工具默认属性
        /// </summary>
        public QRMainViewModel()
        {
            CommandNext = new DelegateCommand(OnCommandNext);

            // The category tree is built in the constructor, so it exists before the first
            // navigation to this page.
            CreateSupportDataItem();
        }

        #endregion

        #region Command Handle

        /// <summary>
        /// 点击下一步按钮
        /// </summary>
        private void OnCommandNext()
        {
            // Does nothing unless at least one child is fully checked. This also guarantees the
            // tracking string below is not empty.
            if (CategoryRoot.Child.FirstOrDefault(p => p.IsChecked == true) == null)
            {
                return;
            }

            var recoverParameter = (RecoverModuleParameter)ModuleParameter;
            recoverParameter.FuntionType = FunctionType.Quick;

            // A new parameter with IsNeedReadData set makes the data page read the device once on
            // its next navigation. IsDeepRecover false selects the quick paths there.
            recoverParameter.DeviceRecoverParameter = new DeviceRecoverParameter
            {
                IsNeedReadData = true,
                IsDeepRecover = false
            };
            recoverParameter.DeviceRecoverParameter.SelectedCategorys.Clear();
            StringBuilder sb = new StringBuilder();

            foreach (var category in CategoryRoot.Child)
            {
                if (category.IsChecked == true)
                {
                    sb.Append(string.Format("{0},", ((DataCategoryBase)category).CategoryType));
                    recoverParameter.DeviceRecoverParameter.SelectedCategorys.Add((DataCategoryBase)category);
                }
            }

            // Drops the trailing comma. For example, "Photo,Message," becomes "Photo,Message". The
            // earlier check ensures at least one entry, so the Remove call has a character to
            // remove.
            recoverParameter.TrackingSelectedCategoryString = sb.Remove(sb.Length - 1, 1).ToString();

            ModuleParameter.SubmitAction(EventAction.Scan, TrackingLableType.OperateType, "Click", recoverParameter.TrackingSelectedCategoryString);

            // 跳之前验证下是否有连接设备
            if (AndroidConnect.Instance.IsHasDevice)
            {
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_SelectDevicePage);
            }
            else
            {
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_ConnectPromptPage);
            }
        }
        #endregion


        /// <summary>
        /// 模块界面跳转位置
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {

            base.OnNavigatedTo(navigationContext);

            ModuleParameter.SubmitAction(EventAction.GoToPage);

            // The back button is hidden on this entry page. Function buttons are re-enabled after
            // the data page disabled them.
            ModuleParameter.NavigationBarVM.IsShowBackButton = false;
            //测试规则：当进入手机恢复模块时，将首页和退出功能设为true
            GetEvent<Project.Events.FunctionButton.FunctionButtonEnabledChanged<bool>>().Publish(true);
        }

        private void CreateSupportDataItem()
        {
            CategoryRoot = new DataCategoryBase(DataCategory.All);
            CategoryRoot.CheckChangedEvent += CategoryRoot_CheckChangedEvent;

            // Each child starts checked and reports its own check changes to OnCheckedChanged. The
            // root is checked after the children are added, and then its own change event is
            // registered.
            foreach (var category in new List<DataCategory>{
                DataCategory.Photo,
                DataCategory.Video,
                DataCategory.Audio,
                DataCategory.Line,
                DataCategory.Message,
                DataCategory.WhatsApp,
                DataCategory.CallHistory,
                DataCategory.Contact,
                DataCategory.Voicemail,
                DataCategory.Document,
                DataCategory.App,
                DataCategory.Calendar,
                DataCategory.Memo
            })
            {
                var newDataCategory = new DataCategoryBase(category);
                newDataCategory.IsChecked = true;
                newDataCategory.IsAsChildren = true;
                newDataCategory.Parent = CategoryRoot;
                newDataCategory.RegistCheckedChangedEvent(OnCheckedChanged);

                CategoryRoot.Child.Add(newDataCategory);
            }
            CategoryRoot.IsChecked = true;
            CategoryRoot.RegistCheckChangedEvent();
        }

        /// <summary>
        /// IsChecked != false counts both fully and partly checked roots, so Next stays enabled
        /// while any category is selected.
        /// </summary>
        private void OnCheckedChanged(DataItemBase obj)
        {
            IsNextButtonEnabled = CategoryRoot.IsChecked != false;
        }

        private void CategoryRoot_CheckChangedEvent(SelectionChagedArg obj)
        {
            IsNextButtonEnabled = CategoryRoot.IsChecked != false;
        }
    }
}
