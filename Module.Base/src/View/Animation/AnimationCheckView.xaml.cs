/*
 * Plays a looping "checking" scene while loaded. On load, StartAnimation adds four AnimationImage
 * items to AnimationPanel, and a 1.2 s timer then calls AddAnimationImg on each tick. That method
 * copies the front item's image into DIMG, slides DIMG to Y = 0 and back to -40, swaps the status
 * text and calls Animation on every AnimationImage in the panel. _isStop and the timer stop the
 * ticks after unload.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Module.Base.View.Animation.AnimationControl;

namespace Module.Base.View.Animation
{
    /// <summary>
    /// AnimationCheck.xaml 的交互逻辑
    /// </summary>
    public partial class AnimationCheckView : UserControl
    {        
        /// <summary>
        /// Set on unload; stops new images.
        /// </summary>
        private Boolean _isStop;
        private readonly ImageSource _img1;
        private readonly ImageSource _img2;
        private readonly ImageSource _img3;
        /// <summary>
        /// Only the instance made in the latest load is running; unload stops it.
        /// </summary>
        private DispatcherTimer _timer;
        
        public AnimationCheckView()
        {
            InitializeComponent();
            Loaded += AnimationCheckView_Loaded;
            Unloaded += AnimationCheckView_Unloaded;
            _img1 = Resource.Utilities.ResourceManager.GetImageSourceValue("IMG_Animation_Check_T1");
            _img2 = Resource.Utilities.ResourceManager.GetImageSourceValue("IMG_Animation_Check_T2");
            _img3 = Resource.Utilities.ResourceManager.GetImageSourceValue("IMG_Animation_Check_T3");
        }

        private void AnimationCheckView_Unloaded(object sender, RoutedEventArgs e)
        {
            _isStop = true;
            _timer?.Stop();
        }

        private void AnimationCheckView_Loaded(object sender, RoutedEventArgs e)
        {
            _isStop = false;
            StartAnimation();
            // A new timer is made on every load; the previous one is stopped first and on unload.
            _timer?.Stop();
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1.2) };
            _timer.Tick += DispatcherTimer_Tick;
            _timer.Start();
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // A tick that arrives after unload detaches this handler from the timer that raised
            // it, so that timer stops calling it.
            if (!_isStop)
            {
                AddAnimationImg();
                return;
            }
            ((DispatcherTimer)sender).Tick -= DispatcherTimer_Tick;
        }

        public void StartAnimation()
        {
            TextBlock.Text = "正在检测设备信息,请稍候...";
            var r = new Random();
            // Left starts in 0..159 and steps by 50, wrapping to 10 once it reaches 160; for a
            // start of 120 the lefts are 120, 10, 60 and 110.
            var randomLeft = (double)r.Next(0, 160);
            // Top starts in 40..119 and grows by 20 per item, so the Y passed below runs from
            // -350..-429 downward in steps of 20.
            var randomTop = (double)r.Next(40, 120);
            for (var i = 0; i < 4; i++)
            {
                if (randomLeft >= 160)
                {
                    randomLeft = 10;
                }
                // The last argument is 2 minus 0.30..0.99, giving 1.01..1.70.
                var img = new AnimationImage(AnimationPanel, randomLeft, -310 - randomTop, 2 - (r.Next(30, 100) / 100.0))
                    {
                        Source = r.NextDouble() > 0.5 ? _img2 : _img3
                    };
                // Inserting at index 0 puts the newest item first in Children, so
                // AddAnimationImg's FirstOrDefault picks the last item added.
                AnimationPanel.Children.Insert(0, img);
                randomLeft += 50;
                randomTop += 20;
            }
        }

        private void AddAnimationImg()
        {
            var dai = new DoubleAnimationUsingKeyFrames();
            // Falls back to _img1 when the panel holds no AnimationImage.
            DIMG.Source = AnimationPanel.Children.OfType<AnimationImage>().FirstOrDefault()?.Source ?? _img1;
            dai.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = TimeSpan.FromSeconds(0.45), Value = 0 });
            Storyboard.SetTarget(dai, DIMG);
            Storyboard.SetTargetProperty(dai, new PropertyPath("RenderTransform.Y"));
            var sb = new Storyboard();
            sb.Children.Add(dai);
            // The drop waits 1.2 s, then takes 0.45 s; Sb_Completed's 1.2 s return therefore
            // overlaps the next tick's drop, which begins 2.4 s after this tick and takes over
            // from DIMG's current Y.
            sb.BeginTime = TimeSpan.FromSeconds(1.2);
            sb.Completed += Sb_Completed;
            sb.Begin();
            // Replaces the initial waiting text with whatever GetTip returns on each tick.
            TextBlock.Text = AnimationDataDetail.GetTip();
            AnimationPanel.Children.OfType<AnimationImage>().ToList().ForEach(c => c.Animation());
        }

        private void Sb_Completed(object sender, EventArgs e)
        {
            // Runs after each drop finishes, with no _isStop check, moving DIMG back to Y = -40
            // over 1.2 s.
            var dai1 = new DoubleAnimationUsingKeyFrames();
            dai1.KeyFrames.Add(new EasingDoubleKeyFrame { KeyTime = TimeSpan.FromSeconds(1.2), Value = -40 });
            Storyboard.SetTarget(dai1, DIMG);
            Storyboard.SetTargetProperty(dai1, new PropertyPath("RenderTransform.Y"));
            var sb1 = new Storyboard();
            sb1.Children.Add(dai1);
            sb1.Begin();
        }
    }
}
