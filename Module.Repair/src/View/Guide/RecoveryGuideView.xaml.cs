using System.Windows.Controls;
using Module.Base.ViewModel.CommonControl.Guide;

namespace Module.Repair.View.Guide
{
    public partial class RecoveryGuideView : UserControl
    {
        public RecoveryGuideView()
        {
            InitializeComponent();
            // The page starts its flow once shown.
            Loaded += (s, e) => (DataContext as EnterRecoveryViewModel)?.CommandLoaded.Execute(null);
        }
    }
}
