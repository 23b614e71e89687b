using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup
{
    public partial class ExtractTransferView : UserControl
    {
        public ExtractTransferView()
        {
            InitializeComponent();
        }
    }
}
