using System.Windows.Controls;

namespace Module.Recover.View.Windows
{
    public partial class SDCardNotSupportView : UserControl
    {
        public SDCardNotSupportView()
        {
            InitializeComponent();
        }
    }
}
