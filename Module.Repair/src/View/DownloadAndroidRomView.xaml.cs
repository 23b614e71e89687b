using System.Windows.Controls;

namespace Module.Repair.View
{
    public partial class DownloadAndroidRomView : UserControl
    {
        public DownloadAndroidRomView()
        {
            InitializeComponent();
        }
    }
}
