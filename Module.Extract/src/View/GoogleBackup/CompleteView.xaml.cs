using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup
{
    public partial class CompleteView : UserControl
    {
        public CompleteView()
        {
            InitializeComponent();
        }
    }
}
