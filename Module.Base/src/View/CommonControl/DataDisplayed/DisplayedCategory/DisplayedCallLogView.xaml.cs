/*
 * Code-behind that only loads the call-log display's XAML; it adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedCallLogView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedCallLogView : UserControl
    {
        public DisplayedCallLogView()
        {
            InitializeComponent();
        }
    }
}
