/*
 * Drives a feedback dialog. When the dialog opens, it records a tracing event, reads the language
 * and version, and on a worker thread copies error logs from the app data folder into a temp
 * FeedBack folder, zipping them into an attachment. The user can add more files through a file
 * picker; each becomes a FeedBackModel in DataList with commands to remove it or show it in
 * Explorer. Submitting validates the form, zips multiple attachments into one archive, uploads
 * each remaining item with an HTML body built from the form, and closes the dialog once any upload
 * reports success. IsUploading blocks a second submit and closing while a send runs.
 */
using Core.Json;
using Core.Tracing;
using Core.Tracing.Enum;
using Module.Base;
using Module.Base.ViewModel.DialogWindow;
using Module.Base.ViewModel.Module;
using Module.FeedBack.Models;
using Module.FeedBack.Uitilites;
using Utilities.ThreadInvoke;
using Project.Enums.Control;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Resource;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Media;
using Utilities;
using Utilities.AppTool;
using Utilities.Config;
using Utilities.FileOperation;
using Utilities.TWeb;
using Utilities.WPF.UI;
using Utilities.ZIP;

using Utilities.WPF.UI;
using Utilities.Exceptions;

using System.Collections.ObjectModel;
using Prism.Commands;
using System.IO;
using System.Windows.Forms;
using System.Linq;

using Utilities.ThreadInvoke;

using System.Threading;
using System.Diagnostics;

namespace Module.FeedBack.ViewModels
{
    public class FeedBackViewModel : DialogWindowBase
    {
        /// <summary>
        /// Collects failure text from log preparation and zipping, whose methods catch their
        /// exceptions instead of letting them reach the caller.
        /// </summary>
        private StringBuilder errorTxt = new StringBuilder();
        /// <summary>
        /// Per-file cap on files the user picks: 2 × 1024 × 1024 = 2,097,152 bytes. The generated
        /// log zip is exempt in AddFileToList.
        /// </summary>
        private long _limitUploadSize = 2 * 1024 * 1024;
        /// <summary>
        /// Defaults only: DialogOpened overwrites both from the resources and the current culture,
        /// then falls back to "EN" and "0.0.1" when those come back empty.
        /// </summary>
        private string _language = "en";
        private string _versionGA = "en";
        /// <summary>
        /// When true, DialogOpened gathers and zips logs in the background; when false, it hides
        /// the log area through LogVisual instead.
        /// </summary>
        private bool _NeedLog = true;
        private Dictionary<string, string> googledic;
        #region field

        /// <summary>
        /// True while PrepareFile runs on the worker thread started by DialogOpened.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Set to true after a successful submit, just before the dialog closes.
        /// </summary>
        private bool sendSuccessVisual = false;
        private bool logVisual = true;
        private string userNameText;
        private string emailText;
        private string submitTitleText;
        private string submitDeviceText;
        /// <summary>
        /// Zero means no question type was chosen; CheckDataAvailable rejects any value of zero or
        /// below, and GetBody uses the value as a suffix of a resource key.
        /// </summary>
        private int selectedQuestionIndex;
        private string submitTitleDecriptionText;
        /// <summary>
        /// Attachments shown in the dialog, including the generated log zip, which counts toward
        /// the five-entry limit in AddSendFeedBackFile.
        /// </summary>
        private ObservableCollection<FeedBackModel> _dataList = new ObservableCollection<FeedBackModel>();
        /// <summary>
        /// Set for the whole duration of a submit; it makes SubmiteLogFile return early and
        /// CanClose refuse to close.
        /// </summary>
        private bool isUploading = false;
        private bool isErrorVisibility = false;
        private string errorText;
        private Brush errorForground;
        private DelegateCommand _addSendFileCommand;

        #endregion


        #region property

