/*
 * Loads the video display's XAML and fixes the widths of LV's four columns, which total 794.
 */
using System.Windows.Controls;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedVideoView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedVideoView : UserControl
    {
        public DisplayedVideoView()
        {
            InitializeComponent();
            LV.Colum1.Width = 340;
            LV.Colum2.Width = 120;
            LV.Colum3.Width = 200;
            LV.Colum4.Width = 134;
        }
    }
}
