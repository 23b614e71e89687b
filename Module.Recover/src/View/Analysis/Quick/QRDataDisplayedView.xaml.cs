using System.Windows.Controls;

namespace Module.Recover.View.Analysis.Quick
{
    public partial class QRDataDisplayedView : UserControl
    {
        public QRDataDisplayedView()
        {
            InitializeComponent();
        }
    }
}
