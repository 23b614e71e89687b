/*
 * Code-behind for a WPF user control; its constructor just loads the XAML layout, with no further
 * code.
 */
using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup.WhatsApp
{
    /// <summary>
    /// WhatsAppDataListView.xaml 的交互逻辑
    /// </summary>
    public partial class WhatsAppDataListView : UserControl
    {
        public WhatsAppDataListView()
        {
            InitializeComponent();
        }
    }
}
