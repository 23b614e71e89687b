using System.Windows.Controls;

namespace Module.Recover.View.Analysis.Quick
{
    public partial class QRMainView : UserControl
    {
        public QRMainView()
        {
            InitializeComponent();
        }
    }
}
