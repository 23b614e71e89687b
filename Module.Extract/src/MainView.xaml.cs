/*
 * On load, executes the data context's loaded command when that context is a navigation bar view
 * model; any other context is skipped silently.
 */
using Module.Extract.View.SystemBrokenPhone;
using Module.Extract.ViewModel.SystemBrokenPhone;
using Prism.Services.Dialogs;
using System.Windows;

namespace Module.Extract
{
    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    partial class MainView
    {
        public MainView()
        {
            InitializeComponent();
            Loaded += (s, e) => (DataContext as Module.Base.ViewModel.CommonControl.NavigationBarViewModel)?.CommandLoaded.Execute(null);
        }
    }
}