        public bool IsLoading
        {
            get => isLoading;
            set
            {
                isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public bool SendSuccessVisual
        {
            get => sendSuccessVisual;

            set
            {
                sendSuccessVisual = value;
                RaisePropertyChanged("SendSuccessVisual");
            }
        }

        public bool LogVisual
        {
            get => logVisual;

            set
            {
                logVisual = value;
                RaisePropertyChanged("LogVisual");
            }
        }

        public string UserNameText
        {
            get => userNameText;
            set
            {
                userNameText = value;
                RaisePropertyChanged("UserNameText");
            }
        }

        public string EmailText
        {
            get => emailText;
            set
            {
                emailText = value;
                RaisePropertyChanged("EmailText");
            }
        }

        public string SubmitTitleText
        {
            get => submitTitleText;
            set
            {
                submitTitleText = value;
                RaisePropertyChanged("SubmitTitleText");
            }
        }

        public string SubmitDeviceText
        {
            get => submitDeviceText;
            set
            {
                // Unlike the other setters here, SetProperty raises the change notification only
                // when the new value differs from the stored one.
                SetProperty(ref submitDeviceText,value);
            }
        }

        public int SelectedQuestionIndex
        {
            get => selectedQuestionIndex;
            set
            {
                SetProperty(ref selectedQuestionIndex, value);
            }
        }
        public string SubmitTitleDecriptionText
        {
            get => submitTitleDecriptionText;
            set
            {
                submitTitleDecriptionText = value;
                RaisePropertyChanged("SubmitTitleDecriptionText");
            }
        }
        public bool IsUploading
        {
            get { return isUploading; }
            set
            {
                isUploading = value;
                RaisePropertyChanged("IsUploading");
            }
        }

        public bool IsErrorVisibility
        {
            get { return isErrorVisibility; }
            set
            {
                isErrorVisibility = value;
                RaisePropertyChanged("IsErrorVisibility");
            }
        }
        public string ErrorText
        {
            get { return errorText; }
            set
            {
                errorText = value;
                RaisePropertyChanged("ErrorText");
            }
        }
        public Brush ErrorForground
        {
            get { return errorForground; }
            set
            {
                errorForground = value;
                RaisePropertyChanged("ErrorForground");
            }
        }
        public DelegateCommand AddSendFileCommand
        {
            // A new DelegateCommand is built on every read, so each binding that reads the
            // property gets its own instance.
            get { return new DelegateCommand(() => { AddSendFeedBackFile(); }); }
            set { _addSendFileCommand = value; }
        }
        public DelegateCommand SubmitClickCommand { get; }
        public DelegateCommand CancelClickCommand { get; }
        public DelegateCommand CloseCommand { get; }
        public DelegateCommand TextBoxGotFocusCommand { get; }

        public ObservableCollection<FeedBackModel> DataList
        {
            get => _dataList;
            // No change notification is raised here, so views see additions and removals only
            // through the ObservableCollection's own events.
            set
            {
                _dataList = value;
            }
        }
        #endregion
        /// <summary>
        /// Subfolder names under the app data path whose files are copied into the log bundle;
        /// DialogOpened sets it to a single "ErrorLog" entry.
        /// </summary>
        private List<string> folderList = new List<string>();

        /// <summary>
        /// Wires the commands and pre-fills the email and user name from the user section of the
        /// configuration.
        /// </summary>
        public FeedBackViewModel(IRegionManager regionManager)
        {
            SubmitClickCommand = new DelegateCommand(SubmiteLogFile);
            CancelClickCommand = new DelegateCommand(CancelClick);
            CloseCommand = new DelegateCommand(OnCloseCommand);
            TextBoxGotFocusCommand = new DelegateCommand(TextBoxGotFocus);
            EmailText = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.User, CSecondNodeKey.Email);
            UserNameText = ConfigTool.Instance.GetValueOfSecondNode<string>(CRootKey.User, CSecondNodeKey.PrimaryUserName);
        }

        private void OnCloseCommand()
        {
            CloseDialog(true);
        }

        private void TextBoxGotFocus()
        {
            // Clears the message text when a text box gains focus, leaving IsErrorVisibility as it
            // was.
            ErrorText = "";
        }

        private void CancelClick()
        {
            CloseDialog(true);
        }

        /// <summary>
        /// Runs on the worker thread started by DialogOpened and needs folderList to be set first.
        /// If the app data folder is missing, it records an error and stops without touching the
        /// temp folder. Otherwise it copies each listed subfolder into FeedBack\LogFile and zips
        /// the result into an attachment.
        /// </summary>
        private void PrepareFile()
        {
            var path = ApplicationTool.GetAPPDATAPath();
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                errorTxt.AppendLine("Log file temp path is null.");
                System.Diagnostics.Trace.TraceError("Log file temp path is null.");
                return;
            }
            // The same temp FeedBack folder is used by CompressedFiles and deleted by CanClose.
            var saveFolder = Path.Combine(Path.GetTempPath(), "FeedBack");
            if (!Directory.Exists(saveFolder))
            {
                Directory.CreateDirectory(saveFolder);
            }
            else
            {
                // A folder left from an earlier run is removed through DirectoryTool before new
                // logs are copied; CopyFile creates the target subfolders it needs.
                DirectoryTool.DeleteFolder(saveFolder);
            }
            var fileFolder = Path.Combine(saveFolder, "LogFile");
            try
            {
                foreach (var folder in folderList)
                {
                    var source = Path.Combine(path, folder);
                    var target = Path.Combine(fileFolder, folder);
                    CopyFile(source, target);
                }
                // Upload format zip
                if (fileSize > 0)
                {
                    ZipFileOutPut(saveFolder, fileFolder);
                }


            }
            catch (Exception ex)
            {
                // Any copy or zip failure ends preparation here; the dialog still opens with
                // whatever attachments exist.
                errorTxt.AppendLine("Create log file failed: " + ex.Message);
                System.Diagnostics.Trace.TraceInformation("Create log file failed:" + ex.Message);
            }
        }
        /// <summary>
        /// Copies only the top-level files of source, with no recursion, and adds each copied size
        /// to fileSize. A missing source returns silently. Example: a folder holding 1 MiB and 5
        /// MiB files copies only the first, adding 1,048,576 to fileSize.
        /// </summary>
        private void CopyFile(string source, string target)
        {
            if (!Directory.Exists(source))
            {
                return;
            }

            Directory.CreateDirectory(target);
            var files = Directory.GetFiles(source);
            foreach (var f in files)
            {
                var info = new FileInfo(f);
                // Files over 4 × 1024 × 1024 = 4,194,304 bytes are skipped and never reach the
                // bundle.
                if (info.Length > 1024 * 1024 * 4)
                {
                    continue;
                }
                fileSize += info.Length;
                // File.Copy without the overwrite flag throws if the target exists; PrepareFile
                // catches that.
                File.Copy(f, Path.Combine(target, info.Name));
            }
        }
        /// <summary>
        /// Writes logfile.zip directly in saveFolder, next to the LogFile folder it compresses,
        /// replacing any earlier zip. It then adds the zip to DataList as a log item, which skips
        /// the 2 MiB check.
        /// </summary>
        private void ZipFileOutPut(string saveFolder, string fileFolder)
        {
            try
            {
                string path = Path.Combine(saveFolder, "logfile.zip");
                if (File.Exists(path))
                {
                    FileTool.DeleteFile(path);
                }
                ZipClass.MakeZipFile(ZipClass.GetFiles(fileFolder), path);
                AddFileToList(path, true);
            }
            catch (Exception ex)
            {
                errorTxt.AppendLine("Zip file failed: " + ex.Message);
                Trace.TraceInformation("Zip file failed:" + ex.Message);
            }
        }

