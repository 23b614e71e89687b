using System.Windows.Controls;

namespace Module.Extract.View.DialogWindow
{
    public partial class SelectedDataConfirmView : UserControl
    {
        public SelectedDataConfirmView()
        {
            InitializeComponent();
        }
    }
}
