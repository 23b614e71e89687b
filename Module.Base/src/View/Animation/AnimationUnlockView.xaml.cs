/*
 * Creates a background ripple effect. While the control is loaded, a DispatcherTimer adds a new
 * AnimationEllipse to AnimationPanel every 0.7 s, and one more is added at once on load. Each
 * ellipse adds itself to the panel, grows and fades out, and removes itself when its storyboard
 * completes. Unload sets _isStop and stops the timer; a tick that arrives after _isStop is set
 * unsubscribes its handler instead of adding a ripple.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Module.Base.View.Animation
{
    /// <summary>
    /// 背景动画
    /// </summary>
    public partial class AnimationUnlockView : UserControl
    {
        /// <summary>
        /// True from Unloaded until the next Loaded; the tick handler reads it.
        /// </summary>
        private bool _isStop;
        private DispatcherTimer _timer;

        public AnimationUnlockView()
        {
            InitializeComponent();
            Loaded += AnimationUnlockView_Loaded;  //加载
            Unloaded += AnimationUnlockView_Unloaded;  //关闭
        }

        private void AnimationUnlockView_Loaded(object sender, RoutedEventArgs e)
        {
            _isStop = false;
            StartAnimation();

            // Each load creates a new timer; the previous one is stopped first and on unload.
            _timer?.Stop();
            // With a 0.7 s interval and each ripple lasting 2 s, up to three ripples are visible
            // at once.
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.7)};
            _timer.Tick += DispatcherTimer_Tick;
            _timer.Start();
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnimationUnlockView_Unloaded(object sender, RoutedEventArgs e)
        {
            _isStop = true;
            _timer?.Stop();
        }

        private void StartAnimation()
        {
            // The AnimationEllipse constructor adds the ellipse to the panel itself, so the
            // returned object needs no further handling.
            var ac = new AnimationEllipse(AnimationPanel);
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // While running, each tick adds one ripple and keeps the subscription.
            if (!_isStop)
            {
                StartAnimation();
                return;
            }
            ((DispatcherTimer)sender).Tick -= DispatcherTimer_Tick;
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    class AnimationEllipse
    {
        private Grid _parent;
        private Ellipse _ellipse;

        /// <summary>
        /// parent is the Grid the ellipse is added to, and the same Grid is used to remove it when
        /// the animation completes.
        /// </summary>
        public AnimationEllipse(Grid parent)
        {
            _parent = parent;
            _ellipse = new Ellipse();
            _ellipse.Fill =(Brush)new BrushConverter().ConvertFromString("#3bd952");
            // Starts as a 30 by 30 circle at half opacity, centered in the Grid.
            _ellipse.Width = 30;
            _ellipse.Height = 30;
            _ellipse.Opacity = 0.5;
            // A centered origin makes the scale grow outward from the middle of the circle.
            _ellipse.RenderTransformOrigin = new Point(0.5, 0.5);
            _ellipse.RenderTransform = new ScaleTransform();
            _ellipse.VerticalAlignment = VerticalAlignment.Center;
            _ellipse.HorizontalAlignment = HorizontalAlignment.Center;
            _ellipse.Loaded += _ellipse_Loaded;
            
            // Adding the ellipse to the panel raises its Loaded event, which starts the animation.
            parent.Children.Add(_ellipse);
        }

        /// <summary>
        /// 动画加载动画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ellipse_Loaded(object sender, RoutedEventArgs e)
        {
            Storyboard sb = new Storyboard();
            // ScaleX and ScaleY go to 10 (30 px to 300 px across) while Opacity goes to 0, all on
            // the same key time, so the circle fades out as it reaches full size.
            sb.Children.Add(CreateAnimation(new PropertyPath("RenderTransform.ScaleX"), 10, 5));
            sb.Children.Add(CreateAnimation(new PropertyPath("RenderTransform.ScaleY"), 10, 5));
            sb.Children.Add(CreateAnimation(new PropertyPath(UIElement.OpacityProperty), 0.0, 5));
            sb.Completed += Sb_Completed;
            sb.Begin();
        }

        /// <summary>
        /// 播放完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Sb_Completed(object sender, EventArgs e)
        {
            // Removing finished ellipses keeps the panel from filling up with invisible children.
            _parent.Children.Remove(_ellipse);
        }

        /// <summary>
        /// 创建动画
        /// </summary>
        /// <param name="path"></param>
        /// <param name="to"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        private DoubleAnimationUsingKeyFrames CreateAnimation(PropertyPath path,double to,double second = 3)
        {
            second = 2;
            DoubleAnimationUsingKeyFrames res = new DoubleAnimationUsingKeyFrames();

            // One spline key frame runs from the current value to the target; KeySpline(0.1, 0.5,
            // 0.6, 0.9) changes the value quickly at first and slowly near the end.
            SplineDoubleKeyFrame skf = new SplineDoubleKeyFrame()
            {
                KeyTime = TimeSpan.FromSeconds(second),
                Value = to,
                KeySpline = new KeySpline(0.1, 0.5, 0.6, 0.9)
            };
            res.KeyFrames.Add(skf);
            Storyboard.SetTargetProperty(res, path);
            Storyboard.SetTarget(res, _ellipse);
            return res;
        }

    }
}
