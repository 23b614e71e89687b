/*
 * Base for the completion pages shown after a transfer. On navigation it enables the Home and Back
 * buttons and picks a success or failure animation from ModuleParameter.IsTransferSuccess. It then
 * copies the total, success and failed counts from ResultDataManager and recomputes the failed
 * count from the other two, setting it to zero when the transfer was skipped. The Yes and No
 * commands go to abstract left-button and right-button handlers. Help and failure-report dialogs
 * are available to subclasses.
 */
using Module.Base.Model.Parameter;
using Module.Base.View.Animation;
using Prism.Commands;
using Project.Enums.Control;
using System;
using Utilities;
using Utilities.AppTool;
using Utilities.Extensions;
using Utilities.WPF.UI;

namespace Module.Base.ViewModel.Complete
{
    /// <summary>
    /// 完成界面基类
    /// </summary>
    public abstract class CompletedBaseViewModel : ViewModel.Module.ModuleBase
    {
        private string completeTitle;
        private object completeTip;
        private string yesConnect;
        private string noContent;
        private string errorTipContent;
        private bool showErrorTip;
        private object completeAnimation;
        private bool leftLoading;
        /// <summary>
        /// 完成总数量
        /// </summary>
        public double TotalCount { get; private set; }

        /// <summary>
        /// 成功的数量
        /// </summary>
        public double SuccessCount { get; private set; }

        /// <summary>
        /// 失败的数量
        /// </summary>
        public double FailedCount { get; private set; }

        /// <summary>
        /// 完成提示
        /// </summary>
        public string CompleteTitle
        {
            get { return completeTitle; }
            set { SetProperty(ref completeTitle, value); }
        }

        /// <summary>
        /// 完成提示Tip
        /// </summary>
        public object CompleteTip
        {
            get { return completeTip; }
            set
            {
                // A plain string is wrapped in a TextBlock with the explanatory foreground brush.
                // Any other object, such as an element already built, is stored as is.
                if (value is string content)
                {
                    value = UITool.CreateTextBlock(content, GetBrushValue("Brush_Foreground_Explian"), true);
                }
                SetProperty(ref completeTip, value);
            }
        }

        /// <summary>
        /// 是否连接安卓设备
        /// </summary>
        public string YesConnect
        {
            get { return yesConnect; }
            set { SetProperty(ref yesConnect, value); }
        }

        /// <summary>
        /// 不连接提示提示内容
        /// </summary>
        public string NoContent
        {
            get { return noContent; }
            set { SetProperty(ref noContent, value); }
        }

        /// <summary>
        /// Starts as true, so the button shows unless a subclass hides it.
        /// </summary>
        private bool _showNoContent = true;
        /// <summary>
        /// 是否显示支持的机器列表按钮
        /// </summary>
        public bool ShowNoContent
        {
            get { return _showNoContent; }
            set { SetProperty(ref _showNoContent, value); }
        }

        /// <summary>
        /// 失败的提示原因
        /// </summary>
        public string ErrorTipContent
        {
            get { return errorTipContent; }
            set { SetProperty(ref errorTipContent, value); }
        }

        /// <summary>
        /// 是否显示失败的提示
        /// </summary>
        public bool ShowErrorTip
        {
            get { return showErrorTip; }
            set { SetProperty(ref showErrorTip, value); }
        }

        /// <summary>
        /// 提示的动画
        /// </summary>
        public object CompleteAnimation
        {
            get { return completeAnimation; }
            set { SetProperty(ref completeAnimation, value); }
        }

        /// <summary>
        /// 左边按钮是否正在加载进行中
        /// </summary>
        public bool LeftLoading
        {
            get { return leftLoading; }
            set { SetProperty(ref leftLoading, value); }
        }

        /// <summary>
        /// 点击Yes
        /// </summary>
        public DelegateCommand CommandYes { get; set; }

        /// <summary>
        /// 点击No
        /// </summary>
        public DelegateCommand CommandNo { get; set; }

        /// <summary>
        /// 是否有帮助的文档
        /// </summary>
        public DelegateCommand CommandHelp { get; set; }

        /// <summary>
        ///完成界面的基类构造函数
        /// </summary>
        public CompletedBaseViewModel()
        {
            // Yes and No are bound to the left and right buttons, whose handlers the subclass
            // implements.
            CommandYes = new DelegateCommand(OnCommandLeftButton);
            CommandNo = new DelegateCommand(OnCommandRightButton);
            CommandHelp = new DelegateCommand(OnCommandHelp);
        }

        /// <summary>
        /// 点击左边按钮
        /// </summary>
        public abstract void OnCommandLeftButton();

        /// <summary>
        /// 点击右边按钮
        /// </summary>
        public abstract void OnCommandRightButton();

        /// <summary>
        /// 点击是否有帮助的文档
        /// </summary>
        public virtual void OnCommandHelp()
        {
            OpenDialogWindow(DialogWindowName.ExportSupportModels, "", true);
        }

        public override void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter.NavigationBarVM.IsHomeButtonEnabled = true;

            ModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;

            // The animation follows ModuleParameter.IsTransferSuccess and is rebuilt on each
            // visit.
            if (ModuleParameter.IsTransferSuccess)
            {
                CompleteAnimation = new AnimationFinishedSuccessView();
            }
            else
            {
                CompleteAnimation = new AnimationFinishedFailedView();
            }

            // Counts are copied when the page is shown; this class does not refresh them
            // afterwards, and their setters are private.
            TotalCount = ResultDataManager.Instance.TotalCount;
            SuccessCount = ResultDataManager.Instance.SuccessCount;
            FailedCount = ResultDataManager.Instance.FailedCount;

            // The log records the manager's failed count before the recomputation below replaces
            // it.
            this.WriteInfo($"transfer complete: {ModuleParameter.IsTransferSuccess}, total count({TotalCount}), success count({SuccessCount}), failed count({FailedCount})");

            // Failed is recomputed as total minus success, floored at zero. Total 10 and success 7
            // give 3, while success 12 against total 10 gives 0 rather than -2.
            FailedCount = Math.Max(TotalCount - SuccessCount, 0);

            if (ModuleParameter.IsTransferSkiped)
            {
                // A skipped transfer reports no failures, whatever the counts were.
                FailedCount = 0;
            }
        }

        /// <summary>
        /// 打开失败原因
        /// </summary>
        protected void OpenFailedReason()
        {
            // Lets subclasses open the report dialog when the user asks why items failed.
            OpenDialogWindow(DialogWindowName.SendReportWindow);
        }
    }
}
