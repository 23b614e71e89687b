using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup.GoogleCloud
{
    public partial class GoogleCloudView : UserControl
    {
        public GoogleCloudView()
        {
            InitializeComponent();
        }
    }
}
