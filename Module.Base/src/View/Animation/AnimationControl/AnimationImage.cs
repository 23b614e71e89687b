/*
 * Shows an image that starts at a given translate offset, animates its vertical offset to 0 over a
 * given number of seconds once it is loaded, and then removes itself from the Grid passed to the
 * constructor. The constructor stores that Grid and the duration and subscribes to Loaded. The
 * Loaded handler unsubscribes itself and starts the storyboard, and completion of the storyboard
 * removes the image.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Module.Base.View.Animation.AnimationControl
{
    public class AnimationImage : Image
    {
        private Grid _parent;
        private double _time;

        /// <summary>
        /// x and y are the initial translate offsets in device-independent pixels; time is the
        /// number of seconds Y takes to reach 0.
        /// </summary>
        public AnimationImage(Grid parent, double x, double y, double time)
        {
            _parent = parent;
            _time = time;
            RenderTransform = new TranslateTransform { X = x, Y = y };
            VerticalAlignment = VerticalAlignment.Bottom;
            HorizontalAlignment = HorizontalAlignment.Left;
            Stretch = Stretch.None;
            Loaded += AnimationImage_Loaded;
        }

        private void AnimationImage_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means that loading the image again does not start a second animation.
            Loaded -= AnimationImage_Loaded;
            StartAnimation();
        }

        private void StartAnimation()
        {
            Storyboard sb = new Storyboard
            {
                Children = { CreateAnimation() }
            };
            sb.Completed += Sb_Completed;
            sb.Begin();
        }

        private DoubleAnimationUsingKeyFrames CreateAnimation()
        {
            DoubleAnimationUsingKeyFrames res = new DoubleAnimationUsingKeyFrames();

            // A single key frame animates from the current Y, which is the constructor's y, to 0.
            // Example: y = 100 and time = 2 move the image up 100 px over 2 s, linearly, because
            // no easing is set; X is not animated.
            var skf = new EasingDoubleKeyFrame()
            {
                KeyTime = TimeSpan.FromSeconds(_time),
                Value = 0
            };

            res.KeyFrames.Add(skf);

            Storyboard.SetTarget(res, this);
            Storyboard.SetTargetProperty(res, new PropertyPath("RenderTransform.Y"));

            return res;
        }

        private void Sb_Completed(object sender, EventArgs e)
        {
            // The storyboard's default HoldEnd fill keeps Y at 0 until this removal.
            _parent.Children.Remove(this);
        }
    }
}
