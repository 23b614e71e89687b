using System.Windows.Controls;

namespace Project.Shell.View.Window
{
    /// <summary>
    /// About the program: its home page, overview and copyright (AboutViewModel).
    /// </summary>
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            InitializeComponent();
        }
    }
}
