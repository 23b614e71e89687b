using System.Windows.Controls;

namespace Module.Clean.View
{
    public partial class DataDisplayView : UserControl
    {
        public DataDisplayView()
        {
            InitializeComponent();
        }
    }
}
