/*
 * Attached properties that animate any double property of a FrameworkElement named by
 * PropertyPath. The value goes from From, optionally to BeginValue after BeginTime seconds, and
 * then to To after a further Time seconds. Setting PropertyPath starts an animation; a change to
 * any other property starts one only once PropertyPath is set. Each start creates a new
 * SlideAnimation that holds the element and begins at once if the element is initialized, or
 * otherwise waits for its Initialized event. With a positive BeginTime, the first run plays once
 * with the lead-in, and its completion starts a second storyboard without it, which repeats if
 * IsRepeatForever is set.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Module.Base.View.Animation.AnimationControl
{
    /// <summary>
    /// 滑动动画
    /// </summary>
    public class SlideAnimation
    {
        /// <summary>
        /// Path of the animated property on the element; setting it starts an animation with no
        /// further check.
        /// </summary>
        public static readonly DependencyProperty PropertyPathProperty =
            DependencyProperty.RegisterAttached("PropertyPath", typeof(PropertyPath), typeof(SlideAnimation), new UIPropertyMetadata(OnAnimationPropertyChanged));

        public static PropertyPath GetPropertyPath(DependencyObject obj)
        {
            return (PropertyPath)obj.GetValue(PropertyPathProperty);
        }

        public static void SetPropertyPath(DependencyObject obj, PropertyPath value)
        {
            obj.SetValue(PropertyPathProperty, value);
        }
        /// <summary>
        /// Length in seconds of the lead-in segment from From to BeginValue; 0 skips that segment
        /// and its one-off first run.
        /// </summary>
        public static readonly DependencyProperty BeginTimeProperty =
            DependencyProperty.RegisterAttached("BeginTime", typeof(double), typeof(SlideAnimation), new PropertyMetadata(0.0, OnPropertyChanged));

        public static double GetBeginTime(DependencyObject obj)
        {
            return (double)obj.GetValue(BeginTimeProperty);
        }

        public static void SetBeginTime(DependencyObject obj, double value)
        {
            obj.SetValue(BeginTimeProperty, value);
        }
        /// <summary>
        /// Value reached at the end of the lead-in segment; used only when BeginTime is positive.
        /// </summary>
        public static readonly DependencyProperty BeginValueProperty =
            DependencyProperty.RegisterAttached("BeginValue", typeof(double), typeof(SlideAnimation), new PropertyMetadata(0.0, OnPropertyChanged));

        public static double GetBeginValue(DependencyObject obj)
        {
            return (double)obj.GetValue(BeginValueProperty);
        }

        public static void SetBeginValue(DependencyObject obj, double value)
        {
            obj.SetValue(BeginValueProperty, value);
        }
        /// <summary>
        /// Seconds from the previous key frame to To, not an absolute time.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
    DependencyProperty.RegisterAttached("Time", typeof(double), typeof(SlideAnimation), new PropertyMetadata(0.0, OnPropertyChanged));

        public static double GetTime(DependencyObject obj)
        {
            return (double)obj.GetValue(TimeProperty);
        }

        public static void SetTime(DependencyObject obj, double value)
        {
            obj.SetValue(TimeProperty, value);
        }
        public static readonly DependencyProperty FromProperty =
    DependencyProperty.RegisterAttached("From", typeof(double), typeof(SlideAnimation), new PropertyMetadata(0.0, OnPropertyChanged));

        public static double GetFrom(DependencyObject obj)
        {
            return (double)obj.GetValue(FromProperty);
        }

        public static void SetFrom(DependencyObject obj, double value)
        {
            obj.SetValue(FromProperty, value);
        }
        public static readonly DependencyProperty ToProperty =
    DependencyProperty.RegisterAttached("To", typeof(double), typeof(SlideAnimation), new PropertyMetadata(0.0, OnPropertyChanged));

        public static double GetTo(DependencyObject obj)
        {
            return (double)obj.GetValue(ToProperty);
        }

        public static void SetTo(DependencyObject obj, double value)
        {
            obj.SetValue(ToProperty, value);
        }

        /// <summary>
        /// Repeats the main animation forever; with a lead-in, only the storyboard started after
        /// the lead-in repeats.
        /// </summary>
        public static readonly DependencyProperty IsRepeatForeverProperty =
    DependencyProperty.RegisterAttached("IsRepeatForever", typeof(bool), typeof(SlideAnimation), new PropertyMetadata(false, OnPropertyChanged));

        public static bool GetIsRepeatForever(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsRepeatForeverProperty);
        }

        public static void SetIsRepeatForever(DependencyObject obj, bool value)
        {
             
            obj.SetValue(IsRepeatForeverProperty, value);
        }

        /// <summary>
        /// The new instance is kept in no field; it is reachable only through the handlers it
        /// subscribes.
        /// </summary>
        private static void OnAnimationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           new SlideAnimation(d);            
        }
        /// <summary>
        /// With no path there is nothing to target, so a change to Time or From that comes before
        /// PropertyPath is ignored.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (GetPropertyPath(d) == null)
            {
                return;
            }
            new SlideAnimation(d);
        }

        private DependencyObject element;
        public SlideAnimation(DependencyObject dependency)
        {
            element = dependency;
            // The casts require the attached properties to be set on a FrameworkElement; any other
            // DependencyObject throws InvalidCastException here.
            if (((FrameworkElement)element).IsInitialized)
            {
                StartAnimation();
            }
            else
            {
                ((FrameworkElement)element).Initialized -= Ui_Initialized;
                ((FrameworkElement)element).Initialized += Ui_Initialized;
            }
        }

        private  void Ui_Initialized(object sender, EventArgs e)
        {
            StartAnimation();
        }

        double addedTime = 0;
        private void StartAnimation()
        {
            if (element == null)
            {
                return;
            }
            // Resetting the accumulator makes the first key frame land at 0 s.
            addedTime = 0;
            Storyboard sb = new Storyboard();

            double time = (double)element.GetValue(BeginTimeProperty);
             var animation = CreateAnimation(time);
            sb.Children.Add(animation);
            // With a lead-in, this storyboard plays once and Sb_Completed starts the repeating
            // phase; without one, this storyboard repeats directly when IsRepeatForever is true.
            if (time > 0)
            {
                sb.Completed += Sb_Completed;
            }
            else
            {
                if ((bool)element.GetValue(IsRepeatForeverProperty))
                {
                    sb.RepeatBehavior = RepeatBehavior.Forever;
                }
            } 
            // With the Stop fill, the property returns to its base value when this storyboard
            // ends, until the storyboard from Sb_Completed takes over.
            sb.FillBehavior = FillBehavior.Stop;
            // SnapshotAndReplace replaces an animation already running on the same property, so
            // repeated property changes restart the slide instead of stacking animations.
            sb.Begin((FrameworkElement)element, HandoffBehavior.SnapshotAndReplace);
        }

        private void Sb_Completed(object sender, EventArgs e)
        {
            addedTime = 0;
            Storyboard sb = new Storyboard();
            // No lead-in here: the frames are From at 0 s and To at Time s, and the default
            // HoldEnd fill keeps To when the storyboard does not repeat.
            var animation = CreateAnimation();
            sb.Children.Add(animation);
            if ((bool)element.GetValue(IsRepeatForeverProperty))
            {
                sb.RepeatBehavior = RepeatBehavior.Forever;
            }
            sb.Begin(((FrameworkElement)element));
        }

        private DoubleAnimationUsingKeyFrames CreateAnimation(double beiginTime = 0)
        {
            DoubleAnimationUsingKeyFrames res = new DoubleAnimationUsingKeyFrames();
            // Example: From 0, BeginTime 1, BeginValue 50, Time 2 and To 200 give frames at 0 s
            // (0), 1 s (50) and 3 s (200).
            res.KeyFrames.Add(CreateKeyTime(0, (double)element.GetValue(FromProperty)));
            if (beiginTime > 0)
            {
                res.KeyFrames.Add(CreateKeyTime(beiginTime, (double)element.GetValue(BeginValueProperty)));
            }

            res.KeyFrames.Add(CreateKeyTime((double)element.GetValue(TimeProperty), (double)element.GetValue(ToProperty)));
            Storyboard.SetTarget(res, element);
            Storyboard.SetTargetProperty(res, (PropertyPath)element.GetValue(PropertyPathProperty));
            return res;
        }

        private EasingDoubleKeyFrame CreateKeyTime(double time,double value)
        {
            // addedTime accumulates, so each time argument is a duration since the previous frame.
            addedTime += time;
            EasingDoubleKeyFrame res = new EasingDoubleKeyFrame()
            {
                KeyTime = TimeSpan.FromSeconds(addedTime),
                Value = value
            };
            return res;
        }
    }
}
