using System.Windows.Controls;

namespace Project.Shell.View.Window
{
    /// <summary>
    /// The update download: its progress, retry after a failure, and the install that hands the package to Update.exe (UpdateViewModel).
    /// </summary>
    public partial class UpdateView : UserControl
    {
        public UpdateView()
        {
            InitializeComponent();
        }
    }
}
