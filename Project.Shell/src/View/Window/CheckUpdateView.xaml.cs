using System.Windows.Controls;

namespace Project.Shell.View.Window
{
    /// <summary>
    /// The update check: its result, the release notes and the update, skip and remind buttons (CheckUpdateViewModel).
    /// </summary>
    public partial class CheckUpdateView : UserControl
    {
        public CheckUpdateView()
        {
            InitializeComponent();
        }
    }
}
