using System.Windows.Controls;

namespace Module.Base.View.Animation
{
    /// <summary>
    /// The mark of a finished transfer that succeeded.
    /// </summary>
    public partial class AnimationFinishedSuccessView : UserControl
    {
        public AnimationFinishedSuccessView()
        {
            InitializeComponent();
        }
    }
}
