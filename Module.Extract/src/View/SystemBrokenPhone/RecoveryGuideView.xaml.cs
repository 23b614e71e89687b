using System.Windows.Controls;
using Module.Base.ViewModel.CommonControl.Guide;

namespace Module.Extract.View.SystemBrokenPhone
{
    public partial class RecoveryGuideView : UserControl
    {
        public RecoveryGuideView()
        {
            InitializeComponent();
            Loaded += (s, e) => (DataContext as EnterRecoveryViewModel)?.CommandLoaded.Execute(null);
        }
    }
}
