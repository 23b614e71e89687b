using System.Windows.Controls;

namespace Module.Base.View.DialogWindow
{
    /// <summary>
    /// The items of the last transfer that failed, each with its reason.
    /// </summary>
    public partial class CheckReasonView : UserControl
    {
        public CheckReasonView()
        {
            InitializeComponent();
        }
    }
}
