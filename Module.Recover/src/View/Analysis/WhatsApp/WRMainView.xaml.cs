using System.Windows.Controls;

namespace Module.Recover.View.Analysis.WhatsApp
{
    public partial class WRMainView : UserControl
    {
        public WRMainView()
        {
            InitializeComponent();
        }
    }
}
