using System.Windows;

namespace Project.Shell.View.Window
{
    /// <summary>
    /// The monthly notice window that MainWindowViewModel shows over the main window; OK closes it.
    /// </summary>
    public partial class UpdateAdvertiseWindow : System.Windows.Window
    {
        public UpdateAdvertiseWindow()
        {
            InitializeComponent();
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
