/*
 * Slides the PART_BD element under the function radio buttons. Hovering moves it to the hovered
 * button, leaving returns it to the last checked one, and a button that loads already checked
 * places it with no delay. Position is measured relative to PART_P1 and applied to PART_BD's
 * horizontal render offset.
 */
using CustomControls.Controls.IElement;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System;
namespace Module.Extract.View
{
    /// <summary>
    /// SelectionFunctionView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectionFunctionView : UserControl
    {
        /// <summary>
        /// Resting position for PART_BD; null until a button is checked or loads checked.
        /// </summary>
        private RadioButton _lastCkecked = null;
        public SelectionFunctionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 单选按钮动画
        /// </summary>
        /// <param name="sender">动画参数</param>
        /// <param name="time">动画时间（秒）</param>
        void Animation(object sender, double time = 0.3)
        {
            // Until a button has been checked the target stays 0, so an early hover sends PART_BD
            // back to its start. After that the target is the sender's left edge in PART_P1
            // coordinates; for example, a button whose origin lies 120 px right of PART_P1 gives X
            // = 120.
            double result = 0;

            if (_lastCkecked != null)
            {
                RadioButton bt = (RadioButton)sender;
                Point po = new Point();
                po = bt.TranslatePoint(po, PART_P1);
                result = po.X;
            }
            else
            {
                result = 0;
            }

            DoubleAnimationUsingKeyFrames animationBlack = new DoubleAnimationUsingKeyFrames();
            animationBlack.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(time),//秒钟
                Value = result,
            });

            Storyboard.SetTarget(animationBlack, this.PART_BD);
            Storyboard.SetTargetProperty(animationBlack, new PropertyPath("RenderTransform.X"));
            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(animationBlack);
            storyboard.Begin();
        }
        private void IRadioButtonBase_Checked(object sender, RoutedEventArgs e)
        {
            _lastCkecked = (RadioButton)sender;
        }
        private void IRadioButtonBase_Loaded(object sender, RoutedEventArgs e)
        {
            RadioButton bt = (RadioButton)sender;
            if( bt!=null)
                if (bt.IsChecked == true)
                {
                    _lastCkecked = bt;
                    this.Animation(_lastCkecked, 0);
                }

        }

        private void IRadioButtonBase_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Animation(sender);
        }

        private void IRadioButtonBase_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Animation(_lastCkecked);
        }
    }
}