        /// <summary>
        /// Hides the message panel and shows a multi-select file picker, then adds the picked files
        /// in order. The count check runs before each add, so once DataList holds five entries the
        /// warning is shown and the remaining picks are dropped. Files that are rejected for size
        /// do not stop the loop.
        /// </summary>
        public void AddSendFeedBackFile()
        {
            HideErrorPanel();
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                List<string> filePathList = openFileDialog.FileNames.ToList();
                if (filePathList != null && filePathList.Count > 0)
                {
                    for (int i = 0; i < filePathList.Count; i++)
                    {
                        if (DataList.Count >= 5)
                        {
                            SetError(false, Resource.Utilities.ResourceManager.GetResourceValue("FeedBackControl_UploadWarnTips"));
                            return;
                        }
                        this.AddFileToList(filePathList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// The model is built and added on the main thread because DataList is bound to the view.
        /// Files the user picks that are larger than _limitUploadSize are refused with a warning;
        /// the log zip, passed with isLog true, is always added.
        /// </summary>
        private void AddFileToList(string path, bool isLog = false)
        {
            FunctionInvoke.InvokeByMainThread(() =>
            {
                // This local shadows the fileSize field and holds only this file's length.
                long fileSize = new FileInfo(path).Length;
                if (!isLog && fileSize > this._limitUploadSize)
                {
                    SetError(false, Resource.Utilities.ResourceManager.GetResourceValue("FeedBackControl_UploadWarnTips"));
                    return;
                }
                FeedBackModel model = new FeedBackModel();
                model.FileName = System.IO.Path.GetFileName(path);
                model.FilePath = path;
                model.FileSize = fileSize;
                model.FileImage = GetImageSourceValue("IMG_Feedback_Compress");
                // Both commands capture this model, so each list row removes or reveals its own
                // file.
                model.CancelCommand = new DelegateCommand(() => { CancelUploadFile(model); });
                model.FindFileCommand = new DelegateCommand(() => { OnFindFileCommand(model); });
                DataList.Add(model);
            });
        }

        /// <summary>
        /// Removes the item on the main thread; it does nothing if the model is null or already
        /// gone.
        /// </summary>
        private void CancelUploadFile(FeedBackModel model)
        {
            FunctionInvoke.InvokeByMainThread(() =>
            {
                if (model != null && DataList.Contains(model))
                {
                    DataList.Remove(model);
                }
            });
        }

        /// <summary>
        /// Opens Explorer with the file selected via "/select,path". It does nothing if the file no
        /// longer exists, and launch failures are only traced.
        /// </summary>
        private void OnFindFileCommand(FeedBackModel model)
        {
            FunctionInvoke.InvokeByMainThread(() =>
            {
                if (File.Exists(model.FilePath))
                {
                    try
                    {
                        Process.Start("Explorer", string.Format("/select,{0}", model.FilePath));
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.TraceInformation("OnFindFileCommand :" + ex.ToString());
                    }
                }
            });
        }

        /// <summary>
        /// Tracing is recorded before validation, so every click is counted even when the submit is
        /// rejected. After validation, the work moves to a worker thread: DataList is snapshotted,
        /// attachments are reduced to at most one archive when possible, and each remaining item is
        /// uploaded in turn.
        /// </summary>
        public void SubmiteLogFile()
        {
            SetTracingDevice();
            TracingUserAction.Instance.SubmitAction(EventCategory.FeedBack, EventAction.SubmitButton, "By:Click");


            // Guards against a second concurrent submit, for example from a double click while a
            // send is still running.
            if (IsUploading || !CheckDataAvailable())
            {
                return;
            }
            IsUploading = true;
            SetError(true, Resource.Utilities.ResourceManager.GetResourceValue("FeedBack_text_Submiting"));
            FunctionInvoke.InvokeByThread(async () =>
            {
                List<FeedBackModel> uploadFilesList = DataList.ToList();
                // Example: three attachments are replaced by one logfiles.zip model; a single
                // attachment is uploaded as it is; with none, an empty model with a null FilePath
                // is added so the text-only feedback is still sent.
                if (uploadFilesList.Count > 1)
                {
                    CompressedFiles(uploadFilesList);
                }
                else if (uploadFilesList.Count == 0)
                {
                    uploadFilesList.Add(new FeedBackModel());
                }
                foreach (var item in uploadFilesList)
                {
                    FBUploadModel uploadModel = new FBUploadModel(item.FilePath, new System.Threading.CancellationTokenSource());
                    FeedbackUpload feedbackUpload = new FeedbackUpload();
                    // The progress callback only traces when both progress and size are zero. The
                    // result callback handles "422" as a repeated submission, matching the
                    // Feedback_Repeat texts it shows; any other non-empty result is parsed as
                    // Feedbackfile JSON, and a non-null result marks the item successful. An empty
                    // result leaves IsUploadSuccess at its default.
                    await feedbackUpload.UpLoadFile(submitTitleText, GetBody(), _language, _versionGA, uploadModel, (progress, fileSize, taskId) =>
                    {
                        if (progress == 0 && fileSize == 0)
                        {
                            // Upload File Failed
                            System.Diagnostics.Trace.TraceInformation("Upload file filed: " + taskId);
                        }
                    }, (resultStr) =>
                    {
                        if (!string.IsNullOrEmpty(resultStr))
                        {
                            if (resultStr.Equals("422"))
                            {
                                var title = GetResourceValue("Feedback_Repeat_Title");
                                FunctionInvoke.InvokeByMainThread(() =>
                                {
                                    System.Windows.Controls.StackPanel sp = new System.Windows.Controls.StackPanel();
                                    sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                                    tb.TextWrapping = System.Windows.TextWrapping.Wrap;
                                    tb.Foreground = GetResourceObject("Brush_Foreground_Explian") as Brush;
                                    System.Windows.Documents.Run rn = new System.Windows.Documents.Run();
                                    rn.Text = GetResourceValue("Feedback_Repeat_Submit");
                                    rn.FontSize = 12;
                                    tb.Inlines.Add(rn);
                                    System.Windows.Documents.Run rn1 = new System.Windows.Documents.Run();
                                    rn1.Text = GetResourceValue("Feedback_Repeat_Submit_Tip");
                                    rn1.FontWeight = System.Windows.FontWeights.SemiBold;
                                    tb.Inlines.Add(rn1);
                                    sp.Children.Add(tb);
                                    var btn = Utilities.WPF.UI.UITool.CreateReviewBtn("StyleFontButton");
                                    btn.Content = GetResourceValue("Feedback_Repeat_Submit_Url");
                                    btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    btn.Command = new DelegateCommand(OpenWebURL);
                                    sp.Children.Add(btn);
                                    // If the user picks the Feedback_Repeat_CloseTicket button,
                                    // the page named by Feedback_Repeat_Submit_Url opens; the
                                    // button inside the panel opens the same page.
                                    if (base.OpenConfirmationWindow(sp, title,
                                        Project.Enums.Control.ConfirmWindow.ConfirmWindowButtonType.CancelSubmit,
                                        "Feedback_Repeat_CloseTicket", "Button_Cancel"))
                                    {
                                        OpenWebURL();
                                    }
                                });
                                // The item is marked failed right away, while the confirmation
                                // window is handed to the main thread.
                                item.IsUploadSuccess = false;

                            }
                            else
                            {
                                var deservice = JsonConvert.DeserializeObject<Feedbackfile>(resultStr);
                                if (deservice != null)
                                {
                                    item.IsUploadSuccess = true;
                                }
                            }
                        }
                    });
                }

                // One successful item is enough. If CompressedFiles failed, the list is unchanged
                // and each file is uploaded separately, so a single success among them still
                // counts.
                if (uploadFilesList.FirstOrDefault(p => p.IsUploadSuccess) != null)
                    {
                    SetError(true, Resource.Utilities.ResourceManager.GetResourceValue("FeedBack_text_success"));
                    // Keeps the success message visible for 1.5 s, blocking the worker thread
                    // only, before the dialog closes.
                    Thread.Sleep(1500);
                    SendSuccessVisual = true;
                    // Cleared before CloseDialog because CanClose refuses to close while
                    // isUploading is true.
                    IsUploading = false;
                    SetTracingDevice();
                    TracingUserAction.Instance.SubmitAction(EventCategory.FeedBack, EventAction.SubmitSucceed, "By:Click");
                    CloseDialog(true);
                }
                else
                {
                    SetError(false, Resource.Utilities.ResourceManager.GetResourceValue("FeedBack_text_failed"));
                }
                // Also cleared on the failure path so the user can submit again.
                IsUploading = false;
            });

        }

        /// <summary>
        /// The checks run in order, and only the first failure's message is shown. First,
        /// SubmitTitleText must contain "@". Second, a question type above zero must be chosen.
        /// Third, the description must not be empty after removing "\r\n" pairs: "\r\n\r\n" counts
        /// as empty, but a single space does not.
        /// </summary>
        private bool CheckDataAvailable()
        {
            bool result = true;
            Regex rgx = new Regex("([a-zA-Z0-9_\\.\\-])+\\@(([a-zA-Z0-9\\-])+\\.)+([a-zA-Z0-9]{2,5})+");
            if (SubmitTitleText?.Contains("@") != true)
            {
                SetError(false, Resource.Utilities.ResourceManager.GetResourceValue("FeedBack_EmailValidTips"));
                result = false;
            }

            if (result)
            {
                if (SelectedQuestionIndex <= 0)
                {
                    SetError(false, Resource.Utilities.ResourceManager.GetResourceValue("feedback_question_tips"));
                    result = false;
                }
                else if (string.IsNullOrEmpty(SubmitTitleDecriptionText?.Replace("\r\n", "")))
                {
                    SetError(false, Resource.Utilities.ResourceManager.GetResourceValue("FeedBackControl_DescriptionNullErrorTip"));
                    result = false;
                }
            }

            return result;
        }
        /// <summary>
        /// Maps the current navigation module to the label written into the body; any module not
        /// listed keeps the default label.
        /// </summary>
        private string GetModuleName()
        {
            string moduleName = "HP";
            switch (ModuleBase.CurrentModuleName)
            {
                case NavigationName.Recovery:
                    moduleName = "Recovery";
                    break;
                case NavigationName.Extract:
                    moduleName = "Extract";
                    break;
                case NavigationName.Repair:
                    moduleName = "Repair";
                    break;
                case NavigationName.ReInstall:
                    moduleName = "Reinstall";
                    break;
                case NavigationName.Remove:
                    moduleName = "Remove";
                    break;
                case NavigationName.Bypass:
                    moduleName = "Bypass";
                    break;
                case NavigationName.Clean:
                    moduleName = "Clean";
                    break;
            }
            return moduleName;
        }
        /// <summary>
        /// Builds the HTML fragment sent with each upload, wrapping each field in
        /// &lt;br&gt;…&lt;/br&gt;. The Device line is added only when the device text is non-empty.
        /// The question type text comes from the resource key "feedback_question_type" plus the
        /// index, so index 2 reads "feedback_question_type2". The description is inserted as typed.
        /// </summary>
        private string GetBody()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<br><b>OS:</b> Win</br>");
            sb.Append("<br><b>Module:</b> "+ GetModuleName() + "</br>");
            if(!string.IsNullOrEmpty(SubmitDeviceText))
                sb.Append("<br><b>Device:</b> " + SubmitDeviceText + "</br>");
            sb.Append("<br><b>Question Type:</b> " + GetResourceValue("feedback_question_type" + SelectedQuestionIndex.ToString()) + "</br>");
            sb.Append("<br>" + SubmitTitleDecriptionText + "</br>");
            return sb.ToString();
        }
        
        private void OpenWebURL()
        {
            WebTool.OpenWebPage(GetResourceValue("Feedback_Repeat_Submit_Url"));
        }
        /// <summary>
        /// Running total of bytes copied by CopyFile during PrepareFile; the log zip is made only
        /// when it is above zero.
        /// </summary>
        private long fileSize = 0;

        /// <summary>
        /// Copies each attachment that still exists into FeedBack\LogFiles, which is first deleted
        /// to clear an earlier run, using target paths from FileTool.GetAvailableFilePath. It then
        /// zips that folder into logfiles.zip and replaces the list contents with one model for the
        /// zip. The log zip from PrepareFile lives one level up and is copied like any other
        /// attachment. On an exception, the list is left unchanged.
        /// </summary>
        private void CompressedFiles(List<FeedBackModel> uploadList)
        {
            try
            {
                var saveFolder = Path.Combine(Path.GetTempPath(), "FeedBack");
                if (!Directory.Exists(saveFolder))
                {
                    Directory.CreateDirectory(saveFolder);
                }
                var fileFolder = Path.Combine(saveFolder, "LogFiles");
                if (Directory.Exists(fileFolder))
                {
                    DirectoryTool.DeleteFolder(fileFolder);
                }
                foreach (var f in uploadList)
                {
                    if (!string.IsNullOrEmpty(f.FilePath) && File.Exists(f.FilePath))
                    {
                        var value = Path.GetFileName(f.FilePath);
                        FileTool.CopyFile(f.FilePath, FileTool.GetAvailableFilePath(Path.Combine(fileFolder, value)));
                    }
                }
                string path = Path.Combine(fileFolder, "logfiles.zip");
                if (File.Exists(path))
                {
                    FileTool.DeleteFile(path);
                }
                ZipClass.MakeZipFile(ZipClass.GetFiles(fileFolder), path);
                // Clearing and refilling the caller's list, rather than returning a new one, is
                // what makes SubmiteLogFile upload the archive instead of the originals.
                uploadList.Clear();
                FeedBackModel newModel = new FeedBackModel();
                newModel.FilePath = path;
                uploadList.Add(newModel);
            }
            catch (Exception ex)
            {
                errorTxt.AppendLine("Create log files failed: " + ex.Message);
                System.Diagnostics.Trace.TraceInformation("Create log files failed:" + ex.Message);
            }
        }
        /// <summary>
        /// Refuses to close while an upload runs, clearing the message text instead. Otherwise it
        /// deletes the whole temp FeedBack folder, including both zips, before deferring to the
        /// base check.
        /// </summary>
        public override bool CanClose()
        {
            if (isUploading)
            {
                ErrorText = "";
                return false;
            }
            DirectoryTool.DeleteFolder(Path.Combine(Path.GetTempPath(), "FeedBack"));
            return base.CanClose();
        }
        /// <summary>
        /// Reads the version and culture before anything else because uploads use both. It sets the
        /// folders to bundle, records the open event, applies the fallbacks, and then starts log
        /// preparation.
        /// </summary>
        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            _versionGA = GetResourceValue("Product_Version_GA");
            _language = Resource.Utilities.LanguageSwitchTool.Instance.CultureName;
            folderList = new List<string>()
                {
                    "ErrorLog"
                };
            googledic = new Dictionary<string, string>();
            SetTracingDevice();
            TracingUserAction.Instance.SubmitAction(EventCategory.FeedBack, EventAction.Open, "By:Click");
            if (folderList == null)
            {
                folderList = new List<string>();
            }

            if (string.IsNullOrEmpty(_language))
            {
                _language = "EN";
            }

            if (string.IsNullOrEmpty(_versionGA))
            {
                _versionGA = "0.0.1";
            }

            if (_NeedLog)
            {
                // Copying and zipping run off the UI thread so the dialog stays responsive;
                // IsLoading brackets the work for the view.
                FunctionInvoke.InvokeByThread(() =>
                {
                    IsLoading = true;
                    PrepareFile();
                    IsLoading = false;
                });
            }
            else
            {
                LogVisual = false;
            }
        }
        /// <summary>
        /// Used for status and error messages alike: isSuccess only picks the explanatory brush
        /// instead of the warning brush.
        /// </summary>
        public void SetError(bool isSuccess, string text)
        {
            IsErrorVisibility = true;
            ErrorText = text;
            ErrorForground = Resource.Utilities.ResourceManager.GetBrushValue(isSuccess ? "Brush_Foreground_Explian" : "Brush_Foreground_Warning");
        }
        /// <summary>
        /// Called before the file picker opens, so a previous warning does not linger next to the
        /// new picks.
        /// </summary>
        private void HideErrorPanel()
        {
            IsErrorVisibility = false;
            ErrorText = "";
        }
    }
}
