using System.Windows;
using System.Windows.Controls;

namespace Module.Clean.View
{
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The navigation bar starts the flow (the home page in the region "Clean_MainView") once the region is
        /// in the visual tree.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as MainViewModel)?.CommandLoaded.Execute(null);
        }
    }
}
