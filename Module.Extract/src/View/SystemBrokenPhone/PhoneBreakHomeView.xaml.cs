using System.Windows.Controls;

namespace Module.Extract.View.SystemBrokenPhone
{
    public partial class PhoneBreakHomeView : UserControl
    {
        public PhoneBreakHomeView()
        {
            InitializeComponent();
        }
    }
}
