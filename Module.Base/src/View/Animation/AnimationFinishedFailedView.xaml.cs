using System.Windows.Controls;

namespace Module.Base.View.Animation
{
    /// <summary>
    /// The mark of a finished transfer that failed.
    /// </summary>
    public partial class AnimationFinishedFailedView : UserControl
    {
        public AnimationFinishedFailedView()
        {
            InitializeComponent();
        }
    }
}
