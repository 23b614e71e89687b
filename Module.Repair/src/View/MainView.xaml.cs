using System.Windows.Controls;
using Module.Base.ViewModel.CommonControl;

namespace Module.Repair.View
{
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
            // The page starts its flow once shown.
            Loaded += (s, e) => (DataContext as NavigationBarViewModel)?.CommandLoaded.Execute(null);
        }
    }
}
