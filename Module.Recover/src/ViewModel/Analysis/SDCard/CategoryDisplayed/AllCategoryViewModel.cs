/*
 * Exposes a bindable collection of display data items for a category view. Only this class can
 * assign the collection, and the constructor leaves it unassigned.
 */
namespace Module.Recover.ViewModel.Analysis.SDCard.CategoryDisplayed
{
    using Module.Base.Model.DataDisplayed;
    using Module.Base.ViewModel.Module;
    using System.Collections.ObjectModel;

    /// <summary>
    /// 所有类型的ViewModel
    /// </summary>
    public class AllCategoryViewModel : ModuleBase
    {
        /// <summary>
        /// 显示的数据集合
        /// </summary>
        public ObservableCollection<DataItemBase> DataItems
        {
            get;
            private set;
        }

        public AllCategoryViewModel()
        {
        }
    }
}
