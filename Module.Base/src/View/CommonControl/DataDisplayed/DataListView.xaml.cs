using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed
{
    /// <summary>
    /// The list of a file category: a checkable name, then duration, date and size; the page that holds it sizes its columns.
    /// </summary>
    public partial class DataListView : UserControl
    {
        public DataListView()
        {
            InitializeComponent();
        }
    }
}
