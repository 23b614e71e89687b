/*
 * Downloads the update archive when the dialog opens and then lets the user start the installer.
 * Download7z runs on a background thread, writes the archive to a temp folder and reports progress
 * through the downloader callback. Failure switches the view to the retry panel. InstallExcute
 * copies Update.exe out of the application folder, starts it with the archive path and application
 * details, and shuts the application down. Closing the dialog during a download asks for
 * confirmation and stops the downloader.
 */
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Services.Dialogs;
using Resource.Utilities;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using Utilities.AppTool;
using System.Linq;
using Utilities.ThreadInvoke;
using Core.Downloader.Business;
using Utilities.Exceptions;
using Core.Downloader.Events;
using Core.Tracing.Enum;
using Core.Tracing;
using Utilities.ProcessOperation;
using Utilities.TWeb;
using Project.Enums.Control.ConfirmWindow;
using Project.Enums.Control;
namespace Project.Shell.ViewModel.Window
{
    class UpdateViewModel : DialogWindowBase
    {
        private Downloader _downloder;
        private string _fileName = "droidkit.7z";
        private string _tempPath;


        /// <summary>
        /// The update package's address: the app setting UpdatePackageUrl, else the product's own.
        /// </summary>
        private string _7zUrl = System.Configuration.ConfigurationManager.AppSettings["UpdatePackageUrl"] ?? "https://dl.calrivio.com/droidkit.7z";

        public UpdateViewModel()
        {
            CommandStart = new DelegateCommand(InstallExcute);
            CommandRetry = new DelegateCommand(RestyExcute);
            CommandUpdateFromWebsite = new DelegateCommand(UpdateFromWebsiteExcute);

        }

        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            Download7z();
        }

        private void UpdateFromWebsiteExcute()
        {
            WebTool.OpenWebPage(GetResourceValue("URL_Product"));
        }

        private void RestyExcute()
        {
            Download7z();
        }

        private void InstallExcute()
        {

            try
            {
                SubmitAction("Install Start", "Start");
                // Update.exe runs from a copy in the temp folder rather than from the application
                // directory.
                string targetpath = Path.Combine(Path.GetTempPath(), "calriVio", GetResourceValue("Software_Name"));
                CopyFile("Update.exe", "Update.exe", targetpath);
                StringBuilder builder = new StringBuilder();
                // The four fields are joined by semicolons and wrapped in one pair of quotes,
                // giving one argument: archive path, executable name, base directory, error-log
                // folder. _tempPath must already hold the archive's full path set by Download7z.
                builder.Append("\"" + _tempPath + ";");
                builder.Append(AppDomain.CurrentDomain.FriendlyName + ";");
                builder.Append(AppDomain.CurrentDomain.BaseDirectory + ";");
                builder.Append(Path.Combine(ApplicationTool.GetAPPDATAPath(), "ErrorLog") + "\"");

                string message = "";
                ProcessTool.RunProgress(Path.Combine(targetpath, "Update.exe"), builder.ToString(), true, (error) =>
                {
                    message = error.Message;
                });

                // The application is shut down right after the installer is started; the error
                // action is submitted only if RunProgress reported an error.
                Application.Current.Shutdown();
                if (!string.IsNullOrEmpty(message))
                    SubmitAction("Install Errort", message);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError("Start update exe fialed: " + e.Message);
            }

        }

        /// <summary>
        /// 复制文件到指定目录
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="tarName"></param>
        /// <param name="targetFolder"></param>
        void CopyFile(string fileName, string tarName, string targetFolder)
        {
            Directory.CreateDirectory(targetFolder);

            var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            var target = Path.Combine(targetFolder, tarName);
            if (File.Exists(source))
            {
                File.Copy(source, target, true);
            }
            else
            {
                System.Diagnostics.Trace.TraceWarning("Update: file noe exists, " + source);
            }
        }

