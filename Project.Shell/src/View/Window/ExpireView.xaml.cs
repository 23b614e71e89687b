using System.Windows.Controls;

namespace Project.Shell.View.Window
{
    /// <summary>
    /// The expiry notice: the tip and the buy button of ExpireViewModel.
    /// </summary>
    public partial class ExpireView : UserControl
    {
        public ExpireView()
        {
            InitializeComponent();
        }
    }
}
