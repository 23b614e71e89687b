using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// The calendar events, by account: the account list and the checkable events of the selected one.
    /// </summary>
    public partial class DisplayedCalendarView : UserControl
    {
        public DisplayedCalendarView()
        {
            InitializeComponent();
        }
    }
}
