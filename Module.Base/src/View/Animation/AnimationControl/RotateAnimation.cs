/*
 * Rotates the Border about its center in a loop. Each cycle holds the angle at -To for BeginTime
 * seconds, turns it to To over Time seconds, holds it for WaitTime seconds, and then restarts. The
 * storyboard is built on the first load, paused on unload, resumed on the next load, and rebuilt
 * through ResetStoryboard when a base parameter changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Module.Base.View.Animation.AnimationControl
{
    /// <summary>
    /// 旋转动画
    /// </summary>
    public class RotateAnimation : AnimationBase
    {
        public RotateAnimation()
        {
            From = 0;
            // The key frames run from -To to To, so the default of 360 turns the element twice per
            // cycle.
            To = 360;
            Loaded += RotateAnimation_Loaded;
            Unloaded += RotateAnimation_Unloaded;
            RenderTransform = new RotateTransform();
            RenderTransformOrigin = new Point(0.5, 0.5);
        }

        private void RotateAnimation_Unloaded(object sender, RoutedEventArgs e)
        {
            this._storyboard?.Pause(this);
        }

        private void RotateAnimation_Loaded(object sender, RoutedEventArgs e)
        {
            Animation();
        }

        public void ResetStoryboard()
        {
            _storyboard?.Stop(this);
            _storyboard = null;
            Animation();
        }

        private void Animation()
        {
            if (_storyboard == null)
            {
                // Key times accumulate. Example: BeginTime 0, Time 2 and WaitTime 1 give frames at
                // 0 s (-360), 0 s (-360), 2 s (360) and 3 s (360), so each cycle lasts 3 s.
                _currentTime = 0;
                _storyboard = new Storyboard
                {
                    RepeatBehavior = RepeatBehavior.Forever,
                };

                var sb = new DoubleAnimationUsingKeyFrames();

                _storyboard.Children.Add(sb);
                sb.KeyFrames.Add(CreateDoubleKeyFrame(0,-To));
                sb.KeyFrames.Add(CreateDoubleKeyFrame(BeginTime, -To));
                sb.KeyFrames.Add(CreateDoubleKeyFrame(Time, To));
                sb.KeyFrames.Add(CreateDoubleKeyFrame(WaitTime, To));

                Storyboard.SetTarget(this, sb);
                Storyboard.SetTargetProperty(sb, new PropertyPath("RenderTransform.Angle"));
                // Begun as controllable on this element so the Pause, Resume and Stop calls here
                // and in the base class take effect.
                _storyboard.Begin(this, HandoffBehavior.Compose, true);
                return;
            }
            // When the storyboard already exists, it continues after an unload pause.
            _storyboard.Resume(this);
        }

        public override void OnResetStoryBoard()
        {
            ResetStoryboard();
        }
    }
}
