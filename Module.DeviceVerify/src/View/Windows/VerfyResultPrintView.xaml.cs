using System.Windows;
using System.Windows.Controls;
using Module.DeviceVerify.ViewModel.Windwos;

namespace Module.DeviceVerify.View.Windows
{
    public partial class VerfyResultPrintView : UserControl
    {
        public VerfyResultPrintView()
        {
            InitializeComponent();
        }

        /// <summary>Hands the Loaded event to the view model, which renders this view into the report image.</summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as VerfyResultPrintViewModel)?.CommandLoaded.Execute(e);
        }
    }
}
