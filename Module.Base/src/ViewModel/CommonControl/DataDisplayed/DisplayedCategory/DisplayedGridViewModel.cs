/*
 * Adds nothing to DisplayedCategoryBase; its items, layout and navigation handling are inherited.
 */
using Module.Base.Model.DataDisplayed;
using Project.Enums.Data;

namespace Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory
{
    public class DisplayedGridViewModel : DisplayedCategoryBase
    {
        public DisplayedGridViewModel()
        {
        }
    }
}
