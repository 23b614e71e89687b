using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup.GoogleCloud
{
    public partial class GoogleCloudDetailView : UserControl
    {
        public GoogleCloudDetailView()
        {
            InitializeComponent();
        }
    }
}
