/*
 * Adds nothing to DisplayedCategoryBase; items, layout and navigation handling are inherited.
 */
using Project.Enums.Data;

namespace Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory
{
    public class DisplayedRuningAppViewModel : DisplayedCategoryBase
    {
        public DisplayedRuningAppViewModel()
        {

        }
    }
}
