/*
 * Adds nothing to DisplayedCategoryBase; its items, layout and navigation handling are all
 * inherited.
 */
using Project.Enums.Data;
using Prism.Commands;
using Project.Enums.Control;

namespace Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory
{
    public class DisplayedContactViewModel : DisplayedCategoryBase
    {
        public DisplayedContactViewModel()
        {

        }
    }
}
