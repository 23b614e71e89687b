using System.Windows.Controls;

namespace Project.Shell.View.Window
{
    /// <summary>
    /// The export settings: a format per data category, the disclaimer, the export folder (ExportFomatViewModel).
    /// </summary>
    public partial class ExportFomatView : UserControl
    {
        public ExportFomatView()
        {
            InitializeComponent();
        }
    }
}