        /// <summary>
        /// Resets the panel and progress before each attempt, so Retry starts from 0 and from the
        /// downloading state.
        /// </summary>
        private void Download7z()
        {
            IsShowDownloadFailedPanel = false;
            IsDownloading = true;

            UpdateProgress = 0;
            DownloadText = string.Format(GetResourceValue("MSG_App_Downloading"), "0");

            FunctionInvoke.InvokeByThread(() =>
            {

                string downloadUrl = _7zUrl;
                // If the folder under the system temp path cannot be created, it falls back to an
                // Update folder under the application directory. The file name is appended
                // afterwards in both cases.
                _tempPath = Path.Combine(Path.GetTempPath(), "calriVio", "Update");
                try
                {
                    Directory.CreateDirectory(_tempPath);
                }
                catch (Exception)
                {
                    _tempPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update");
                    Directory.CreateDirectory(_tempPath);
                }
                _tempPath = Path.Combine(_tempPath, _fileName);

                // Each attempt creates a new Downloader and stores it in _downloder, so
                // DialogClosed stops only the most recent one.
                _downloder = new Downloader();
                _downloder.DownloadingCallback += _downloder_DownloadingCallback;
                if (_downloder.Download(downloadUrl, _tempPath))
                {
                    DownloadSuccess();
                    return;
                }
                else
                {
                    DownloadFailed();
                }
            }, "Install", true, (e) =>
            {
                DownloadFailed();
            });
        }




        /// <summary>
        /// Rounds the reported percentage to two decimals, so 37.456 is shown as 37.46 both on the
        /// bar and in the text.
        /// </summary>
        private void _downloder_DownloadingCallback(object sender, DownloadingInfoEventArgs e)
        {

            var percent = Math.Round((double)e.CurrentProgressInPercent, 2);
            UpdateProgress = percent;
            DownloadText = string.Format(GetResourceValue("MSG_App_Downloading"), percent);
        }


        private void DownloadFailed()
        {
            IsShowDownloadFailedPanel = true;
            IsDownloading = false;
        }
        private void DownloadSuccess()
        {
            IsShowDownloadFailedPanel = false;
            IsDownloading = false;

            DownloadText = GetResourceValue("MSG_App_DownloadComplete");
        }

        private void SubmitAction(string actionName, string actionParams)
        {
            TracingUserAction.Instance.SubmitAction(EventCategory.Update, actionName, actionParams);
        }
        #region Setting

        public DelegateCommand CommandStart { get; }
        public DelegateCommand CommandRetry { get; }

        public DelegateCommand CommandUpdateFromWebsite { get; }

        /// <summary>
        /// _downloder is null if no download has been started yet, which is why the
        /// null-conditional call is used.
        /// </summary>
        public override void DialogClosed()
        {
            base.DialogClosed();
            _downloder?.Stop();
        }

        /// <summary>
        /// Closing is always allowed when no download is running. During a download it is allowed
        /// only if the user confirms in the dialog.
        /// </summary>
        public override bool CanClose()
        {
            if(IsDownloading && !OpenConfirmationWindow("", GetResourceValue("MSG_App_ExitConfirm"), ConfirmWindowButtonType.CancelOk))
                return false;

            return true;
        }
        private double updateProgress;

        public double UpdateProgress
        {
            get { return updateProgress; }
            set
            {
                updateProgress = value;
                RaisePropertyChanged("UpdateProgress");
            }
        }
        private string downloadText;

        public string DownloadText
        {
            get { return downloadText; }
            set
            {
                downloadText = value;
                RaisePropertyChanged("DownloadText");
            }
        }
        private bool isDownloading;

        public bool IsDownloading
        {
            get { return isDownloading; }
            set
            {
                isDownloading = value;
                RaisePropertyChanged("IsDownloading");
            }
        }

        private bool isShowDownloadFailedPanel;

        public bool IsShowDownloadFailedPanel
        {
            get { return isShowDownloadFailedPanel; }
            set
            {
                isShowDownloadFailedPanel = value;
                RaisePropertyChanged("IsShowDownloadFailedPanel");
            }
        }
        #endregion
    }
}
