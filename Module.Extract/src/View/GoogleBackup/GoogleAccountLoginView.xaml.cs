using Module.Extract.ViewModel.GoogleBackup;
using System.Windows;
using System.Windows.Controls;

namespace Module.Extract.View.GoogleBackup
{
    /// <summary>
    /// GoogleAccountLoginView.xaml 的交互逻辑
    /// </summary>
    public partial class GoogleAccountLoginView : UserControl
    {
        /// <summary>
        /// Only InitializeComponent runs here, so any logic for this login page lives in its bound
        /// view model.
        /// </summary>
        public GoogleAccountLoginView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A PasswordBox does not bind, so its text is handed to the view model at sign-in.
        /// </summary>
        private void OnLogin(object sender, RoutedEventArgs e)
        {
            if (DataContext is GoogleAccountLoginViewModel vm)
            {
                vm.Password = PasswordInput.Password;
                vm.LoginCommand.Execute(null);
            }
        }
    }
}
