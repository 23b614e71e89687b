using System.Windows.Controls;

namespace Module.Base.View.DialogWindow.Permission.Android
{
    /// <summary>
    /// Asks the user to allow root access on the phone.
    /// </summary>
    public partial class RequestSuperuserView : UserControl
    {
        public RequestSuperuserView()
        {
            InitializeComponent();
        }
    }
}
