/*
 * Code-behind that only loads the zip display's XAML; it adds no behaviour of its own.
 */
using System.Windows.Controls;
using Utilities;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedZipView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedZipView : UserControl
    {
        public DisplayedZipView()
        {
            InitializeComponent();
        }
    }
}
