/*
 * Plays a repeating stream of AniImage sprites in AniPanel while the view is loaded: one on
 * Loaded, then one every 1.2 seconds from a DispatcherTimer. Each sprite removes itself after its
 * 1.8-second run, so at most two overlap. Unloaded sets _isStop and stops the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Resource.Utilities;

namespace Module.Base.View.Animation
{
	/// <summary>
	/// AnimationSetDeviceView.xaml 的交互逻辑
	/// </summary>
	public partial class AnimationSetDeviceView : UserControl
	{
		private ImageSource _img;

		private bool _isStop;

		private DispatcherTimer _timer;

		public AnimationSetDeviceView()
		{
			InitializeComponent();
			_img = ResourceManager.GetImageSourceValue("IMG_Animation_SetDevice_File1");
			base.Loaded += AnimationSetDeviceView_Loaded;
			base.Unloaded += AnimationSetDeviceView_Unloaded;
		}

		private void AnimationSetDeviceView_Unloaded(object sender, RoutedEventArgs e)
		{
			_isStop = true;
			_timer?.Stop();
		}

		private void AnimationSetDeviceView_Loaded(object sender, RoutedEventArgs e)
		{
			_isStop = false;
			BeginAnimation();
			// A new timer per Loaded; the previous one is stopped first and on unload.
			_timer?.Stop();
			_timer = new DispatcherTimer();
			_timer.Interval = TimeSpan.FromSeconds(1.2);
			_timer.Tick += _timer_Tick;
			_timer.Start();
		}

		private void _timer_Tick(object sender, EventArgs e)
		{
			// A tick that arrives after unload unhooks the handler and stops the timer instead of
			// adding a sprite.
			if (_isStop)
			{
				_timer.Tick -= _timer_Tick;
				_timer.Stop();
			}
			else
			{
				BeginAnimation();
			}
		}

		private void BeginAnimation()
		{
			AniImage image = new AniImage(AniPanel)
			{
				Source = _img
			};
			AniPanel.Children.Add(image);
		}
	}
}
