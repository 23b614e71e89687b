using System.Windows.Controls;

namespace Module.Clean.View
{
    public partial class CleanCompleteView : UserControl
    {
        public CleanCompleteView()
        {
            InitializeComponent();
        }
    }
}
