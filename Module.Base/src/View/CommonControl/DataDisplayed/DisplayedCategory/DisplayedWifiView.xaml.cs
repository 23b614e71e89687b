/*
 * Code-behind that only loads the WiFi display's XAML; it adds no behaviour of its own.
 */
using System.Windows.Controls;
using Utilities;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedWifiView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedWiFiView : UserControl
    {
        public DisplayedWiFiView()
        {
            InitializeComponent();
        }
    }
}
