using System.Windows.Controls;

namespace Module.Extract.View.SystemBrokenPhone
{
    public partial class DownloadAndroidRomView : UserControl
    {
        public DownloadAndroidRomView()
        {
            InitializeComponent();
        }
    }
}
