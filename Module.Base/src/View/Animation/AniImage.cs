/*
 * Builds an image that slides sideways while pulsing in size, then removes itself from the Grid it
 * was given. The constructor sets up a two-part transform and waits for Loaded. The first Loaded
 * builds one storyboard with three key-frame tracks, whose times come from a running clock in
 * CreateKeyFarm. When that storyboard completes, the image takes itself out of its parent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Module.Base.View.Animation
{
	public class AniImage : Image
	{
		/// <summary>
		/// Sb_Completed removes the image from this Grid, so the image must have been added to it.
		/// </summary>
		private Grid _parent;

		private TranslateTransform _translateTransform;

		private ScaleTransform _scaleTransform;

		/// <summary>
		/// Running key-frame clock in seconds. CreateKeyFarm adds each frame's gap to it, so frames
		/// are listed as gaps, not as absolute times.
		/// </summary>
		private double _allTime;

		public AniImage(Grid parent)
		{
			_parent = parent;
			base.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
			TransformGroup tg = new TransformGroup();
			_translateTransform = new TranslateTransform
			{
				X = -150.0
			};
			// Order matters: BeginAnimation addresses the translate as child [0] and the scale as
			// child [1].
			tg.Children.Add(_translateTransform);
			_scaleTransform = new ScaleTransform
			{
				ScaleX = 1.0,
				ScaleY = 1.0
			};
			tg.Children.Add(_scaleTransform);
			base.Margin = new System.Windows.Thickness(-20.0, 0.0, -99.0, 0.0);
			base.VerticalAlignment = VerticalAlignment.Center;
			base.HorizontalAlignment = HorizontalAlignment.Center;
			Stretch = Stretch.None;
			base.RenderTransform = tg;
			Loaded += AniImage_Loaded;
		}

		private void AniImage_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// Unhooking first means a later Loaded starts no second storyboard.
			Loaded -= AniImage_Loaded;
			BeginAnimation();
		}

		private void BeginAnimation()
		{
			Storyboard storyboard = new Storyboard();
			_allTime = 0.0;
			DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
			// Slide track: X jumps to -100 at 0 s, eases to 0 by 0.6 s, holds until 1.2 s, then
			// eases out to 120 by 1.8 s.
			animation.KeyFrames.Add(CreateKeyFarm(-100.0));
			animation.KeyFrames.Add(CreateKeyFarm(0.0, 0.6, new PowerEase
			{
				EasingMode = EasingMode.EaseOut
			}));
			animation.KeyFrames.Add(CreateKeyFarm(0.0, 0.6));
			animation.KeyFrames.Add(CreateKeyFarm(120.0, 0.6, new PowerEase
			{
				EasingMode = EasingMode.EaseOut
			}));
			Storyboard.SetTarget(animation, this);
			Storyboard.SetTargetProperty(animation, new System.Windows.PropertyPath("RenderTransform.(TransformGroup.Children)[0].(TranslateTransform.X)"));
			storyboard.Children.Add(animation);
			// Reset so the scale frames count from 0 s again rather than following on after 1.8 s.
			_allTime = 0.0;
			DoubleAnimationUsingKeyFrames animation1 = new DoubleAnimationUsingKeyFrames();
			// Pulse track: 1.0 is held until 0.6 s, rises to 1.1 at 0.9 s, returns to 1.0 at 1.2 s
			// and holds until 1.8 s. All tracks therefore end together, and ScaleY repeats these
			// frames for a uniform pulse.
			animation1.KeyFrames.Add(CreateKeyFarm(1.0));
			animation1.KeyFrames.Add(CreateKeyFarm(1.0, 0.6));
			animation1.KeyFrames.Add(CreateKeyFarm(1.1, 0.3, new PowerEase
			{
				EasingMode = EasingMode.EaseIn
			}));
			animation1.KeyFrames.Add(CreateKeyFarm(1.0, 0.3, new PowerEase
			{
				EasingMode = EasingMode.EaseOut
			}));
			animation1.KeyFrames.Add(CreateKeyFarm(1.0, 0.6));
			Storyboard.SetTarget(animation1, this);
			Storyboard.SetTargetProperty(animation1, new System.Windows.PropertyPath("RenderTransform.(TransformGroup.Children)[1].(ScaleTransform.ScaleX)"));
			storyboard.Children.Add(animation1);
			_allTime = 0.0;
			DoubleAnimationUsingKeyFrames animation2 = new DoubleAnimationUsingKeyFrames();
			animation2.KeyFrames.Add(CreateKeyFarm(1.0));
			animation2.KeyFrames.Add(CreateKeyFarm(1.0, 0.6));
			animation2.KeyFrames.Add(CreateKeyFarm(1.1, 0.3, new PowerEase
			{
				EasingMode = EasingMode.EaseIn
			}));
			animation2.KeyFrames.Add(CreateKeyFarm(1.0, 0.3, new PowerEase
			{
				EasingMode = EasingMode.EaseOut
			}));
			animation2.KeyFrames.Add(CreateKeyFarm(1.0, 0.6));
			Storyboard.SetTarget(animation2, this);
			Storyboard.SetTargetProperty(animation2, new System.Windows.PropertyPath("RenderTransform.(TransformGroup.Children)[1].(ScaleTransform.ScaleY)"));
			storyboard.Children.Add(animation2);
			storyboard.Completed += Sb_Completed;
			storyboard.Begin();
		}

		private EasingDoubleKeyFrame CreateKeyFarm(double to, double time = 0.0, EasingFunctionBase function = null)
		{
			// A frame with the default time 0 lands where the previous one ended. After gaps of 0
			// and 0.6, a 0.3 gap lands at 0.9 s.
			_allTime += time;
			EasingDoubleKeyFrame frame = new EasingDoubleKeyFrame
			{
				KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(_allTime)),
				Value = to,
				EasingFunction = function
			};
			return frame;
		}

		private void Sb_Completed(object sender, EventArgs e)
		{
			_parent.Children.Remove(this);
		}
	}
}
