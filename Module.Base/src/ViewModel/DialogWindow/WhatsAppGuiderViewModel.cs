/*
 * Leads the user through four steps on a connected Android device: back up WhatsApp, get a
 * supported WhatsApp build installed, grant storage permission, and sign in and restore.
 * DialogOpened stores the AdbDevice from the parameters, subscribes to disconnect events, sets
 * whatsAppStep to BACKUP and shows step 1. Each Next click works on a worker thread and builds a
 * BuildAndroid for the device. It then re-runs the checks from Backup up to the current step, and
 * each check both returns success and moves whatsAppStep forward or back. Failures show a
 * confirmation dialog; passing the restore check closes with true, and a disconnect closes with
 * false.
 */
using Module.Base.Tool;
using Project.Enums.Common;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Project.AndroidData.Connect;
using Resource;
using Service.Android.Connection;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Utilities;
using Utilities.Config;
using Utilities.TWeb;
using calriVio.Service.WhatsAppTransfer.BuildData;
using System.Windows.Media;
using Project.Enums.Control;
using Utilities.WPF.UI;
using Utilities.ThreadInvoke;
using Project.Enums.Control.ConfirmWindow;

namespace Module.Base.ViewModel.DialogWindow
{
    public class WhatsAppGuiderViewModel : DialogWindowBase
    {
        public DelegateCommand NextWStepCommand { get; }

        public DelegateCommand HelpCommand { get; }

        public DelegateCommand<BuildAndroid> BackAndReInstallCommand { get; }

        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action<bool> GuiderResultEvent = (c) => { };

        /// <summary>
        /// 记录当前第几步，上一步，下一步
        /// </summary>
        private int CurrentGuiderStep = 1;

        /// <summary>
        /// Total step count shown in titles; InitionPanel sets it to 4.
        /// </summary>
        private int AllGuiderStep = 1;

        /// <summary>
        /// Selects which chain of checks OnNext runs; DialogOpened, Backup, InstallEnhanced,
        /// OpenPermission and CheckRestore write it.
        /// </summary>
        public WhatsAppStepMode whatsAppStep;

        BuildAndroid SourcebuildAndroid;

        BuildAndroid TargetbuildAndroid;

        /// <summary>
        /// 目标设备id
        /// </summary>
        protected string TargetDevieID;

        /// <summary>
        /// 备份设备
        /// </summary>
        protected string CurrentDeviceName;

        /// <summary>
        /// 目标设备
        /// </summary>
        protected string TargetDeviceName;

        /// <summary>
        /// 暂时无用
        /// </summary>
        protected bool ChecktargetWhatsapp;

        protected bool checkfinish;

        /// <summary>
        /// Set by OnBackAndReInstall; CheckRestore reads it to send the flow back to BACKUP, then
        /// resets it.
        /// </summary>
        private bool clickBackAndReInstall;

        private bool installWhatsapp;

        /// <summary>
        /// Device from the dialog parameters; OnNext reads its IP, serial number and name, so
        /// DialogOpened must have run first.
        /// </summary>
        private AdbDevice _CurrentDevice;


