using System.Windows.Controls;

namespace Module.Extract.View.SIMCard
{
    public partial class SIMCardMainView : UserControl
    {
        public SIMCardMainView()
        {
            InitializeComponent();
        }
    }
}
