/*
 * Adds nothing to DisplayedCategoryBase; items, layout and navigation are inherited.
 */
using Project.Enums.Data;

namespace Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory
{
    public class DisplayedBooksViewModel : DisplayedCategoryBase
    {
        public DisplayedBooksViewModel()
        {

        }
    }
}
