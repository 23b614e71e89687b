using System.Windows.Controls;

namespace Project.Shell.View
{
    /// <summary>
    /// The home page: one button per feature and its unlock badge, bound to MainViewModel.
    /// </summary>
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
