using System.Windows.Controls;

namespace Module.Base.View.DialogWindow.Activation.Preferences
{
    /// <summary>
    /// The licence preferences: the orders of the account and the features of the chosen order, with activate and replace.
    /// </summary>
    public partial class PrefernecesView : UserControl
    {
        public PrefernecesView()
        {
            InitializeComponent();
        }
    }
}
