/*
 * Subclass of DisplayedCategoryBase with an empty constructor. Its items, layout and navigation
 * handling are all inherited.
 */
using CommonServiceLocator;
using Module.Base.Model.DataDisplayed;
using Project.Enums.Data;

namespace Module.Base.ViewModel.CommonControl.DataDisplayed.DisplayedCategory
{
    public class DisplayedAlbumPhotoViewModel : DisplayedCategoryBase
    {
        public DisplayedAlbumPhotoViewModel()
        {
        }
    }
}
