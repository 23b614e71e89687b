using System.Windows.Controls;

namespace Module.Base.View.DialogWindow.Permission.Android
{
    /// <summary>
    /// Checks that the phone-side app holds its permissions; until it does, the user grants them on the phone and checks again.
    /// </summary>
    public partial class CheckPermissionView : UserControl
    {
        public CheckPermissionView()
        {
            InitializeComponent();
        }
    }
}
