using System.Windows.Controls;

namespace Module.Clean.View
{
    public partial class CleanHomeView : UserControl
    {
        public CleanHomeView()
        {
            InitializeComponent();
        }
    }
}
