using System.Windows.Controls;

namespace Module.Extract.View.SystemBrokenPhone
{
    public partial class DownloadAndroidRomCompleteView : UserControl
    {
        public DownloadAndroidRomCompleteView()
        {
            InitializeComponent();
        }
    }
}
