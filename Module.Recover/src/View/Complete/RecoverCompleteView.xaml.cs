using System.Windows.Controls;

namespace Module.Recover.View.Complete
{
    public partial class RecoverCompleteView : UserControl
    {
        public RecoverCompleteView()
        {
            InitializeComponent();
        }
    }
}
