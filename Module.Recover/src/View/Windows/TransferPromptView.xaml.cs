using System.Windows.Controls;

namespace Module.Recover.View.Windows
{
    public partial class TransferPromptView : UserControl
    {
        public TransferPromptView()
        {
            InitializeComponent();
        }
    }
}
