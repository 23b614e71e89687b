/*
 * A WPF button that animates its own size, a tip panel, a content panel and the children of an
 * expanded-content panel between seven layout states. A caller passes a ButtonStatus to
 * MouseEnterStoryboard or MouseLeaveStoryboard, and each builds a new Storyboard, adds size, tip
 * and content animations to it, and starts it. Target widths and heights come from the Normal,
 * ToMax and ToMin properties, while tip and content heights are read from template parts'
 * ActualHeight at call time, so the template must be applied and laid out first. A templated
 * Unlock button receives UnlockCommand both when the template is applied and whenever the property
 * changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Input;

namespace Project.Shell.Controls
{
    public class HomeMainButton : Button
    {
        /// <summary>
        /// Shared by the height, width and margin animations, so a resize ends 0.38 s after the
        /// storyboard starts.
        /// </summary>
        private double _time = 0.38; // 按钮展开缩放时间
        /// <summary>
        /// Duration of each expanded child's move and fade; with the 0.03 s stagger, child n
        /// (counting from 0) finishes at 0.35 + 0.03n seconds.
        /// </summary>
        private double _contentExpandTime = 0.35; // 按钮展开时内容呈现时间
        /// <summary>
        /// Used by CreateOpacityAnimation for both the tip panel and the content panel, so their
        /// fades end at 0.35 s, slightly before the 0.38 s resize.
        /// </summary>
        private double _TitleHidetime = 0.35; // 按钮展开时titile隐藏时间
        static HomeMainButton()
        {
            // Makes WPF look for a theme style keyed to HomeMainButton instead of the Button
            // style; the template parts looked up below come from that style's template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HomeMainButton), new FrameworkPropertyMetadata(typeof(HomeMainButton)));
        }
        /// <summary>
        /// The template's element named Unlock; null until OnApplyTemplate runs, and also null if
        /// no such element exists or it is not a Button.
        /// </summary>
        private Button _UnlockBtn;
        // 设置
        public static readonly DependencyProperty UnlockvisibilityProperty =
            DependencyProperty.Register("Unlockvisibility", typeof(Visibility), typeof(HomeMainButton), new PropertyMetadata(Visibility.Visible));
        public Visibility Unlockvisibility
        {
            get { return (Visibility)GetValue(UnlockvisibilityProperty); }
            set { SetValue(UnlockvisibilityProperty, value); }
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Button模版对象
            _UnlockBtn = this.Template.FindName("Unlock", this) as Button;

            // The as cast gives null when the template has no Button named Unlock, so there is
            // nothing to wire.
            if (_UnlockBtn != null)
            {
                // Covers a command set before the template existed, when UnlockCommandChange found
                // no button to update.
                _UnlockBtn.Command = this.UnlockCommand;
            }

        }
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(HomeMainButton), new PropertyMetadata(null));
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public static readonly DependencyProperty ImageDockProperty = DependencyProperty.Register("ImageDock", typeof(Dock), typeof(HomeMainButton), new PropertyMetadata(Dock.Left));
        public Dock ImageDock
        {
            get { return (Dock)GetValue(ImageDockProperty); }
            set { SetValue(ImageDockProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(HomeMainButton), new PropertyMetadata(""));
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty TipProperty = DependencyProperty.Register("Tip", typeof(string), typeof(HomeMainButton), new PropertyMetadata(""));
        public string Tip
        {
            get { return (string)GetValue(TipProperty); }
            set { SetValue(TipProperty, value); }
        }

        /// <summary>
        /// Each child of this panel gets its own staggered move and fade in
        /// CreateExpandContentAnimation; when null, that step is skipped.
        /// </summary>
        public static readonly DependencyProperty ExpandedContentProperty = DependencyProperty.Register("ExpandedContent", typeof(StackPanel), typeof(HomeMainButton), new PropertyMetadata(null));
        public StackPanel ExpandedContent
        {
            get { return (StackPanel)GetValue(ExpandedContentProperty); }
            set { SetValue(ExpandedContentProperty, value); }
        }

        public static readonly DependencyProperty TextAlignmentTipProperty = DependencyProperty.Register("TextAlignmentTip", typeof(TextAlignment), typeof(HomeMainButton), new PropertyMetadata(TextAlignment.Left));
        public TextAlignment TextAlignmentTip
        {
            get { return (TextAlignment)GetValue(TextAlignmentTipProperty); }
            set { SetValue(TextAlignmentTipProperty, value); }
        }

        public static readonly DependencyProperty VisibilityUnlockProperty = DependencyProperty.Register("VisibilityUnlock", typeof(Visibility), typeof(HomeMainButton), new PropertyMetadata(Visibility.Visible));
        public Visibility VisibilityUnlock
        {
            get { return (Visibility)GetValue(VisibilityUnlockProperty); }
            set { SetValue(VisibilityUnlockProperty, value); }
        }

        public static readonly DependencyProperty ToY1Property = DependencyProperty.Register("ToY1", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double ToY1
        {
            get { return (double)GetValue(ToY1Property); }
            set { SetValue(ToY1Property, value); }
        }

        public static readonly DependencyProperty ToY2Property = DependencyProperty.Register("ToY2", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double ToY2
        {
            get { return (double)GetValue(ToY2Property); }
            set { SetValue(ToY2Property, value); }
        }
        /// <summary>
        /// Translate Y that expanded children return to when the content is not expanded.
        /// </summary>
        public static readonly DependencyProperty FromYProperty = DependencyProperty.Register("FromY", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double FromY
        {
            get { return (double)GetValue(FromYProperty); }
            set { SetValue(FromYProperty, value); }
        }

        /// <summary>
        /// Translate Y that expanded children move to when an Expand state is chosen.
        /// </summary>
        public static readonly DependencyProperty ToYProperty = DependencyProperty.Register("ToY", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double ToY
        {
            get { return (double)GetValue(ToYProperty); }
            set { SetValue(ToYProperty, value); }
        }

        public static readonly DependencyProperty TitleToYProperty = DependencyProperty.Register("TitleToY", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double TitleToY
        {
            get { return (double)GetValue(TitleToYProperty); }
            set { SetValue(TitleToYProperty, value); }
        }

        /// <summary>
        /// Set during CreateContentAnimation to (0,0,0,-h), where h is the measured content height;
        /// e.g. h = 60 gives a bottom margin of -60. Non-expand states leave it as it was.
        /// </summary>
        public static readonly DependencyProperty ContentMarginProperty = DependencyProperty.Register("ContentMargin", typeof(Thickness), typeof(HomeMainButton), new PropertyMetadata(new Thickness()));
        public Thickness ContentMargin
        {
            get { return (Thickness)GetValue(ContentMarginProperty); }
            set { SetValue(ContentMarginProperty, value); }
        }

        public static readonly DependencyProperty IsTopImageProperty = DependencyProperty.Register("IsTopImage", typeof(bool), typeof(HomeMainButton), new PropertyMetadata(false));
        public bool IsTopImage
        {
            get { return (bool)GetValue(IsTopImageProperty); }
            set { SetValue(IsTopImageProperty, value); }
        }

        /// <summary>
        /// Target height for Normal, ExpandWidth and NarrowWidth; left at its default of 0, those
        /// states animate the button to zero height.
        /// </summary>
        public static readonly DependencyProperty NormalHeightProperty = DependencyProperty.Register("NormalHeight", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double NormalHeight
        {
            get { return (double)GetValue(NormalHeightProperty); }
            set { SetValue(NormalHeightProperty, value); }
        }

        public static readonly DependencyProperty NormalWidthProperty = DependencyProperty.Register("NormalWidth", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double NormalWidth
        {
            get { return (double)GetValue(NormalWidthProperty); }
            set { SetValue(NormalWidthProperty, value); }
        }

        /// <summary>
        /// Target height for Expand and ExpandHeight.
        /// </summary>
        public static readonly DependencyProperty ToMaxHeightProperty = DependencyProperty.Register("ToMaxHeight", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double ToMaxHeight
        {
            get { return (double)GetValue(ToMaxHeightProperty); }
            set { SetValue(ToMaxHeightProperty, value); }
        }

        /// <summary>
        /// Target height for Narrow and NarrowHeight.
        /// </summary>
        public static readonly DependencyProperty ToMinHeightProperty = DependencyProperty.Register("ToMinHeight", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double ToMinHeight
        {
            get { return (double)GetValue(ToMinHeightProperty); }
            set { SetValue(ToMinHeightProperty, value); }
        }

        /// <summary>
        /// Target width for Expand and ExpandWidth.
        /// </summary>
        public static readonly DependencyProperty ToMaxWidthProperty = DependencyProperty.Register("ToMaxWidth", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double ToMaxWidth
        {
            get { return (double)GetValue(ToMaxWidthProperty); }
            set { SetValue(ToMaxWidthProperty, value); }
        }

        /// <summary>
        /// Target width for Narrow and NarrowWidth.
        /// </summary>
        public static readonly DependencyProperty ToMinWidthProperty = DependencyProperty.Register("ToMinWidth", typeof(double), typeof(HomeMainButton), new PropertyMetadata(0d));
        public double ToMinWidth
        {
            get { return (double)GetValue(ToMinWidthProperty); }
            set { SetValue(ToMinWidthProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(HomeMainButton), new PropertyMetadata(false));
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Tip animations run only when this is true; at its default of false, CreateTipAnimation
        /// returns at once and the tip panel is not touched.
        /// </summary>
        public static readonly DependencyProperty IsHideTipProperty = DependencyProperty.Register("IsHideTip", typeof(bool), typeof(HomeMainButton), new PropertyMetadata(false));
        public bool IsHideTip
        {
            get { return (bool)GetValue(IsHideTipProperty); }
            set { SetValue(IsHideTipProperty, value); }
        }

        public static readonly DependencyProperty IsAnimationTipProperty = DependencyProperty.Register("IsAnimationTip", typeof(bool), typeof(HomeMainButton), new PropertyMetadata(true));
        public bool IsAnimationTip
        {
            get { return (bool)GetValue(IsAnimationTipProperty); }
            set { SetValue(IsAnimationTipProperty, value); }
        }

        // 缩放
        public void MouseEnterStoryboard(ButtonStatus toStatus)
        {
            // A new storyboard per call; Begin uses the default SnapshotAndReplace handoff, so a
            // later call on the same properties continues from their current animated values.
            Storyboard storyboard = new Storyboard();

            // Size, tip and content animations all share this storyboard and start together, apart
            // from the staggered expanded children.
            CrateChangeSizeAnimation(storyboard, toStatus);

            CreateTipAnimation(storyboard, toStatus);

            CreateContentAnimation(storyboard, toStatus);

            storyboard.Begin();
        }

        /// <summary>
        /// Works exactly like MouseEnterStoryboard; only the status argument decides the targets.
        /// </summary>
        public void MouseLeaveStoryboard(ButtonStatus toStatus)
        {
            Storyboard storyboard = new Storyboard();

            CrateChangeSizeAnimation(storyboard, toStatus);

            CreateTipAnimation(storyboard, toStatus);

            CreateContentAnimation(storyboard, toStatus);

            storyboard.Begin();
        }

        /// <summary>
        /// Maps the status to a width and height pair; e.g. ExpandWidth with ToMaxWidth 300 and
        /// NormalHeight 120 animates to 300 by 120.
        /// </summary>
        private void CrateChangeSizeAnimation(Storyboard storyboard, ButtonStatus toStatus)
        {
            double toWidth = 0.0;
            double toHeight = 0.0;

            switch (toStatus)
            {
                case ButtonStatus.Normal:
                    toWidth = NormalWidth;
                    toHeight = NormalHeight;
                    break;
                case ButtonStatus.Expand:
                    toWidth = ToMaxWidth;
                    toHeight = ToMaxHeight;
                    break;
                case ButtonStatus.ExpandWidth:
                    toWidth = ToMaxWidth;
                    toHeight = NormalHeight;
                    break;
                case ButtonStatus.ExpandHeight:
                    toWidth = NormalWidth;
                    toHeight = ToMaxHeight;
                    break;
                case ButtonStatus.Narrow:
                    toWidth = ToMinWidth;
                    toHeight = ToMinHeight;
                    break;
                case ButtonStatus.NarrowWidth:
                    toWidth = ToMinWidth;
                    toHeight = NormalHeight;
                    break;
                case ButtonStatus.NarrowHeight:
                    toWidth = NormalWidth;
                    toHeight = ToMinHeight;
                    break;
                // Reached only by values outside the seven names, which leave both targets at 0.
                default:
                    break;
            }

            // With the default HoldEnd fill, the animated Height and Width keep overriding any
            // local values after the storyboard ends.
            storyboard.Children.Add(CreateHeightAnimation(this, toHeight));

            storyboard.Children.Add(CreateWidthAnimation(this, toWidth));
        }

        private void CreateTipAnimation(Storyboard storyboard, ButtonStatus toStatus)
        {
            if (!IsHideTip)
            {
                return;
            }

            // Requires a template part named PART_TipPanel.
            FrameworkElement control = GetElement("PART_TipPanel");

            double toHeight = 0.0;
            bool isVisible = true;

            // The tip stays visible in every state except Narrow and NarrowHeight, the two that
            // shrink the height to ToMinHeight.
            switch (toStatus)
            {
                case ButtonStatus.Normal:
                case ButtonStatus.Expand:
                case ButtonStatus.ExpandWidth:
                case ButtonStatus.ExpandHeight:
                case ButtonStatus.NarrowWidth:
                    // PART_Tip may be a ContentControl or a TextBlock; its measured height becomes
                    // the tip panel's target, so the panel grows to fit the tip.
                    FrameworkElement elemnt = GetElement("PART_Tip");

                    ContentControl tipContentControl = elemnt as ContentControl;

                    if (tipContentControl != null)
                    {
                        // Requires the ContentControl's Content to be a StackPanel, since the as
                        // cast is dereferenced directly.
                        toHeight = (tipContentControl.Content as StackPanel).ActualHeight;
                    }
                    else
                    {
                        // If PART_Tip is neither type, toHeight stays 0 and the panel shrinks to
                        // zero height even though it is marked visible.
                        TextBlock textBlock = elemnt as TextBlock;
                        if (textBlock != null)
                        {
                            toHeight = textBlock.ActualHeight;
                        }

                    }

                    break;
                case ButtonStatus.Narrow:
                    isVisible = false;
                    break;
                case ButtonStatus.NarrowHeight:
                    isVisible = false;
                    break;
                default:
                    break;
            }
            storyboard.Children.Add(CreateHeightAnimation(control, toHeight));

            storyboard.Children.Add(CreateOpacityAnimation(control, isVisible));

            // Narrow, for example, gives height 0, opacity 0 and margin 0; Normal gives the tip's
            // height, opacity 1 and an 8-pixel top margin.
            storyboard.Children.Add(CreateThicknessAnimation(control, isVisible ? new Thickness(0, 8, 0, 0) : new Thickness(0)));
        }

        /// <summary>
        /// Only the three Expand states show content; every other state animates the content panel
        /// to height 0 and opacity 0 and sends the expanded children back to FromY.
        /// </summary>
        private void CreateContentAnimation(Storyboard storyboard, ButtonStatus toStatus)
        {
            FrameworkElement pathControl = GetElement("PART_ContentPanel");

            double toHeight = 0.0;
            bool contentVisible = false;
            bool expandVisible = false;

            switch (toStatus)
            {
                case ButtonStatus.Expand:
                case ButtonStatus.ExpandWidth:
                case ButtonStatus.ExpandHeight:
                    // PART_C2 must be a ContentControl whose Content is a StackPanel, or the next
                    // lines throw.
                    var s = GetElement("PART_C2");

                    ContentControl s2 = s as ContentControl;

                    // ActualHeight comes from the last layout pass, so content that has never been
                    // laid out gives 0.
                    toHeight = (s2.Content as StackPanel).ActualHeight;

                    contentVisible = true;
                    expandVisible = true;

                    // Set directly, not animated, so it takes effect before the storyboard begins.
                    ContentMargin = new Thickness(0, 0, 0, -toHeight);
                    break;
                case ButtonStatus.Normal:

                    break;
                case ButtonStatus.Narrow:

                    break;
                case ButtonStatus.NarrowWidth:

                    break;
                case ButtonStatus.NarrowHeight:
                    break;
                default:
                    break;
            }

            storyboard.Children.Add(CreateHeightAnimation(pathControl, toHeight));

            storyboard.Children.Add(CreateOpacityAnimation(pathControl, contentVisible));

            // The expanded children's animations are added to the same storyboard and begin with
            // it.
            CreateExpandContentAnimation(storyboard, expandVisible);
        }

        /// <summary>
        /// A single key frame at _time, so the margin eases from its current value to the target.
        /// </summary>
        private ThicknessAnimationUsingKeyFrames CreateThicknessAnimation(FrameworkElement control, Thickness to)
        {
            ThicknessAnimationUsingKeyFrames da = new ThicknessAnimationUsingKeyFrames();
            Storyboard.SetTarget(da, control);
            Storyboard.SetTargetProperty(da, new PropertyPath(FrameworkElement.MarginProperty));

            EasingThicknessKeyFrame dk = new EasingThicknessKeyFrame();
            dk.KeyTime = TimeSpan.FromSeconds(_time);
            dk.Value = to;
            dk.EasingFunction = GetEasingFunction();
            da.KeyFrames.Add(dk);
            return da;
        }

        /// <summary>
        /// With only one key frame, the height moves from its current value to toHeight over _time
        /// seconds.
        /// </summary>
        private DoubleAnimationUsingKeyFrames CreateHeightAnimation(FrameworkElement control, double toHeight)
        {
            DoubleAnimationUsingKeyFrames da = CreateDoubleAnimation(control, new PropertyPath(FrameworkElement.HeightProperty));
            da.KeyFrames.Add(CreateKeyFarms(_time, toHeight));
            return da;
        }

        private DoubleAnimationUsingKeyFrames CreateWidthAnimation(FrameworkElement control, double toWidth)
        {
            DoubleAnimationUsingKeyFrames da = CreateDoubleAnimation(control, new PropertyPath(FrameworkElement.WidthProperty));
            da.KeyFrames.Add(CreateKeyFarms(_time, toWidth));
            return da;
        }

        private DoubleAnimationUsingKeyFrames CreateOpacityAnimation(FrameworkElement control, bool isVisible)
        {
            DoubleAnimationUsingKeyFrames da = CreateDoubleAnimation(control, new PropertyPath(FrameworkElement.OpacityProperty));
            da.KeyFrames.Add(CreateKeyFarms(_TitleHidetime, isVisible ? 1 : 0));
            return da;
        }

        /// <summary>
        /// Staggers the children by 0.03 s; with four children they begin at 0, 0.03, 0.06 and 0.09
        /// s, and the last ends at 0.44 s.
        /// </summary>
        private void CreateExpandContentAnimation(Storyboard storyboard, bool isExpand)
        {
            if (ExpandedContent == null)
            {
                return;
            }

            var beginTime = 0.0;

            // Children are taken in panel order and must be FrameworkElements, because a null from
            // the as cast is passed on and dereferenced in CreateAnimationY.
            foreach (var item in ExpandedContent.Children)
            {
                DoubleAnimationUsingKeyFrames ya = CreateAnimationY(item as FrameworkElement, isExpand ? ToY : FromY, _contentExpandTime);
                ya.BeginTime = TimeSpan.FromSeconds(beginTime);
                storyboard.Children.Add(ya);

                DoubleAnimationUsingKeyFrames oa = CreateAnimationOpacity(item as FrameworkElement, isExpand ? 1 : 0, _contentExpandTime);
                oa.BeginTime = TimeSpan.FromSeconds(beginTime);
                storyboard.Children.Add(oa);
                beginTime += 0.03;
            }
        }

        /// <summary>
        /// The "RenderTransform.Y" path needs a TranslateTransform, so any other kind of
        /// RenderTransform on the element is replaced.
        /// </summary>
        private DoubleAnimationUsingKeyFrames CreateAnimationY(FrameworkElement element, double toValue, double time)
        {
            if (!(element.RenderTransform is TranslateTransform))
            {
                element.RenderTransform = new TranslateTransform();
            }

            DoubleAnimationUsingKeyFrames da = CreateDoubleAnimation(element, new PropertyPath("RenderTransform.Y"));
            da.KeyFrames.Add(CreateKeyFarms(time, toValue));
            return da;
        }

        private DoubleAnimationUsingKeyFrames CreateAnimationOpacity(FrameworkElement element, double toValue, double time)
        {
            DoubleAnimationUsingKeyFrames da = CreateDoubleAnimation(element, new PropertyPath(FrameworkElement.OpacityProperty));
            da.KeyFrames.Add(CreateKeyFarms(time, toValue));
            return da;
        }

        /// <summary>
        /// Targets are set by object reference, so no name scope is needed to resolve them when the
        /// storyboard begins.
        /// </summary>
        private DoubleAnimationUsingKeyFrames CreateDoubleAnimation(FrameworkElement element, PropertyPath propertyPath)
        {
            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTarget(animation, element);
            Storyboard.SetTargetProperty(animation, propertyPath);

            return animation;
        }

        /// <summary>
        /// The key time counts from the animation's own BeginTime, so staggered children still run
        /// for the full duration.
        /// </summary>
        private EasingDoubleKeyFrame CreateKeyFarms(double time, double toValue)
        {
            EasingDoubleKeyFrame doubleKeyFarms = new EasingDoubleKeyFrame();
            doubleKeyFarms.KeyTime = TimeSpan.FromSeconds(time);
            doubleKeyFarms.Value = toValue;
            doubleKeyFarms.EasingFunction = GetEasingFunction();
            return doubleKeyFarms;
        }

        /// <summary>
        /// A new SineEase for each key frame; EaseInOut makes motion slow at both ends.
        /// </summary>
        private EasingFunctionBase GetEasingFunction()
        {
            return new SineEase { EasingMode = EasingMode.EaseInOut };
        }

        /// <summary>
        /// The direct cast throws if the named element is not a FrameworkElement, while a missing
        /// name yields null.
        /// </summary>
        private FrameworkElement GetElement(string elementName)
        {
            return (FrameworkElement)this.Template.FindName(elementName, this);
        }

        #region 解锁按钮命令
        /// <summary>
        /// Registered with a change callback so that a later command assignment reaches the
        /// templated Unlock button.
        /// </summary>
        public static readonly DependencyProperty UnlockCommandProperty =
           DependencyProperty.Register("UnlockCommand", typeof(ICommand), typeof(HomeMainButton),
               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, UnlockCommandChange));

        /// <summary>
        /// 解锁按钮执行的可绑定命令
        /// </summary>
        public ICommand UnlockCommand
        {
            get { return (ICommand)GetValue(UnlockCommandProperty); }
            set { SetValue(UnlockCommandProperty, value); }
        }

        /// <summary>
        /// 可绑定命令属性改变时的监听事件
        /// </summary>
        /// <param name="dependencyObject"></param>
        /// <param name="dependencyPropertyChangedEventArgs"></param>
        private static void UnlockCommandChange(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            HomeMainButton customTextbox = (HomeMainButton)dependencyObject;

            // Pushes the new command into the Unlock button if the template has already supplied
            // one.
            customTextbox.SetHelp();
        }

        /// <summary>
        /// Does nothing before the template is applied; OnApplyTemplate then makes the same
        /// assignment.
        /// </summary>
        private void SetHelp()
        {
            if (_UnlockBtn != null)
            {
                _UnlockBtn.Command = this.UnlockCommand;
            }
        }
        #endregion
    }

    /// <summary>
    /// Each value selects a width and height target in CrateChangeSizeAnimation, and the tip and
    /// content states in the other builders.
    /// </summary>
    public enum ButtonStatus
    {
        Normal,
        Expand,
        ExpandWidth,
        ExpandHeight,
        Narrow,
        NarrowWidth,
        NarrowHeight
    }
}
