/*
 * Base view model for the per-category data views. On navigation it takes a DataDisplayedViewModel
 * from the navigation parameters, copies its layout settings and items, and then mirrors some of
 * its later changes. DataItems is refilled whenever the source raises DataItemsChangedEvent.
 * SelectedItem and IsShowGridView follow the source's PropertyChanged notifications.
 * OnNavigatedFrom detaches both handlers, and going back is passed to the source before the base
 * class handles it.
 */
using Module.Base.Model.DataDisplayed;
using Module.Base.ViewModel.Module;
using Project.Enums.Control;
using Prism.Commands;
using Prism.Regions;
using System.Collections.ObjectModel;

namespace Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory
{
    public class DisplayedCategoryBase : ModuleBase
    {
        #region Property    

        /// <summary>
        /// Assigned only in OnNavigatedTo. OnNavigatedFrom and OnGoBackEvent dereference it, so
        /// both expect a navigation to this view to have happened first.
        /// </summary>
        private DataDisplayedViewModel dataDisplayedVM;
        /// <summary>
        /// 显示数据界面的VM
        /// </summary>
        public DataDisplayedViewModel DataDisplayedVM
        {
            get => dataDisplayedVM;
            set
            {
                SetProperty(ref dataDisplayedVM, value);
            }
        }

        private DataCategoryBase selectedCategory;
        /// <summary>
        /// 当前选中的分类
        /// </summary>
        public DataCategoryBase SelectedCategory
        {
            get => selectedCategory;
            set
            {
                SetProperty(ref selectedCategory, value);
            }
        }

        private DataItemBase selectedItem;
        /// <summary>
        /// 选中的Item
        /// </summary>
        public DataItemBase SelectedItem
        {
            get => selectedItem;
            set
            {
                SetProperty(ref selectedItem, value);
            }
        }

        /// <summary>
        /// The default of 110 holds only until OnNavigatedTo copies the source's value. Later width
        /// or height changes in the source are not followed, because the PropertyChanged handler
        /// ignores them.
        /// </summary>
        private double itemWidth = 110;
        public double ItemWidth
        {
            get => itemWidth;
            set
            {
                SetProperty(ref itemWidth, value);
            }
        }

        private double itemHeight = 110;
        public double ItemHeight
        {
            get => itemHeight;
            set
            {
                SetProperty(ref itemHeight, value);
            }
        }

        private bool isShowGridView = true;
        public bool IsShowGridView
        {
            get => isShowGridView;
            set
            {
                SetProperty(ref isShowGridView, value);
            }
        }

        /// <summary>
        /// 数据区域（各类型数据的View）绑定到的属性
        /// </summary>
        public ObservableCollection<DataItemBase> DataItems { get; private set; }

        /// <summary>
        /// 滚动条滑动事件
        /// </summary>
        public DelegateCommand<object> ScrollChangedEvent { get; set; }
        #endregion

        #region Constructor

        public DisplayedCategoryBase()
        {
            // Created once and refilled in place, so bindings to this collection stay valid across
            // updates.
            DataItems = new ObservableCollection<DataItemBase>();
        }
        #endregion

        #region ModuleBase

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Detaching stops the source from updating this view model after it leaves the region.
            // It also stops a later OnNavigatedTo from attaching the same handlers a second time.
            DataDisplayedVM.DataItemsChangedEvent -= DataDisplayedVM_DataItemsChangedEvent;
            DataDisplayedVM.PropertyChanged -= DataDisplayed_PropertyChanged;
            base.OnNavigatedFrom(navigationContext);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Every following line dereferences this value, so the navigation parameters must
            // carry it.
            DataDisplayedVM = GetNavigateParameterValue<DataDisplayedViewModel>(NavigationParameter.DataDisplayedVM);

            DataDisplayedVM.DataItemsChangedEvent += DataDisplayedVM_DataItemsChangedEvent;
            DataDisplayedVM.PropertyChanged += DataDisplayed_PropertyChanged;

            // Copied once; SelectedCategory is not mirrored afterwards.
            SelectedCategory = DataDisplayedVM.SelectedCategory;
            IsShowGridView = DataDisplayedVM.IsShowGridView;
            ItemWidth = DataDisplayedVM.ItemWidth;
            ItemHeight = DataDisplayedVM.ItemHeight;
            // The command object is shared, so scroll changes in this view reach the source view
            // model.
            ScrollChangedEvent = DataDisplayedVM.ScrollChangedEvent;
            // Called directly so the current items appear without waiting for the next change
            // event.
            DataDisplayedVM_DataItemsChangedEvent();
        }
        #endregion

        #region Method Event
        /// <summary>
        /// 添加新的数据
        /// </summary>
        private void DataDisplayedVM_DataItemsChangedEvent()
        {
            // The whole list is replaced on each event, not merged. For example, a source holding
            // 3 items after holding 5 leaves exactly 3 here.
            DataItems.Clear();
            DataItems.AddRange(DataDisplayedVM.DataItems);
        }

        /// <summary>
        /// 属性改变
        /// </summary>
        private void DataDisplayed_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // "SelectedItem" is matched as a literal against the source's property name. The
                // IsShowGridView case can use nameof because this class has a property with the
                // same name.
                case "SelectedItem":
                    SelectedItem = DataDisplayedVM.SelectedItem;
                    break;
                case nameof(IsShowGridView):
                    IsShowGridView = DataDisplayedVM.IsShowGridView;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The source handles going back first, then ModuleBase runs its own handling.
        /// </summary>
        public override void OnGoBackEvent()
        {
            DataDisplayedVM.OnGoBackEvent();
            base.OnGoBackEvent();
        }
        #endregion
    }
}
