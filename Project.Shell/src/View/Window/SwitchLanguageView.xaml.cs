using System.Windows.Controls;

namespace Project.Shell.View.Window
{
    /// <summary>
    /// The language list with the current language selected, and save (SwitchLanguageViewModel).
    /// </summary>
    public partial class SwitchLanguageView : UserControl
    {
        public SwitchLanguageView()
        {
            InitializeComponent();
        }
    }
}
