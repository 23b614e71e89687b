using Module.Base.ViewModel.CommonControl;
using System.Windows;
using System.Windows.Controls;

namespace Module.Recover
{
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Once the module's region is in place, the navigation bar's loaded command opens the first page in it.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as NavigationBarViewModel)?.CommandLoaded.Execute(null);
        }
    }
}
