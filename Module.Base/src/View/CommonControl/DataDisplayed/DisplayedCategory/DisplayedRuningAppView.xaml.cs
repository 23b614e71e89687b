/*
 * Code-behind that only loads the running-app display's XAML; it adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedRuningAppView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedRuningAppView : UserControl
    {
        public DisplayedRuningAppView()
        {
            InitializeComponent();
        }
    }
}
