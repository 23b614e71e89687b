/*
 * Provides a Border-based parent for looping animation controls. It holds the shared timing
 * parameters as dependency properties, and a change to From, To, Time, WaitTime or EasingFunction
 * calls the subclass's OnResetStoryBoard so the storyboard is rebuilt. Subclasses keep their
 * running Storyboard in _storyboard, which the base pauses when the control becomes hidden and
 * resumes when it becomes visible. Key frames come from CreateDoubleKeyFrame or
 * CreatePointKeyFrame, which treat each time argument as a delta added to _currentTime, so a
 * subclass resets _currentTime to 0 before building a new sequence.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Module.Base.View.Animation.AnimationControl
{
    /// <summary>
    /// 动画基类
    /// </summary>
    public abstract class AnimationBase : Border
    {
        /// <summary>
        /// Start value of the animated property, default 1.0; a change goes through
        /// ParameterChanged and rebuilds the storyboard.
        /// </summary>
        public static readonly DependencyProperty FromProperty =
            DependencyProperty.Register("From", typeof(double), typeof(ExpansionAnimation),
                new PropertyMetadata(1.0, ParameterChanged));

        public static readonly DependencyProperty ToProperty =
            DependencyProperty.Register("To", typeof(double), typeof(ExpansionAnimation),
                new PropertyMetadata(0.5, ParameterChanged));

        /// <summary>
        /// Length in seconds of the main moving segment, default 2.0.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register("Time", typeof(double), typeof(ExpansionAnimation),
                new PropertyMetadata(2.0, ParameterChanged));

        /// <summary>
        /// Seconds the value is held after the main segment before the cycle restarts.
        /// </summary>
        public static readonly DependencyProperty WaitTimeProperty =
            DependencyProperty.Register("WaitTime", typeof(double), typeof(ExpansionAnimation),
                new PropertyMetadata(0.0, ParameterChanged));

        /// <summary>
        /// BeginTime has no change callback, so setting it alone does not rebuild the storyboard;
        /// the value is read only the next time a subclass builds its key frames.
        /// </summary>
        public static readonly DependencyProperty BeginTimeProperty =
            DependencyProperty.Register("BeginTime", typeof(double), typeof(ExpansionAnimation),
                new PropertyMetadata(0.0));

        /// <summary>
        /// A null easing function leaves the key frames with linear interpolation.
        /// </summary>
        public static readonly DependencyProperty EasingFunctionProperty =
            DependencyProperty.Register("EasingFunction", typeof(IEasingFunction), typeof(ExpansionAnimation),
                new PropertyMetadata(null, ParameterChanged));

        /// <summary>
        /// Storyboard built and owned by the subclass; null means none is built yet, and the
        /// null-conditional calls in the visibility handler then do nothing.
        /// </summary>
        public Storyboard _storyboard;

        public double From
        {
            get { return (double)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        public double To
        {
            get { return (double)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        public double Time
        {
            get { return (double)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }
        
        [System.ComponentModel.Description("滑动完成后等待的时间（秒）")]
        public double WaitTime
        {
            get { return (double)GetValue(WaitTimeProperty); }
            set { SetValue(WaitTimeProperty, value); }
        }

        public double BeginTime
        {
            get { return (double)GetValue(BeginTimeProperty); }
            set { SetValue(BeginTimeProperty, value); }
        }

        public IEasingFunction EasingFunction
        {
            get { return (IEasingFunction)GetValue(EasingFunctionProperty); }
            set { SetValue(EasingFunctionProperty, value); }
        }

        public abstract void OnResetStoryBoard();

        /// <summary>
        /// End time in seconds of the last key frame created; each Create*KeyFrame call adds its
        /// time argument to it before stamping the frame.
        /// </summary>
        public double _currentTime;

        /// <summary>
        /// Forwards a parameter change to the subclass, which stops, discards and rebuilds its
        /// storyboard.
        /// </summary>
        private static void ParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnimationBase)d).OnResetStoryBoard();
        }

        public AnimationBase()
        {
            // Registered here so that every subclass pauses and resumes on visibility changes
            // without registering the handler itself.
            IsVisibleChanged += AnimationBase_IsVisibleChanged;
        }

        private void AnimationBase_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Resume and Pause with this element only act on a storyboard begun as controllable on
            // it, as the subclasses do with Begin(this, ..., true).
            if (e.NewValue is bool && (bool)e.NewValue)
            {
                _storyboard?.Resume(this);
            }
            else
            if (e.NewValue is bool && !(bool)e.NewValue)
            {
                _storyboard?.Pause(this);
            }
        }

        /// <summary>
        /// Uses the control's EasingFunction property as the frame's easing.
        /// </summary>
        public EasingDoubleKeyFrame CreateDoubleKeyFrame(double time, double value)
        {
            return CreateDoubleKeyFrame(time, value, EasingFunction);
        }
        public EasingDoubleKeyFrame CreateDoubleKeyFrame(double time, double value,IEasingFunction function)
        {
            // Example: calls with times 0, 2 and 1 give key times of 0 s, 2 s and 3 s, because
            // each call advances _currentTime before the frame gets its KeyTime.
            _currentTime += time;
            return new EasingDoubleKeyFrame
            {
                KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(_currentTime)),
                Value = value,
                EasingFunction = function
            };
        }

        public EasingPointKeyFrame CreatePointKeyFrame(double time, Point value)
        {
            return CreatePointKeyFrame(time, value, EasingFunction);
        }

        /// <summary>
        /// Same accumulation of _currentTime as the double overload, for Point-valued animations.
        /// </summary>
        public EasingPointKeyFrame CreatePointKeyFrame(double time, Point value, IEasingFunction function)
        {
            _currentTime += time;
            return new EasingPointKeyFrame
            {
                KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(_currentTime)),
                Value = value,
                EasingFunction = function
            };
        }
    }
}
