/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to build the
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup
{
    /// <summary>
    /// GoogleAccountLoginView.xaml 的交互逻辑
    /// </summary>
    public partial class GoogleAccountLoginView : UserControl
    {
        public GoogleAccountLoginView()
        {
            InitializeComponent();
        }
    }
}
