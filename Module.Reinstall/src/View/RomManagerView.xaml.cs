/*
 * Code-behind for the ROM manager page that only loads its XAML layout.
 */
using Module.Reinstall.ViewModel;
using System.Windows.Controls;

namespace Module.Reinstall.View
{
    /// <summary>
    /// RomManagerView.xaml 的交互逻辑
    /// </summary>
    public partial class RomManagerView : UserControl
    {
        public RomManagerView()
        {
            InitializeComponent();
        }
    }
}
