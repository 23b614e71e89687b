using System.Windows;
using System.Windows.Controls;

namespace Project.Shell.View.AndroidGuide
{
    /// <summary>
    /// The guide to the phone's file transfer (MTP) mode: three pictures and the scan-only button (MTPViewModel).
    /// </summary>
    public partial class MTPView : UserControl
    {
        public MTPView()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as ViewModel.AndroidGuide.MTPViewModel)?.LoadedCommand.Execute(e);
        }
    }
}
