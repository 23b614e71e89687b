using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// The cache files of the apps, each checkable.
    /// </summary>
    public partial class DisplayedCacheView : UserControl
    {
        public DisplayedCacheView()
        {
            InitializeComponent();
        }
    }
}
