using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// The installed apps of the phone, each checkable.
    /// </summary>
    public partial class DisplayedApkView : UserControl
    {
        public DisplayedApkView()
        {
            InitializeComponent();
        }
    }
}
