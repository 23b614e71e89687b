using System.Windows.Controls;

namespace Module.Base.View.CommonControl.Guide
{
    /// <summary>
    /// The guide to wiping the phone in recovery mode; the step guide for its brand shows in the content region.
    /// </summary>
    public partial class WipeRecoveryView : UserControl
    {
        public WipeRecoveryView()
        {
            InitializeComponent();
        }
    }
}
