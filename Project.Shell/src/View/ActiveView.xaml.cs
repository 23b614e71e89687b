/*
 * Code-behind for a user control that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Project.Shell.View
{
    public partial class ActiveView : UserControl
    {
        public ActiveView()
        {
            InitializeComponent();
        }
    }
}
