/*
 * Code-behind for a WPF user control whose constructor just builds the XAML layout; it adds no
 * logic or event handling.
 */
using Module.Extract.Resource.Control;
using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup
{
    /// <summary>
    /// GoogleBackupHomeView.xaml 的交互逻辑
    /// </summary>
    public partial class GoogleBackupHomeView : UserControl
    {
        public GoogleBackupHomeView()
        {
            InitializeComponent();
        }
    }
}
