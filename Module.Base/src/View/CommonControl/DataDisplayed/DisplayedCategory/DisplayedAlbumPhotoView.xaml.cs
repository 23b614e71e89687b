using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// The photos of the albums: the album list, and the checkable photos of the selected album.
    /// </summary>
    public partial class DisplayedAlbumPhotoView : UserControl
    {
        public DisplayedAlbumPhotoView()
        {
            InitializeComponent();
        }
    }
}
