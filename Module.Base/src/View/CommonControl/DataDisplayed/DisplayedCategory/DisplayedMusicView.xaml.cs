/*
 * Code-behind that only loads the music display's XAML; it adds no behaviour of its own.
 */
using System.Windows.Controls;
using Utilities;

namespace Module.Base.View.CommonControl.DataDisplayed.DisplayedCategory
{
    /// <summary>
    /// DisplayedMusicView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayedMusicView : UserControl
    {
        public DisplayedMusicView()
        {
            InitializeComponent();
        }
    }
}
