using System.Windows.Controls;

namespace Module.Clean.View
{
    public partial class CleaningView : UserControl
    {
        public CleaningView()
        {
            InitializeComponent();
        }
    }
}
