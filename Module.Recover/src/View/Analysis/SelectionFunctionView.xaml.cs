/*
 * Slides the PART_BD highlight sideways to sit under the hovered radio button, and returns it to
 * the checked button when the mouse leaves. _lastCkecked holds the checked button: Loaded snaps
 * the highlight there and Checked updates it. Animation turns a button's X offset relative to
 * PART_P1 into a one-keyframe storyboard on PART_BD's RenderTransform.X.
 */
using CustomControls.Controls.IElement;
using Module.Recover.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Module.Recover.View.Analysis
{
    /// <summary>
    /// SelectionFunctionView.xaml 的互動邏輯
    /// </summary>
    public partial class SelectionFunctionView : UserControl
    {
        public SelectionFunctionView()
        {
            InitializeComponent();
        }

        RadioButton _lastCkecked;
        private void IRadioButtonBase_Loaded(object sender, RoutedEventArgs e)
        {
            var rb = (RadioButton)sender;

            if (rb?.IsChecked == true)
            {
                _lastCkecked = rb;
                // A time of 0 places the highlight at once, without sliding.
                Animation(_lastCkecked, 0);
            }
        }

        private void IRadioButtonBase_Checked(object sender, RoutedEventArgs e)
        {
            _lastCkecked = (RadioButton)sender;
        }

        private void IRadioButtonBase_MouseEnter(object sender, MouseEventArgs e)
        {
            Animation(sender);
        }

        private void IRadioButtonBase_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving any button sends the highlight back to the last checked one, not to the one
            // just left.
            Animation(_lastCkecked);
        }

        private void Animation(object sender, double time = 0.3)
        {
            // Before any button has been recorded as checked, the target is 0. After that, it is
            // the button's left edge in PART_P1's coordinates.
            var to = _lastCkecked != null ? ((RadioButton)sender).TranslatePoint(new Point(), PART_P1).X : 0;

            DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
            doubleAnimationUsingKeyFrames.KeyFrames.Add(new EasingDoubleKeyFrame() { KeyTime = System.TimeSpan.FromSeconds(time), Value = to });
            Storyboard.SetTarget(doubleAnimationUsingKeyFrames, PART_BD);
            Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("RenderTransform.X"));

            Storyboard storyboard = new Storyboard() { Children = { doubleAnimationUsingKeyFrames } };
            storyboard.Begin();
        }
    }
}
