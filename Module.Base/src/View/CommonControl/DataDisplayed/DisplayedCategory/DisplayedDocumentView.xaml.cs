/*
 * Code-behind that only loads the document display's XAML and adds no behaviour of its own.
 */
using System.Windows.Controls;
using Utilities;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedDocumentView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedDocumentView : UserControl
    {
        public DisplayedDocumentView()
        {
            InitializeComponent();
        }
    }
}
