using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// The books found on the phone, each checkable.
    /// </summary>
    public partial class DisplayedBooksView : UserControl
    {
        public DisplayedBooksView()
        {
            InitializeComponent();
        }
    }
}
