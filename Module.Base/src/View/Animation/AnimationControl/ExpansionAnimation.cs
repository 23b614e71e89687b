/*
 * Scales the Border's content horizontally about its center, looping forever from From to To over
 * Time seconds and back again through AutoReverse. The storyboard is built on the first load,
 * paused on unload and resumed on the next load. A base-class parameter change reaches
 * ResetStoryboard through OnResetStoryBoard; it stops and discards the storyboard and builds a new
 * one.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Module.Base.View.Animation.AnimationControl
{
    /// <summary>
    /// 伸缩动画
    /// </summary>
    [Description("伸缩动画")]
    public class ExpansionAnimation : AnimationBase
    {
        public ExpansionAnimation()
        {
            Loaded += ExpansionBar_Loaded;
            Unloaded += ExpansionBar_Unloaded;
            // A centered origin makes the content grow and shrink symmetrically about its middle.
            RenderTransformOrigin = new Point(0.5, 0.5);
            // ScaleX takes From as it is at construction, which is the default 1.0; values set
            // later take effect when the storyboard starts.
            RenderTransform = new ScaleTransform { ScaleX = From };
        }

        private void ExpansionBar_Unloaded(object sender, RoutedEventArgs e)
        {
            _storyboard?.Pause(this);
        }

        private void ExpansionBar_Loaded(object sender, RoutedEventArgs e)
        {
            Animation();
        }

        public void ResetStoryboard()
        {
            // Stopping first removes the old storyboard's effect on this element before a
            // replacement is built.
            _storyboard?.Stop(this);
            _storyboard = null;
            Animation();
        }

        private void Animation()
        {
            if (_storyboard == null)
            {
                // Key times start again at 0. Example: From 1, To 0.5 and Time 2 give frames at 0
                // s (1) and 2 s (0.5), so the width halves in 2 s and grows back over the next 2
                // s.
                _currentTime = 0;
                _storyboard = new Storyboard
                {
                    RepeatBehavior = RepeatBehavior.Forever,
                    FillBehavior = FillBehavior.HoldEnd,
                    AutoReverse = true
                };

                var sb = new DoubleAnimationUsingKeyFrames();
                _storyboard.Children.Add(sb);

                sb.KeyFrames.Add(CreateDoubleKeyFrame(0, From));
                sb.KeyFrames.Add(CreateDoubleKeyFrame(Time, To));

                Storyboard.SetTarget(this, sb);
                Storyboard.SetTargetProperty(sb, new PropertyPath("RenderTransform.ScaleX"));
                // The controllable begin (last argument true) is what lets the Pause, Resume and
                // Stop calls that pass this act on the storyboard.
                _storyboard.Begin(this, HandoffBehavior.Compose, true);
                return;
            }
            // When the storyboard already exists, it is resumed after an unload pause instead of
            // being rebuilt.
            _storyboard.Resume(this);
        }

        public override void OnResetStoryBoard()
        {
            ResetStoryboard();
        }
    }
}
