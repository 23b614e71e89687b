/*
 * Streams AnimationImage items into AnimationPanel while the view is loaded: one on Loaded, then
 * one per second from a DispatcherTimer. Each item gets a random vertical offset, one of two
 * images and a random opacity. Unloaded sets _isStop and stops the timer. A tick arriving
 * afterwards unhooks the handler from the timer that raised it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Module.Base.View.Animation.AnimationControl;
using Resource.Utilities;

namespace Module.Base.View.Animation
{
	/// <summary>
	/// AnimationTransmissionView.xaml 的交互逻辑
	/// </summary>
	public partial class AnimationTransmissionView : UserControl
	{
		private ImageSource _img1;

		private ImageSource _img2;

		private bool _isStop;

		private DispatcherTimer _timer;

		public AnimationTransmissionView()
		{
			InitializeComponent();
			base.Loaded += AnimationTransmissionView_Loaded;
			base.Unloaded += AnimationTransmissionView_Unloaded;
			_img1 = ResourceManager.GetImageSourceValue("IMG_Animation_Transmission_File1");
			_img2 = ResourceManager.GetImageSourceValue("IMG_Animation_Transmission_File2");
		}

		private void AnimationTransmissionView_Unloaded(object sender, RoutedEventArgs e)
		{
			_isStop = true;
			_timer?.Stop();
		}

		private void AnimationTransmissionView_Loaded(object sender, RoutedEventArgs e)
		{
			// Each Loaded starts a new timer; the previous one is stopped first and on unload.
			_isStop = false;
			StartAnimation();
			_timer?.Stop();
			_timer = new DispatcherTimer
			{
				Interval = TimeSpan.FromSeconds(1.0)
			};
			_timer.Tick += DispatcherTimer_Tick;
			_timer.Start();
		}

		private void DispatcherTimer_Tick(object sender, EventArgs e)
		{
			if (_isStop)
			{
				((DispatcherTimer)sender).Tick -= DispatcherTimer_Tick;
			}
			else
			{
				StartAnimation();
			}
		}

		private void StartAnimation()
		{
			Random random = new Random();
			// Upper bounds are exclusive, so marginTop is 90 to 189 and opacity 0.40 to 0.99. A
			// NextDouble above 0.5 picks the second image.
			int marginTop = random.Next(90, 190);
			AnimationImage image = new AnimationImage(AnimationPanel, marginTop, -340.0, 2.2)
			{
				Source = ((random.NextDouble() > 0.5) ? _img2 : _img1),
				Opacity = (double)random.Next(40, 100) / 100.0
			};
			// Inserting at index 0 draws each new item beneath those already in the panel.
			AnimationPanel.Children.Insert(0, image);
		}
	}
}
