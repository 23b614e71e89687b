/*
 * Animates a water-level-and-bubbles indicator that follows the Android connection state.
 * Window_Loaded starts a 0.3-second timer that spawns rising bubbles in WareGrid and subscribes to
 * events on the AndroidConnect singleton. Each connection event calls StartAnimation with a top
 * margin. On the main thread, StartAnimation moves WareBorder's top margin to that value and
 * resizes WareBubbleBorder to MAXHEIGHT minus it, both over four seconds. Window_UnLoaded removes
 * the subscriptions and stops the timer, and every load subscribes again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using Project.AndroidData.Connect;
using Project.AndroidData.Connect.Enums;
using Service.Android.Connection;
using Utilities.ThreadInvoke;

namespace Module.Base.View.Animation
{
	/// <summary>
	/// AnimationNotConnectView.xaml 的交互逻辑
	/// </summary>
	public partial class AnimationNotConnectView : UserControl
	{
		private DispatcherTimer _bubbleTimer = new DispatcherTimer();

		/// <summary>
		/// Full level height in pixels: a margin of 0 reads as full and 75 as empty, and each
		/// bubble rises this far.
		/// </summary>
		private int MAXHEIGHT = 75;

		public AnimationNotConnectView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Worked values: marginTop 0 (connected) gives margin 0 and a bubble-area height of 75. A
		/// value of 30 (waiting for authorization) gives 45, 20 (authorized) gives 55, and 75
		/// (disconnected or failed) gives 0.
		/// </summary>
		public void StartAnimation(int marginTop)
		{
			// Marshals to the main thread because the storyboards change WPF elements, which only
			// their owning thread may touch.
			FunctionInvoke.InvokeByMainThread(delegate
			{
				StartBrimWaterAnimation(marginTop);
				BubbleAnimationHeight(MAXHEIGHT - marginTop);
			});
		}

		private void StartBrimWaterAnimation(int marginTop)
		{
			double sec = 4.0;
			Storyboard sb = new Storyboard();
			ThicknessAnimationUsingKeyFrames marginAnimation = new ThicknessAnimationUsingKeyFrames();
			EasingThicknessKeyFrame marginKeyFarm = new EasingThicknessKeyFrame();
			marginKeyFarm.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(sec));
			marginKeyFarm.Value = new Thickness(0.0, marginTop, 0.0, 0.0);
			marginKeyFarm.EasingFunction = new PowerEase
			{
				EasingMode = EasingMode.EaseOut,
				Power = 3.0
			};
			marginAnimation.KeyFrames.Add(marginKeyFarm);
			Storyboard.SetTarget(marginAnimation, WareBorder);
			Storyboard.SetTargetProperty(marginAnimation, new PropertyPath(FrameworkElement.MarginProperty));
			sb.Children.Add(marginAnimation);
			// SnapshotAndReplace starts from the margin as currently shown, so a new state
			// arriving mid-animation continues smoothly instead of jumping.
			WareBorder.BeginStoryboard(sb, HandoffBehavior.SnapshotAndReplace, isControllable: true);
		}

		private void BubbleAnimationHeight(int height)
		{
			Storyboard sb = new Storyboard();
			// From is the height as currently shown, including any running animation, so the
			// change stays continuous.
			DoubleAnimation heightAnimation = new DoubleAnimation(WareBubbleBorder.Height, height, new Duration(TimeSpan.FromSeconds(4.0)));
			Storyboard.SetTarget(heightAnimation, WareBubbleBorder);
			Storyboard.SetTargetProperty(heightAnimation, new PropertyPath(FrameworkElement.HeightProperty));
			sb.Children.Add(heightAnimation);
			WareBubbleBorder.BeginStoryboard(sb, HandoffBehavior.SnapshotAndReplace, isControllable: true);
		}

		private void StartBubbleAnimation()
		{
			Ellipse bubble = new Ellipse();
			bubble.Width = 10.0;
			bubble.Height = 10.0;
			bubble.Fill = new SolidColorBrush(Colors.White);
			bubble.VerticalAlignment = VerticalAlignment.Bottom;
			bubble.HorizontalAlignment = HorizontalAlignment.Left;
			// Next's upper bound is exclusive, so left ranges from 10 to 59 pixels.
			int left = new Random((int)DateTime.Now.Ticks).Next(10, 60);
			bubble.Margin = new Thickness(left, 0.0, 0.0, 0.0);
			bubble.Opacity = 0.8;
			bubble.RenderTransform = new ScaleTransform
			{
				ScaleX = 0.3,
				ScaleY = 0.3
			};
			// With bottom alignment and a zero bottom margin, the bubble starts at the bottom of
			// WareGrid, scaled to 0.3 from its top-left corner.
			WareGrid.Children.Add(bubble);
			Storyboard sb = new Storyboard();
			DoubleAnimation zoomX = new DoubleAnimation(1.0, new Duration(TimeSpan.FromSeconds(4.0)));
			Storyboard.SetTarget(zoomX, bubble);
			Storyboard.SetTargetProperty(zoomX, new PropertyPath("RenderTransform.ScaleX"));
			sb.Children.Add(zoomX);
			DoubleAnimation zoomY = new DoubleAnimation(1.0, new Duration(TimeSpan.FromSeconds(4.0)));
			Storyboard.SetTarget(zoomY, bubble);
			Storyboard.SetTargetProperty(zoomY, new PropertyPath("RenderTransform.ScaleY"));
			sb.Children.Add(zoomY);
			ThicknessAnimationUsingKeyFrames marginAnimation = new ThicknessAnimationUsingKeyFrames();
			EasingThicknessKeyFrame marginKeyFarm = new EasingThicknessKeyFrame();
			// The bottom margin grows from 0 to MAXHEIGHT over 5 s, lifting the bubble 75 pixels.
			// This is the longest track, so the storyboard completes at 5 s. With a new bubble
			// every 0.3 s, about 17 are alive at once.
			marginKeyFarm.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(5.0));
			marginKeyFarm.Value = new Thickness(left, 0.0, 0.0, MAXHEIGHT);
			marginKeyFarm.EasingFunction = new PowerEase
			{
				EasingMode = EasingMode.EaseOut,
				Power = 3.0
			};
			marginAnimation.KeyFrames.Add(marginKeyFarm);
			Storyboard.SetTarget(marginAnimation, bubble);
			Storyboard.SetTargetProperty(marginAnimation, new PropertyPath(FrameworkElement.MarginProperty));
			sb.Children.Add(marginAnimation);
			DoubleAnimationUsingKeyFrames opacityAnimation = new DoubleAnimationUsingKeyFrames();
			EasingDoubleKeyFrame opacityKeyFarm = new EasingDoubleKeyFrame();
			// Opacity reaches 0 at 4 s, a second before the rise ends, so the bubble is already
			// invisible when it is removed.
			opacityKeyFarm.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(4.0));
			opacityKeyFarm.Value = 0.0;
			opacityKeyFarm.EasingFunction = new PowerEase
			{
				EasingMode = EasingMode.EaseOut,
				Power = 3.0
			};
			opacityAnimation.KeyFrames.Add(opacityKeyFarm);
			Storyboard.SetTarget(opacityAnimation, bubble);
			Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));
			sb.Children.Add(opacityAnimation);
			// The bubble is removed from WareGrid once its storyboard ends.
			sb.Completed += delegate
			{
				WareGrid.Children.Remove(bubble);
			};
			bubble.BeginStoryboard(sb, HandoffBehavior.SnapshotAndReplace, isControllable: true);
		}

		private void StartBubble()
		{
			_bubbleTimer = new DispatcherTimer();
			_bubbleTimer.Tick += OnStartBubble;
			_bubbleTimer.Interval = TimeSpan.FromSeconds(0.3);
			_bubbleTimer.Start();
		}

		private void OnStartBubble(object sender, EventArgs e)
		{
			StartBubbleAnimation();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			StartBubble();
			RegistEvent();
		}

		private void RegistEvent()
		{
			AndroidConnect instance = AndroidConnect.Instance;
			instance.DeviceConnectingEvent += Connection_DeviceConnectingEvent;
			instance.DeviceConnectingMessageEvent += Connection_DeviceConnectingMessageEvent;
			instance.DeviceConnectedEvent += OnDeviceConnected;
			instance.DeviceConnectFailedEvent += Connection_DeviceConnectFailedEvent;
			instance.DeviceDisconnectedEvent += Connection_DeviceDisconnectedEvent;
		}

		private void UnRegistEvent()
		{
			AndroidConnect instance = AndroidConnect.Instance;
			instance.DeviceConnectingEvent -= Connection_DeviceConnectingEvent;
			instance.DeviceConnectingMessageEvent -= Connection_DeviceConnectingMessageEvent;
			instance.DeviceConnectedEvent -= OnDeviceConnected;
			instance.DeviceConnectFailedEvent -= Connection_DeviceConnectFailedEvent;
			instance.DeviceDisconnectedEvent -= Connection_DeviceDisconnectedEvent;
			_bubbleTimer.Tick -= OnStartBubble;
			_bubbleTimer?.Stop();
		}

		private void Connection_DeviceDisconnectedEvent(AdbDevice obj)
		{
			StartAnimation(MAXHEIGHT);
		}

		private bool Connection_DeviceConnectFailedEvent(ConnectErrorType arg)
		{
			StartAnimation(MAXHEIGHT);
			return true;
		}

		private bool Connection_DeviceConnectingEvent(AdbDevice arg)
		{
			// Connecting drops the margin to 2, nearly full (a height of 73).
			StartAnimation(2);
			return true;
		}

		private void Connection_DeviceConnectingMessageEvent(ConnectMessageType arg1, AdbDevice arg2)
		{
			// Message types other than these two leave the animation unchanged.
			switch (arg1)
			{
			case ConnectMessageType.WaitingAuthorizer:
				StartAnimation(30);
				break;
			case ConnectMessageType.AuthorizerSuccessed:
				StartAnimation(20);
				break;
			}
		}

		public void OnDeviceConnected(AdbDevice device)
		{
			StartAnimation(0);
		}

		private void Window_UnLoaded(object sender, RoutedEventArgs e)
		{
			UnRegistEvent();
		}
	}
}
