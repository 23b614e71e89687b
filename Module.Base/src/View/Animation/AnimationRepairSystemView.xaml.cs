/*
 * Shows three rotating circle images over a background chosen by type. The rotations start on
 * Loaded and stop on Unloaded. StartAnimation gives each circle a looping single-animation
 * storyboard, begun as controllable so that the Stop calls can reach it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Resource.Utilities;

namespace Module.Base.View.Animation
{
	/// <summary>
	/// AnimationRepairSystemView.xaml 的交互逻辑
	/// </summary>
	public partial class AnimationRepairSystemView : UserControl
	{
		private Storyboard _storyboard1;

		private Storyboard _storyboard2;

		private Storyboard _storyboard3;

		/// <summary>
		/// Parameterless use gets type 3, the bypass background.
		/// </summary>
		public AnimationRepairSystemView()
			: this(3)
		{
		}

		public AnimationRepairSystemView(int type)
		{
			InitializeComponent();
			base.Loaded += AnimationRepairSystemView_Loaded;
			base.Unloaded += AnimationRepairSystemView_Unloaded;
			// Types other than 2 and 3 keep whatever source IMG_BG already has.
			if (type == 2)
			{
				IMG_BG.Source = ResourceManager.GetImageSourceValue("IMG_Animation_AndroidSystem_BG_Reinstall");
			}
			else if (type == 3)
			{
				IMG_BG.Source = ResourceManager.GetImageSourceValue("IMG_Animation_AndroidSystem_BG_ByPass");
			}
		}

		private void AnimationRepairSystemView_Unloaded(object sender, RoutedEventArgs e)
		{
			_storyboard1?.Stop(IMG_Circle1);
			_storyboard2?.Stop(IMG_Circle2);
			_storyboard3?.Stop(IMG_Circle3);
		}

		private void AnimationRepairSystemView_Loaded(object sender, RoutedEventArgs e)
		{
			// Different periods and a reversed middle ring keep the circles out of step: 3.4 s and
			// 2.6 s clockwise, 3.0 s counter-clockwise.
			_storyboard1 = StartAnimation(IMG_Circle1, 360.0, 3.4);
			_storyboard2 = StartAnimation(IMG_Circle2, -360.0, 3.0);
			_storyboard3 = StartAnimation(IMG_Circle3, 360.0, 2.6);
		}

		private Storyboard StartAnimation(FrameworkElement framework, double to, double time = 3.0)
		{
			Storyboard storyboard = new Storyboard
			{
				Children = 
				{
					CreateAnimation(to, framework, time)
				},
				RepeatBehavior = RepeatBehavior.Forever
			};
			// isControllable true is needed for the later Stop(element) calls to take effect.
			storyboard.Begin(framework, true);
			return storyboard;
		}

		private DoubleAnimation CreateAnimation(double to, DependencyObject dependency, double time = 3.0)
		{
			DoubleAnimation doubleAnimation = new DoubleAnimation();
			doubleAnimation.To = to;
			doubleAnimation.Duration = TimeSpan.FromSeconds(time);
			Storyboard.SetTarget(doubleAnimation, dependency);
			// Only To is set, so each cycle runs from the base angle to ±360. The element's
			// RenderTransform must expose an Angle property.
			Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("RenderTransform.Angle"));
			return doubleAnimation;
		}
	}
}
