/*
 * Moves AniPanel up and down without end while loaded: each storyboard runs a 1.6 s leg toward Y =
 * 320 or Y = -40, and its Completed handler starts the opposite leg. _isStop ends the chain after
 * unload, and _generation stops storyboards begun before the latest load from continuing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Module.Base.View.Animation
{
    /// <summary>
    /// AnimationCheckRootView.xaml 的交互逻辑
    /// </summary>
    public partial class AnimationCheckRootView : UserControl
    {
        private bool _isToBottom;
        private bool _isStop;
        /// <summary>
        /// Incremented on each load; a storyboard's completion only continues the chain if the
        /// value it captured at its start still matches.
        /// </summary>
        private int _generation;

        public AnimationCheckRootView()
        {
            InitializeComponent();
            Loaded += AnimationCheckRootView_Loaded;
            Unloaded += AnimationCheckRootView_Unloaded;
        }

        private void AnimationCheckRootView_Unloaded(object sender, RoutedEventArgs e)
        {
            _isStop = true;
        }

        private void AnimationCheckRootView_Loaded(object sender, RoutedEventArgs e)
        {
            _isStop = false;
            _generation++;
            StartAnimation();
        }

        private void StartAnimation(Boolean isToBottom = false)
        {
            if (_isStop) return;
            _isToBottom = isToBottom;
            // ART.Angle is 180 on the leg toward 320 and 0 on the leg toward -40.
            ART.Angle = (isToBottom ? 180 : 0);

            var sb = new Storyboard();

            var da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(1.6),
                Value = isToBottom ? 320 : -40
            });
            Storyboard.SetTarget(da, AniPanel);
            // The one key frame has no easing function, so Y moves linearly from where the
            // previous leg held it to the target.
            Storyboard.SetTargetProperty(da, new PropertyPath("RenderTransform.Children[1].Y"));
            sb.Children.Add(da);

            var generation = _generation;
            sb.Completed += (s, args) => { if (generation == _generation) Sb_Completed(s, args); };

            sb.Begin();
        }

        private void Sb_Completed(object sender, EventArgs e)
        {
            StartAnimation(!_isToBottom);
        }

    }
}
