using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup
{
    public partial class GoogleAuthView : UserControl
    {
        public GoogleAuthView()
        {
            InitializeComponent();
        }
    }
}
