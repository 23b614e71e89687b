/*
 * Drives a two-page guide dialog for turning on USB debugging, with one tab per phone brand.
 * OnLoaded must run first: it takes the view from the event's OriginalSource, finds the named
 * SelectFlag and DeviceTypePanel elements, starts on the first page and selects the first brand.
 * Setting UsbDebugBrandType loads six step images and six step texts for that brand, snaps the
 * tips panel to its current page and slides the highlight flag under the brand's radio button.
 * Margin animations move both the flag and the panel. The panel's completion handler derives
 * IsFirstPage from the resulting margin, which in turn sets the page and button-enable flags.
 */
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Project.Shell.View.AndroidGuide;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Project.Shell.ViewModel.AndroidGuide
{
    /// <summary>
    /// 打开系统开发人员模式的视图模型
    /// </summary>
    public class OpenUsbDebugViewModel : DialogWindowBase
    {
        public DelegateCommand<RoutedEventArgs> LoadedCommand { get; }
        public DelegateCommand SilderBtnCommand { get; }
        public DelegateCommand OtherBrandCommand { get; }
        public DelegateCommand IKnowButtonCommand { get; }
        public DelegateCommand OpenDebugGuideCommand { get; }

        /// <summary>
        /// Assigned in OnLoaded from the Loaded event; every FindName lookup in this class goes
        /// through it, so those paths need OnLoaded to have run first.
        /// </summary>
        private OpenUsbDebugView _openUsbDebugView;
        /// <summary>
        /// 滑动按钮控件
        /// </summary>
        private System.Windows.Shapes.Rectangle SelectFlag;
        /// <summary>
        /// 按钮区域控件
        /// </summary>
        private FrameworkElement DeviceTypePanel;

        /// <summary>
        /// 被选中的单选框
        /// </summary>
        private System.Windows.Controls.RadioButton selectRadioButton;
        /// <summary>
        /// 可拖拽区域滑动动画gif显示描述的区域是否在滑动状态
        /// </summary>
        private bool isMoving;
        /// <summary>
        /// 当前选中的是哪一个品牌
        /// </summary>
        private UsbDebugBrandType usbDebugBrandType;

        /// <summary>
        /// True while the tips panel sits on its first page (left margin 0) and false on the second
        /// (left margin -720); it is recomputed after each panel animation.
        /// </summary>
        private bool isFirstPage;
        public bool IsFirstPage
        {
            get
            {
                return isFirstPage;
            }
            set
            {
                SetProperty(ref this.isFirstPage, value, "IsFirstPage");
                // Setting the page also sets the derived flags. On the first page IsLastPage and
                // IsLeftButtonEnable are false and IsRightButtonEnable is true; on the second page
                // each is reversed.
                this.IsLastPage = !value;
                this.IsLeftButtonEnable = !value;
                this.IsRightButtonEnable = value;
            }
        }

        private bool isLastPage;
        public bool IsLastPage
        {
            get
            {
                return isLastPage;
            }
            set
            {
                this.SetProperty(ref this.isLastPage, value, "IsLastPage");
            }
        }

        /// <summary>
        /// Starts false, and IsRightButtonEnable starts true, which matches the first-page state
        /// before OnLoaded sets IsFirstPage.
        /// </summary>
        private bool _isLeftButtonEnable = false;
        public bool IsLeftButtonEnable
        {
            set
            {
                this.SetProperty(ref this._isLeftButtonEnable, value, "IsLeftButtonEnable");
            }
            get
            {
                return this._isLeftButtonEnable;
            }
        }

        private bool _isRightButtonEnable = true;

        public bool IsRightButtonEnable
        {
            set
            {
                this.SetProperty(ref this._isRightButtonEnable, value, "IsRightButtonEnable");
            }
            get
            {
                return this._isRightButtonEnable;
            }
        }

        /// <summary>
        /// The six image and six text step properties are refilled together by the
        /// UsbDebugBrandType setter; a brand without a case there leaves them unchanged.
        /// </summary>
        private ImageSource imageKeyStep1;

        public ImageSource ImageKeyStep1
        {
            get { return imageKeyStep1; }
            set { this.SetProperty(ref this.imageKeyStep1, value); }
        }

        private ImageSource imageKeyStep2;

        public ImageSource ImageKeyStep2
        {
            get { return imageKeyStep2; }
            set { this.SetProperty(ref this.imageKeyStep2, value); }
        }

        private ImageSource imageKeyStep3;

        public ImageSource ImageKeyStep3
        {
            get { return imageKeyStep3; }
            set { this.SetProperty(ref this.imageKeyStep3, value); }
        }

        private ImageSource imageKeyStep4;

        public ImageSource ImageKeyStep4
        {
            get { return imageKeyStep4; }
            set { this.SetProperty(ref this.imageKeyStep4, value); }
        }

        private ImageSource imageKeyStep5;

        public ImageSource ImageKeyStep5
        {
            get { return imageKeyStep5; }
            set { this.SetProperty(ref this.imageKeyStep5, value); }
        }

        private ImageSource imageKeyStep6;

        public ImageSource ImageKeyStep6
        {
            get { return imageKeyStep6; }
            set { this.SetProperty(ref this.imageKeyStep6, value); }
        }

        private string textKeyStep1;

        public string TextKeyStep1
        {
            get { return textKeyStep1; }
            set { this.SetProperty(ref this.textKeyStep1, value); }
        }

        private string textKeyStep2;

        public string TextKeyStep2
        {
            get { return textKeyStep2; }
            set { this.SetProperty(ref this.textKeyStep2, value); }
        }

        private string textKeyStep3;

        public string TextKeyStep3
        {
            get { return textKeyStep3; }
            set { this.SetProperty(ref this.textKeyStep3, value); }
        }

        private string textKeyStep4;

        public string TextKeyStep4
        {
            get { return textKeyStep4; }
            set { this.SetProperty(ref this.textKeyStep4, value); }
        }

        private string textKeyStep5;

        public string TextKeyStep5
        {
            get { return textKeyStep5; }
            set { this.SetProperty(ref this.textKeyStep5, value); }
        }

        private string textKeyStep6;

        public string TextKeyStep6
        {
            get { return textKeyStep6; }
            set { this.SetProperty(ref this.textKeyStep6, value); }
        }

        /// <summary>
        /// Holds an element built in OnLoaded from resource strings and a link command, rather than
        /// plain text.
        /// </summary>
        private FrameworkElement _USBTitle;
        public FrameworkElement USBTitle
        {
            get { return _USBTitle; }

            set { this.SetProperty(ref this._USBTitle, value); }
        }

        /// <summary>
        /// Only the handlers are captured here; element lookups wait for OnLoaded because the view
        /// is not available yet.
        /// </summary>
        public OpenUsbDebugViewModel()
        {
            this.LoadedCommand = new DelegateCommand<RoutedEventArgs>(this.OnLoaded);
            this.SilderBtnCommand = new DelegateCommand(this.OnSilder);
            this.OtherBrandCommand = new DelegateCommand(this.OnOtherBrand);
            this.IKnowButtonCommand = new DelegateCommand(this.OnIKnow);
        }
        /// <summary>
        /// 鼠标移出，滑动块自动定位在当前选中单选框下。
        /// </summary>
        /// <param name="sender"></param>
        public void MouseLeave(object sender)
        {
            // Does nothing until a brand has been chosen, which OnLoaded does by selecting the
            // first brand case.
            if (selectRadioButton != null)
            {
                // Positions are taken in DeviceTypePanel coordinates, the same space as the flag's
                // left margin, so X becomes the new margin directly. For example, a radio button
                // 120 units from the panel's left edge gives a target of (120, current top, 0, 0).
                Point point = selectRadioButton.TranslatePoint(new Point(0, 0), this.DeviceTypePanel);
                // Skips the animation when the flag already sits under the selection; the margin
                // read here includes any animated value held at its end.
                if (point.X != SelectFlag.Margin.Left)
                {
                    Thickness endThickness = new Thickness(point.X, SelectFlag.Margin.Top, 0, 0);
                    MoveSelectFlag(endThickness);
                }
            }
        }

        /// <summary>
        /// 鼠标移入时触发，滑动块随之移动，方便用户选择设备类型
        /// </summary>
        /// <param name="sender"></param>
        public void MouseEnter(object sender)
        {
            //设置样式
            SelectFlag.Fill = Resource.Utilities.ResourceManager.GetBrushValue("Brush_Background_OkButton_Hover");
            // If the sender is neither a radio button nor a button, the point stays at (0,0) and
            // the flag slides to the panel's left edge.
            Point point = new Point(0, 0);
            //鼠标悬停在单选按钮
            if (sender is RadioButton)
            {
                //箭头跟随移动
                point = (sender as RadioButton).TranslatePoint(new Point(0, 0), this.DeviceTypePanel);

            }//鼠标悬停在配置按钮
            else if (sender is Button)
            {
                //箭头跟随移动
                point = (sender as Button).TranslatePoint(new Point(0, 0), this.DeviceTypePanel);
            }
            // Only the left margin changes; the top margin is kept, so the flag moves
            // horizontally.
            Thickness endThickness = new Thickness(point.X, SelectFlag.Margin.Top, 0, 0);
            MoveSelectFlag(endThickness);
        }
        private void OnIKnow()
        {
            this.CloseDialog(false);
        }
        /// <summary>
        /// 滑动按钮
        /// </summary>
        private void OnSilder()
        {
            // Ignores clicks while a slide is running; Animation_Completed clears isMoving, so
            // only one slide runs at a time.
            if (this.isMoving)
            {
                return;
            }
            this.isMoving = true;
            // Not isSet, so the panel moves to the other page over 0.3 seconds: from 0 to -720 on
            // the first page, or back to 0 on the second.
            this.MovePanel(0.3);

        }
        /// <summary>
        /// 点击其它品牌又连接不上，需要用户用输入密码
        /// </summary>
        private void OnOtherBrand()
        {
            // Moves the flag under the element named OtherButton and opens the resource link,
            // without changing UsbDebugBrandType, so MouseLeave later returns the flag to the
            // selected brand.
            var button = (FrameworkElement)_openUsbDebugView.FindName("OtherButton");
            Point point = button.TranslatePoint(new Point(0, 0), this.DeviceTypePanel);
            Thickness endThickness = new Thickness(point.X, SelectFlag.Margin.Top, 0, 0);
            MoveSelectFlag(endThickness);
            global::Utilities.TWeb.WebTool.OpenWebPage(this.GetResourceValue("Connect_Debug_Guide_Other_Link_Value"));
        }

        private void OnLoaded(RoutedEventArgs obj)
        {
            // The event's OriginalSource must be the OpenUsbDebugView itself, or this cast throws.
            _openUsbDebugView = (OpenUsbDebugView)obj.OriginalSource;
            SelectFlag = (System.Windows.Shapes.Rectangle)_openUsbDebugView.FindName("SelectFlag");
            DeviceTypePanel = (FrameworkElement)_openUsbDebugView.FindName("DeviceTypePanel");
            // The named elements are found first and IsFirstPage is set before the brand, because
            // the brand setter uses both elements and its MovePanel call snaps to whichever page
            // IsFirstPage names.
            this.IsFirstPage = true;
            this.UsbDebugBrandType = UsbDebugBrandType.SAMSUNG;
            var Brush_Foreground_Explian = base.GetResourceObject("Brush_Foreground_Explian") as Brush;
            // Builds the title from the OpenDebugging_top strings with a command that opens the
            // page named by the Connect_Debug_Guide_Link_Value resource.
            this.USBTitle = global::Utilities.WPF.UI.UITool.CreateClickTextBlock(base.GetResourceValue("OpenDebugging_top"), Brush_Foreground_Explian, base.GetResourceValue("OpenDebugging_top1"), base.GetResourceValue("OpenDebugging_top1"), new DelegateCommand(()=> global::Utilities.TWeb.WebTool.OpenWebPage(this.GetResourceValue("Connect_Debug_Guide_Link_Value"))), "StyleFontButton");
        }


        public UsbDebugBrandType UsbDebugBrandType
        {
            get
            {
                return usbDebugBrandType;
            }
            set
            {
                // Each case selects that brand's radio button and loads its step images and tips;
                // the default case changes neither, so selectRadioButton keeps its previous value.
                switch (value)
                {
                    case UsbDebugBrandType.SAMSUNG:
                        selectRadioButton = (RadioButton)_openUsbDebugView.FindName("SamsungRadioButton");

                        ImageKeyStep1 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSanXingStep1");
                        ImageKeyStep2 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSanXingStep2");
                        ImageKeyStep3 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSanXingStep3");
                        ImageKeyStep4 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSanXingStep4");
                        ImageKeyStep5 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSanXingStep5");
                        ImageKeyStep6 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSanXingStep6");
                        TextKeyStep1 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSanXing1");
                        TextKeyStep2 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSanXing2");
                        TextKeyStep3 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSanXing3");
                        TextKeyStep4 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSanXing4");
                        TextKeyStep5 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSanXing5");
                        TextKeyStep6 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSanXing6");
                        break;
                    case UsbDebugBrandType.SONY:
                        selectRadioButton = (RadioButton)_openUsbDebugView.FindName("SonyRadioButton");
                        ImageKeyStep1 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSonyStep1");
                        ImageKeyStep2 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSonyStep2");
                        ImageKeyStep3 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSonyStep3");
                        ImageKeyStep4 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSonyStep4");
                        ImageKeyStep5 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSonyStep5");
                        ImageKeyStep6 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowSonyStep6");
                        TextKeyStep1 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSony1");
                        TextKeyStep2 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSony2");
                        TextKeyStep3 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSony3");
                        TextKeyStep4 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSony4");
                        TextKeyStep5 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSony5");
                        TextKeyStep6 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsSony6");
                        break;
                    case UsbDebugBrandType.HUAWEI:
                        selectRadioButton = (RadioButton)_openUsbDebugView.FindName("HuaweiRadioButton");
                        ImageKeyStep1 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowHuaWeiStep1");
                        ImageKeyStep2 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowHuaWeiStep2");
                        ImageKeyStep3 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowHuaWeiStep3");
                        ImageKeyStep4 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowHuaWeiStep4");
                        ImageKeyStep5 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowHuaWeiStep5");
                        ImageKeyStep6 = Resource.Utilities.ResourceManager.GetImageSourceValue("DebugWindowHuaWeiStep6");
                        TextKeyStep1 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsHuaWei1");
                        TextKeyStep2 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsHuaWei2");
                        TextKeyStep3 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsHuaWei3");
                        TextKeyStep4 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsHuaWei4");
                        TextKeyStep5 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsHuaWei5");
                        TextKeyStep6 = Resource.Utilities.ResourceManager.GetResourceValue("DebugWindwoTipsHuaWei6");
                        break;
                    default:
                        break;
                }
                // The value is stored after the resources load, so the step properties already
                // hold the new content when the brand change is notified.
                SetProperty(ref this.usbDebugBrandType, value, "UsbDebugBrandType");
                // With isSet and zero duration the panel jumps to its current page instead of
                // sliding, so changing brand keeps the visible page. For example, on the second
                // page the target is -720, the margin it already has.
                this.MovePanel(0, true);
                // SelectFlag is assigned in OnLoaded before the first brand is chosen, so this
                // branch already runs during load.
                if (SelectFlag != null)
                {
                    SelectFlag.Fill = Resource.Utilities.ResourceManager.GetBrushValue("Brush_Background_OkButton_Hover");
                    Point point = selectRadioButton.TranslatePoint(new Point(0, 0), this.DeviceTypePanel);
                    Thickness endThickness = new Thickness(point.X, SelectFlag.Margin.Top, 0, 0);
                    MoveSelectFlag(endThickness);
                }

            }
        }

        /// <summary>
        /// 鼠标移入、点击滑动块
        /// </summary>
        /// <param name="moveTo"></param>
        private void MoveSelectFlag(Thickness moveTo)
        {
            // With only To set, the animation runs from the current effective margin to moveTo in
            // 0.3 seconds. HoldEnd keeps the final value, so later reads of SelectFlag.Margin
            // return it.
            System.Windows.Media.Animation.ThicknessAnimation thicknessAnimation = new System.Windows.Media.Animation.ThicknessAnimation(moveTo, TimeSpan.FromSeconds(0.3));
            thicknessAnimation.FillBehavior = System.Windows.Media.Animation.FillBehavior.HoldEnd;
            this.SelectFlag.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimation);
        }

        /// <summary>
        /// 可拖拽区域滑动动画gif显示描述的滑动动画
        /// </summary>
        /// <param name="time"></param>
        private void MovePanel(double time, bool isSet = false)
        {
            System.Windows.Media.Animation.ThicknessAnimation thicknessAnimation = new System.Windows.Media.Animation.ThicknessAnimation();
            // Target margin: the first page with isSet gives 0 and without it gives -720; the
            // second page with isSet gives -720 and without it gives 0.
            if (IsFirstPage)
            {
                thicknessAnimation.To = isSet ? new Thickness(0, 0, 0, 0) : new Thickness(-720, 0, 0, 0);
            }
            else
            {
                thicknessAnimation.To = isSet ? new Thickness(-720, 0, 0, 0) : new Thickness(0, 0, 0, 0);
            }
            thicknessAnimation.FillBehavior = System.Windows.Media.Animation.FillBehavior.HoldEnd;
            thicknessAnimation.Duration = TimeSpan.FromSeconds(time);
            // A new animation is built on each call, so the Completed handler is attached once per
            // animation and does not pile up.
            thicknessAnimation.Completed += new EventHandler(Animation_Completed);
            var PanelOpenDebugTips = (FrameworkElement)_openUsbDebugView.FindName("PanelOpenDebugTips");
            PanelOpenDebugTips.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimation);
        }


        /// <summary>
        /// Runs after every panel animation, including the zero-length ones from the brand setter.
        /// It reads the held margin to decide the page, so -720 gives IsFirstPage false, and it
        /// then clears isMoving.
        /// </summary>
        private void Animation_Completed(object sender, EventArgs e)
        {
            var PanelOpenDebugTips = (FrameworkElement)_openUsbDebugView.FindName("PanelOpenDebugTips");
            this.IsFirstPage = PanelOpenDebugTips.Margin.Left >= 0;
            this.isMoving = false;
        }
    }
}
