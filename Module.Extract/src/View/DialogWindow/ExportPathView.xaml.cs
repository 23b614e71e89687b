using System.Windows.Controls;

namespace Module.Extract.View.DialogWindow
{
    public partial class ExportPathView : UserControl
    {
        public ExportPathView()
        {
            InitializeComponent();
        }
    }
}
