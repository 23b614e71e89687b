using System.Windows.Controls;

namespace Module.Base.View.DialogWindow.Permission.Android
{
    /// <summary>
    /// Reports that root access was refused: OK goes on, Cancel stops.
    /// </summary>
    public partial class SuperuserRefusedView : UserControl
    {
        public SuperuserRefusedView()
        {
            InitializeComponent();
        }
    }
}
