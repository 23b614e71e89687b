using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup.AndroidBackup
{
    public partial class AndroidBackupDeatilView : UserControl
    {
        public AndroidBackupDeatilView()
        {
            InitializeComponent();
        }
    }
}