        #region NotifyProperty
        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                this.SetProperty(ref title, value);
            }
        }

        private string _nextTip;
        public string NextTip
        {
            get { return _nextTip; }
            set
            {
                this.SetProperty(ref _nextTip, value);
            }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set
            {
                this.SetProperty(ref description, value);
            }
        }

        private string warning;
        /// <summary>
        /// A null or empty warning hides the warning area through WarningVisibility.
        /// </summary>
        public string Warning
        {
            get { return warning; }
            set
            {
                this.SetProperty(ref warning, value);
                WarningVisibility = !string.IsNullOrEmpty(value);
            }
        }

        private bool warningVisibility;
        public bool WarningVisibility
        {
            get { return warningVisibility; }
            set
            {
                this.SetProperty(ref warningVisibility, value);
            }
        }

        private bool flag;

        private ImageSource _StepImage;
        public ImageSource StepImage
        {
            get { return _StepImage; }
            set
            {
                this.SetProperty(ref _StepImage, value);
            }
        }

        private bool _IsChecking;
        public bool IsChecking
        {
            get { return _IsChecking; }
            set
            {
                this.SetProperty(ref _IsChecking, value);
            }
        }
        #endregion


        public WhatsAppGuiderViewModel()
        {
            NextWStepCommand = new DelegateCommand(OnNext);
            HelpCommand = new DelegateCommand(OnHelp);
            BackAndReInstallCommand = new DelegateCommand<BuildAndroid>(OnBackAndReInstall);
        }

        private void OnHelp()
        {
            OpenDialogWindow(DialogWindowName.HelpDialogWindow, "", true);
        }

        public void OnNext()
        {
            try
            {
                // Set before the worker starts so the busy state shows at once; the worker clears
                // it when its switch ends.
                IsChecking = true;
                FunctionInvoke.InvokeByThread(
                    () =>
                    {
                        // A fresh BuildAndroid is built on every click from the device's IP and
                        // serial number.
                        BuildAndroid buildAndroid = new BuildAndroid(_CurrentDevice.IP, _CurrentDevice.SerialNumber);
                        CurrentDeviceName = _CurrentDevice.DeviceInfo.deviceName;
                        IsChecking = true;
                        switch (whatsAppStep)
                        {
                            // 连接上了，首先需要备份
                            case WhatsAppStepMode.BACKUP:
                                // On success Backup has already moved whatsAppStep to
                                // INSTALL_ENHANCED, so the next click starts from the install
                                // check.
                                if (Backup(buildAndroid))
                                {
                                    // For example step 2 of 4: "WhatsAppGuider_Step" is formatted
                                    // with 2 and AllGuiderStep, then followed by the step title
                                    // formatted with the device name.
                                    Title = string.Format(GetResourceValue("WhatsAppGuider_Step"), 2, AllGuiderStep) + string.Format(GetResourceValue("WhatsAppGuider_Step2_Tilte"), CurrentDeviceName);
                                    Description = GetResourceValue("WhatsAppGuider_Step2_Tip");
                                    Warning = GetResourceValue("WhatsAppGuider_Step2_warning");
                                    StepImage = GetImageSourceValue("SocialManager_AndroidToPhone_WhatsApp_Step2_" + _cultureName);
                                }
                                break;
                            case WhatsAppStepMode.INSTALL_ENHANCED:
                                // Later steps repeat every earlier check first, so a device whose
                                // state changed since the last click is sent back to the first
                                // step that fails.
                                if (Backup(buildAndroid))
                                {
                                    // 假设当前设备是安卓，且没有安装不支持的whatsapp，那么则需要安装定制版的whatsapp
                                    if (InstallEnhanced(buildAndroid))
                                    {
                                        Title = string.Format(GetResourceValue("WhatsAppGuider_Step"), 3, AllGuiderStep) + string.Format(GetResourceValue("WhatsAppGuider_Step3_Tilte"), CurrentDeviceName);
                                        Description = GetResourceValue("WhatsAppGuider_Step3_Tip");
                                        Warning = "";
                                        StepImage = GetImageSourceValue("SocialManager_AndroidToPhone_WhatsApp_Step3_" + _cultureName);
                                    }
                                }
                                break;
                            case WhatsAppStepMode.OPEN_PERMISSION:
                                //用户存储目录读取
                                if (Backup(buildAndroid))
                                {
                                    // 假设当前设备是安卓，且没有安装不支持的whatsapp，那么则需要安装定制版的whatsapp
                                    if (InstallEnhanced(buildAndroid))
                                    {
                                        // 安装完成定制版的whatsapp后，开始检查对应的安卓设备的权限
                                        if (OpenPermission(buildAndroid))
                                        {
                                            Title = string.Format(GetResourceValue("WhatsAppGuider_Step"), 4, AllGuiderStep) + string.Format(GetResourceValue("WhatsAppGuider_Step4_Tilte"), CurrentDeviceName);
                                            Description = GetResourceValue("WhatsAppGuider_Step4_Tip");
                                            Warning = GetResourceValue("WhatsAppGuider_Step4_Warning");
                                            StepImage = GetImageSourceValue("SocialManager_AndroidToPhone_WhatsApp_Step4_" + _cultureName);
                                        }
                                    }
                                }
                                break;
                            case WhatsAppStepMode.SIGN_RESTORE:
                                //备份数据
                                if (Backup(buildAndroid))
                                {
                                    // 假设当前设备是安卓，且没有安装不支持的whatsapp，那么则需要安装定制版的whatsapp
                                    if (InstallEnhanced(buildAndroid))
                                    {
                                        // 安装完成定制版的whatsapp后，开始检查对应的安卓设备的权限
                                        if (OpenPermission(buildAndroid))
                                        {
                                            // The only path in the guide that closes the dialog
                                            // with true; a failed restore check keeps the step 4
                                            // warning shown.
                                            if (CheckRestore(buildAndroid))
                                            {
                                                this.CloseDialog(true);
                                            }
                                            else
                                            {
                                                Warning = GetResourceValue("WhatsAppGuider_Step4_Warning");
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                        IsChecking = false;
                    });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 检测还原是否操作成功，没有则 退回到指定的步骤，给出对应的提示,成功返回true
        /// </summary>
        /// <param name="buildAndroid"></param>
        /// <returns></returns>
        private bool CheckRestore(BuildAndroid buildAndroid)
        {
            // A confirmed restore returns true. Otherwise the user is asked, and an OK counts as
            // success. If the user declines, the next click retries SIGN_RESTORE, or restarts at
            // BACKUP when the user chose to uninstall.
            if (buildAndroid.CheckRestore())
            {
                return true;
            }
            if (CreateNoRestoreDialog())
            {
                return true;
            }
            // For example, after OnBackAndReInstall has run, the step becomes BACKUP and the texts
            // switch to the reinstall prompt with the step 2 image.
            whatsAppStep = !clickBackAndReInstall ? WhatsAppStepMode.SIGN_RESTORE : WhatsAppStepMode.BACKUP;

            // 当用户点击了卸载时，需要退回到第二步，备份
            if (clickBackAndReInstall)
            {
                Title = string.Format(GetResourceValue("AndroidWhatspp_install_alertTitle"), CurrentDeviceName);
                Description = GetResourceValue("AndroidWhatspp_install_alertSubTitle");
                StepImage = GetImageSourceValue("SocialManager_AndroidToPhone_WhatsApp_Step2_" + _cultureName);
            }
            // Reset so that only the first failed check after an uninstall goes back to BACKUP.
            clickBackAndReInstall = false;
            return false;
        }

        /// <summary>
        /// Shows the prompt on the UI thread and returns the user's choice stored in res.
        /// </summary>
        private bool CreateNoRestoreDialog()
        {
            bool res = false;
            string title = GetResourceValue("AndroidWhatspp_Restore_alertTitle");
            FunctionInvoke.InvokeByMainThread(() =>
            {
                TextBlock subtext = new TextBlock()
                {
                    Foreground = GetBrushValue("Brush_Foreground_Normal"),
                    TextWrapping = TextWrapping.Wrap,
                    HorizontalAlignment = HorizontalAlignment.Left
                };
                subtext.Text = GetResourceValue("AndroidWhatspp_Restore_alertSubTitle1");
                // Shown with OK and Cancel so the returned bool carries the user's choice.
                res = OpenConfirmationWindow(subtext, title, ConfirmWindowButtonType.OkandCancel);
            });
            return res;
        }

        /// <summary>
        /// 卸载现有的安卓whatsapp，然后回到第二步
        /// </summary>
        /// <param name="buildAndroid"></param>
        private void OnBackAndReInstall(BuildAndroid buildAndroid)
        {
            // Uninstalls the custom WhatsApp build and marks the choice, so the next failed
            // restore check restarts at BACKUP.
            buildAndroid.UninstallCustomWhatsapp();
            clickBackAndReInstall = true;//当用户点击卸载时，需要标注
        }
        /// <summary>
        /// 开启用户读取权限
        /// </summary>
        /// <param name="buildAndroid"></param>
        /// <returns></returns>
        private bool OpenPermission(BuildAndroid buildAndroid)
        {
            // Granted permission moves the flow to SIGN_RESTORE. Otherwise the device is asked to
            // open WhatsApp's info screen, a prompt is shown, and the flow stays at
            // OPEN_PERMISSION.
            var isOpen = buildAndroid.CheckOpenStoragePermission();
            if (isOpen)
            {
                whatsAppStep = WhatsAppStepMode.SIGN_RESTORE;
                return true;
            }
            buildAndroid.OpenWhatsAppInfo();
            string title = GetResourceValue("AndroidWhatspp_Permisson_alertTitle");
            string descruption = GetResourceValue("AndroidWhatspp_Permisson_alertSubTitle");
            OpenConfirmationWindow(title, descruption, ConfirmWindowButtonType.Ok);

            whatsAppStep = WhatsAppStepMode.OPEN_PERMISSION;
            return false;
        }

        /// <summary>
        /// 备份whatsapp数据
        /// </summary>
        /// <param name="buildAndroid"></param>
        /// <returns></returns>
        private bool Backup(BuildAndroid buildAndroid)
        {
            // WhatsApp present with a backup moves the flow to INSTALL_ENHANCED. If it is present
            // without a backup, a prompt is shown and the step is left unchanged. If WhatsApp is
            // not installed, a prompt is shown and the step is set to BACKUP inside the
            // main-thread callback.
            if (buildAndroid.CheckAndroidWhatsappExist())
            {
                if (buildAndroid.CheckBackup())
                {
                    whatsAppStep = WhatsAppStepMode.INSTALL_ENHANCED;
                    return true;
                }
                else
                {
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        string title = string.Format(GetResourceValue("AndroidWhatspp_NoBackup_AlertTitle"), CurrentDeviceName);
                        string descruption = GetResourceValue("AndroidWhatspp_NoBackup_AlertSubTitle");
                        OpenConfirmationWindow(title, descruption, ConfirmWindowButtonType.Ok);
                    });
                }
                return false;
            }
            else
            {   // 未安装
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    string title = string.Format(GetResourceValue("whatsapp_notInstall_alert"));
                    OpenConfirmationWindow(title, ConfirmWindowButtonType.Ok);
                    whatsAppStep = WhatsAppStepMode.BACKUP;
                });
            }
            return false;
        }
        /// <summary>
        /// 安装支持版的whatsapp
        /// </summary>
        /// <param name="buildAndroid"></param>
        /// <returns></returns>
        private bool installEnhancedWhatsapp(BuildAndroid buildAndroid)
        {
            var WhatsappType = buildAndroid.CheckAndroidWhatsappType();
            if (WhatsappType == 0 || WhatsappType == 1)// 当前安卓已安装不兼容的whatsapp或小商的whatsapp,则安装我们所支持的版本
            {
                if (buildAndroid.InstallSpecificWhatsApp())
                {
                    whatsAppStep = WhatsAppStepMode.SIGN_RESTORE;
                    return true;
                }
            }
            return false;
        }

        private bool InstallEnhanced(BuildAndroid buildAndroid)
        {
            // Type 2 or 3 counts as a supported build already present. Any other type triggers
            // uninstalling the official app and then installing the specific build, and both must
            // succeed to reach OPEN_PERMISSION.
            var WhatsappType = buildAndroid.CheckAndroidWhatsappType();
            if (WhatsappType == 2 || WhatsappType == 3)// 已安装我们所支持的版本
            {
                whatsAppStep = WhatsAppStepMode.OPEN_PERMISSION;
                return true;
            }
            else
            {
                if (buildAndroid.UninstallOfficalWhatsapp())
                {
                    if (buildAndroid.InstallSpecificWhatsApp())
                    {
                        whatsAppStep = WhatsAppStepMode.OPEN_PERMISSION;
                        return true;
                    }
                }
            }

            // Reached when uninstalling or installing fails; shows the uninstall prompt and keeps
            // the flow at INSTALL_ENHANCED.
            FunctionInvoke.InvokeByMainThread(() =>
            {
                OpenConfirmationWindow(CreateUninstallApkText(), ConfirmWindowButtonType.Ok);
            });
            whatsAppStep = WhatsAppStepMode.INSTALL_ENHANCED;
            return false;
        }

        /// <summary>
        /// 因为APP版whatsapp目前是不被支持的，提示卸载
        /// </summary>
        /// <returns></returns>
        private TextBlock CreateUninstallApkText()
        {
            // Builds the uninstall prompt as a TextBlock with a clickable part whose command runs
            // OnClick.
            return UITool.CreateClickTextBlock(GetResourceValue("whatsppAndroidToiOS_Step2_uninstall_alertTitle"), GetBrushValue("Brush_Foreground_Normal"), "XXXX", GetResourceValue("iTunes_fullDiskAccess_help"), new DelegateCommand(OnClick), "StyleFontButton");
        }

        private void OnClick()
        {
            // Handler for the clickable part of the uninstall prompt; it opens a help page in the
            // browser.
            WebTool.OpenWebPage("https://www.vendor.example/faq/transfer-faqs.htm#quescate13");
        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            // Subscribes on every opening; the disconnect handler removes the subscription.
            RegistEvent();
            _CurrentDevice = parameters.GetValue<AdbDevice>(DialogWindowParameter.CurrentAdbDevice.ToString());
            whatsAppStep = WhatsAppStepMode.BACKUP;
            // Runs after _CurrentDevice is assigned, because InitionPanel reads the device name.
            InitionPanel();
        }

        private void InitionPanel()
        {
            // Fills _cultureName, which OnNext later uses to choose the images for each step.
            initionIMage();
            ChecktargetWhatsapp = false;
            AllGuiderStep = 4;
            TargetDeviceName = this._CurrentDevice.DeviceInfo.deviceName;
            // For example "step 1 of 4" followed by the step 1 title formatted with the device
            // name.
            Title = string.Format(GetResourceValue("WhatsAppGuider_Step"), 1, AllGuiderStep) + string.Format(GetResourceValue("WhatsAppGuider_Step1_Tilte"), TargetDeviceName);

            Description = GetResourceValue("WhatsAppGuider_Step1_Tip");
            Warning = GetResourceValue("WhatsAppGuider_Step1_Warning");
            NextTip = GetResourceValue("Button_Next");
            CurrentGuiderStep = 1;
        }

        /// <summary>
        /// Chooses the texts for the first unmet condition: no backup, then a build type other than
        /// 2 or 3, then missing storage permission, then a restore not yet done; when all four
        /// checks pass, the texts stay as they are.
        /// </summary>
        private void CheckAndroidDevice(BuildAndroid buildAndroid)
        {
            if (buildAndroid.CheckBackup())
            {
                if (buildAndroid.CheckAndroidWhatsappType() == 2 || buildAndroid.CheckAndroidWhatsappType() == 3)
                {
                    if (buildAndroid.CheckOpenStoragePermission())
                    {
                        if (!buildAndroid.CheckRestore())
                        {
                            this.Title = GetResourceValue("Step1") + string.Format(GetResourceValue("Restore_WhatsApp"), TargetDeviceName);
                            this.Description = GetResourceValue("Restore_WhatsApp_Tip");
                            StepImage = GetImageSourceValue("SocialManager_AndroidToPhone_WhatsApp_Step4_" + _cultureName);
                        }
                    }
                    else
                    {
                        this.Title = GetResourceValue("Step1") + string.Format(GetResourceValue("Promiss_WhatsApp"), TargetDeviceName);
                        this.Description = GetResourceValue("Promiss_WhatsApp_Tip");
                        StepImage = GetImageSourceValue("SocialManager_AndroidToPhone_WhatsApp_Step3_" + _cultureName);
                    }
                }
                else
                {
                    this.Title = GetResourceValue("Step1") + string.Format(GetResourceValue("inStall_WhatsApp"), TargetDeviceName);
                    this.Description = GetResourceValue("inStall_WhatsApp_Tip");
                    StepImage = GetImageSourceValue("SocialManager_AndroidToPhone_WhatsApp_Step2_" + _cultureName);
                }
            }
            else
            {
                this.Title = GetResourceValue("Step1") + string.Format(GetResourceValue("Backup_WhatsApp"), TargetDeviceName);
                this.Description = GetResourceValue("Backup_WhatsApp_Tip");
                StepImage = GetImageSourceValue("SocialManager_AndroidToPhone_WhatsApp_Step1_" + _cultureName);
            }
        }

        string _cultureName;
        /// <summary>
        /// Reduces the configured culture to an image suffix by substring tests in the order ja,
        /// fr, de, ar, zh. Here ja keeps its own suffix, zh and any other value map to en, and an
        /// empty setting also gives en.
        /// </summary>
        private void initionIMage()
        {
            _cultureName = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.LanguageConfig, CSecondNodeKey.LanguageConfigFirst);
            if (!string.IsNullOrEmpty(_cultureName))
            {
                if (_cultureName.Contains("ja"))
                {
                    _cultureName = "ja";
                }
                else if (_cultureName.Contains("fr"))
                {   // 法文
                    _cultureName = "fr";
                }
                else if (_cultureName.Contains("de"))
                {   // 德文
                    _cultureName = "de";
                }
                else if (_cultureName.Contains("ar"))
                {
                    _cultureName = "ar";
                }
                else if (_cultureName.Contains("zh"))
                {   // 中文
                    _cultureName = "en";
                }
                else
                {   // 其他的使用en的图片
                    _cultureName = "en";
                }
            }
            else
            {
                _cultureName = "en";
            }
            // Shows the step 1 image as soon as the suffix is known.
            StepImage = GetImageSourceValue("SocialManager_AndroidToPhone_WhatsApp_Step1_" + _cultureName);
        }

        // 监听当前设备的断开
        private void RegistEvent()
        {
            // Links the guide's lifetime to the device connection through the AndroidConnect
            // singleton.
            AndroidConnect.Instance.DeviceDisconnectedEvent += Connection_DeviceDisconnectedEvent;
        }

        private void UnregistEvent()
        {
            AndroidConnect.Instance.DeviceDisconnectedEvent -= Connection_DeviceDisconnectedEvent;
        }

        /// <summary>
        /// Closes the dialog with false whenever the event fires, then unsubscribes so later events
        /// no longer reach this instance.
        /// </summary>
        private void Connection_DeviceDisconnectedEvent(AdbDevice obj)
        {
            this.CloseDialog(false);
            UnregistEvent();
        }
    }
}
