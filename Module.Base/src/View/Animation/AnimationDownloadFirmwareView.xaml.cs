/*
 * Plays a firmware-download scene while loaded. On load and on every 1.2 s timer tick,
 * StartAnimation adds three AnimationImage items to AnimationPanel. StartAnimationDownload bobs
 * DIMG with one endless storyboard. Unload stops the timer and pauses that storyboard; the next
 * load resumes the storyboard instead of rebuilding it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Module.Base.View.Animation.AnimationControl;
using Resource.Utilities;

namespace Module.Base.View.Animation
{
    /// <summary>
    /// AnimationDownloadFirmwareView.xaml 的交互逻辑
    /// </summary>
    public partial class AnimationDownloadFirmwareView : UserControl
    {
        private readonly ImageSource _img1;
        private readonly ImageSource _img2;
        private bool _isStop;
        private DispatcherTimer _timer;
        /// <summary>
        /// Created once, on the first load, and reused afterwards; it is begun as controllable on
        /// DIMG, so Pause and Resume must also pass DIMG.
        /// </summary>
        private Storyboard _storyboard;

        public AnimationDownloadFirmwareView()
        {
            InitializeComponent();
            Loaded += AnimationDownloadFirmwareView_Loaded;
            Unloaded += AnimationDownloadFirmwareView_Unloaded;
            _img1 = ResourceManager.GetImageSourceValue("IMG_Animation_DownloadFirmware_T1");
            _img2 = ResourceManager.GetImageSourceValue("IMG_Animation_DownloadFirmware_T2");
        }

        private void AnimationDownloadFirmwareView_Loaded(object sender, RoutedEventArgs e)
        {
            _isStop = false;
            StartAnimation();
            StartAnimationDownload();
            _timer?.Stop();
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1.2) };
            _timer.Tick += DispatcherTimer_Tick;
            _timer.Start();
        }

        private void AnimationDownloadFirmwareView_Unloaded(object sender, RoutedEventArgs e)
        {
            _isStop = true;
            _timer?.Stop();
            _storyboard?.Pause(DIMG);
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (!_isStop)
            {
                StartAnimation();
                return;
            }
            ((DispatcherTimer)sender).Tick -= DispatcherTimer_Tick;
        }

        private void StartAnimation()
        {
            var r = new Random();
            // Left starts in 0..139 and steps by 50, wrapping to 10 once it reaches 140; for a
            // start of 100 the lefts are 100, 10 and 60.
            var randomLeft = (double)r.Next(0, 140);
            // Top starts in 30..89 and grows by 20, so the Y passed below runs from -370..-429
            // downward.
            var randomTop = (double)r.Next(30, 90);
            for (var i = 0; i < 3; i++)
            {
                if (randomLeft >= 140)
                {
                    randomLeft = 10;
                }
                // The last argument is 3.4 minus 0.30..0.99, giving 2.41..3.10.
                var img = new AnimationImage(AnimationPanel, randomLeft, -340 - randomTop, 3.4 - (r.Next(30, 100) / 100.0))
                    {
                        // Each item gets _img1 or _img2 with roughly even odds.
                        Source = r.NextDouble() > 0.5 ? _img2 : _img1
                    };
                AnimationPanel.Children.Insert(0, img);
                randomLeft += 50;
                randomTop += 20;
            }
        }

        private void StartAnimationDownload()
        {
            // A storyboard paused by unload is resumed rather than started again.
            if (_storyboard != null)
            {
                _storyboard.Resume(DIMG);
                return;
            }
            _storyboard = new Storyboard { AutoReverse = true, RepeatBehavior = RepeatBehavior.Forever };
            var dai = new DoubleAnimationUsingKeyFrames();
            // Ease-in to Y = 20 over 1.3 s; with AutoReverse, each down-and-back cycle lasts 2.6 s
            // and repeats forever.
            dai.KeyFrames.Add(new EasingDoubleKeyFrame { EasingFunction = new PowerEase { EasingMode = EasingMode.EaseIn }, KeyTime = TimeSpan.FromSeconds(1.3), Value = 20 });
            Storyboard.SetTarget(dai, DIMG);
            Storyboard.SetTargetProperty(dai, new PropertyPath("RenderTransform.Y"));
            _storyboard.Children.Add(dai);
            _storyboard.Begin(DIMG, true);
        }
    }
}
