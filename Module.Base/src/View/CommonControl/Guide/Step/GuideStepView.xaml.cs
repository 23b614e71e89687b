using System.Windows.Controls;

namespace Module.Base.View.CommonControl.Guide.Step
{
    /// <summary>
    /// The steps of one guide (download mode, recovery or wipe) for the brand and keys of the phone.
    /// </summary>
    public partial class GuideStepView : UserControl
    {
        public GuideStepView()
        {
            InitializeComponent();
        }
    }
}
