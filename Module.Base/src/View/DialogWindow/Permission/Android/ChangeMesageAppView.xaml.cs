/*
 * Code-behind for a dialog view that matches its height to its content panel each time that panel
 * is resized.
 */
using System.Windows;
using System.Windows.Controls;

namespace Module.Base.View.DialogWindow.Permission.Android
{
    /// <summary>
    /// Interaction logic for ChangeMesageAppView.xaml
    /// </summary>
    public partial class ChangeMesageAppView : UserControl
    {
        public ChangeMesageAppView()
        {
            InitializeComponent();
        }

        private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The view takes the panel's new height exactly, with no margins added, so the dialog
            // fits its content.
            this.Height = e.NewSize.Height;
        }
    }
}
