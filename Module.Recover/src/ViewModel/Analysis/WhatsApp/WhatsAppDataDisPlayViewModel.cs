/*
 * Builds a browsable view of chats, calls and media taken from a backup of the connected Android
 * device, and hands the selected items on to a PC export or to a device. On navigation, when
 * IsNeedReadData is set, CreateCategory builds three categories. LoadData then backs the device up
 * into a fresh cache folder on a worker thread. When the backup completes, the handler parses the
 * folder through the IGoogle service into detailModel and fills the media, message and call-log
 * nodes, creating tree nodes on the main thread. OnCommandToPC and OnCommandToDevice group the
 * selection into a dictionary on recoverModuleParameter.whatsAppRecoveryParameter before
 * navigating. detailModel, SourcrPath and Paths are shared between the loading steps and the
 * commands.
 */
using Module.Base;
using Module.Base.Model;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Recover.Model;
using Project.Enums;
using Project.Enums.Control;
using Project.Enums.Data;
using Resource;
using Service.Export;
using Service.Google;
using calriVio.Service.WhatsApp.Backup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Utilities;
using Utilities.AppTool;
using Utilities.Config;
using Utilities.ThreadInvoke;
using Service.Export.Model.SocailModel;
using Project.AndroidData.Connect;
using System.Windows.Media.Imaging;
using Service.Google.Model;
using Service.Android;
using Microsoft.Win32;
using PartitionScan.Utilities;
using Prism.Services.Dialogs;

namespace Module.Recover.ViewModel.Analysis.WhatsApp
{
    /// <summary>
    /// View model for the chat-backup data page; it reuses the base DataDisplayedViewModel's
    /// category tree, selection and dialog helpers and adds the backup, parse and hand-off steps.
    /// </summary>
    public class WhatsAppDataDisPlayViewModel : Module.Base.ViewModel.CommonControl.DataDisplayed.DataDisplayedViewModel
    {

        /// <summary>
        /// Resolved once in the constructor and used only to parse the backup folder into
        /// detailModel.
        /// </summary>
        private readonly IGoogle _goolgeRetore;
        /// <summary>
        /// Parsed backup contents; null until a backup succeeds and is parsed. LoadMessage and
        /// LoadCallLog do nothing while it is null, and both commands pass it on to the next
        /// module.
        /// </summary>
        private SocialDetailModel detailModel;
        /// <summary>
        /// Captured on each navigation from the Android connection and passed to BackupAndroid as
        /// the backup source.
        /// </summary>
        private string DeviceIPAndPort { get; set; }
        private RecoverModuleParameter recoverModuleParameter { get; set; }
        /// <summary>
        /// Flat list of every file under the backup's Media folder, filled recursively by
        /// GetFolders and cleared at the start of each LoadMediaFile.
        /// </summary>
        private List<string> Paths = new List<string>();
        /// <summary>
        /// Folder the last successful backup wrote to; it stays an empty string until then and is
        /// passed on as BackupPath by OnCommandToDevice.
        /// </summary>
        private string SourcrPath = "";
        public WhatsAppDataDisPlayViewModel()
            : base()
        {
            _goolgeRetore = CommonServiceLocator.ServiceLocator.Current.GetInstance<IGoogle>();
            // Names the region this view model's data display is bound to.
            this.DataDisplayedRegionName = "Recover_DataDisplayed_WhatsApp";
        }
        /// <summary>
        /// Export-to-PC command: records the click, stops when the datarecovery page is not
        /// registered, and then stores the selection and detailModel for the next module.
        /// </summary>
        public override void OnCommandToPC()
        {
            ModuleParameter.SubmitAction(Core.Tracing.Enum.EventAction.Recover, TrackingLableType.ButtonClickDevice,
                new string[] {
                "Click",GetTrackingOfSelectCategory()
                });
            if (!CheckIsRegisted(PageType.datarecovery))
                return;
            // Configuration flag; when true, the command navigates straight on without the
            // confirmation dialog.
            bool isJump = ConfigTool.Instance.GetValueOfSecondNode<bool>(CRootKey.RootKey_DocumentSetting, CSecondNodeKey.SecondNode_IsToExportGuidePage);
            // Marks the hand-off as a PC export, as opposed to OnCommandToDevice, which sets it to
            // true.
            recoverModuleParameter.IsToDevice = false;
            recoverModuleParameter.whatsAppRecoveryParameter.socialDetailModel = detailModel;
            List<DataItemBase> items = new List<DataItemBase>();
            items.AddRange(GetSelectData(false));
            Dictionary<DataCategory, List<object>> transferData = new Dictionary<DataCategory, List<object>>();
            // Photo, Audio, Video and Document items all go under the Photo key, so the dictionary
            // always has three keys. For example, two selected photos and one video give a Photo
            // list of three OriginalData objects, each a MediaModel built in LoadMediaFile.
            transferData.Add(DataCategory.Photo, items.Where(j => j.ItemType == DataCategory.Photo || j.ItemType == DataCategory.Audio || j.ItemType == DataCategory.Video || j.ItemType == DataCategory.Document).Select(j => j.OriginalData).ToList());
            transferData.Add(DataCategory.Message, items.Where(j => j.ItemType == DataCategory.Message).Select(j => j.OriginalData).ToList());
            transferData.Add(DataCategory.Call_log, items.Where(j => j.ItemType == DataCategory.Call_log).Select(j => j.OriginalData).ToList());
            recoverModuleParameter.whatsAppRecoveryParameter.TransferData = transferData;
            if (isJump)
            {
                //跳转
                RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_SwitchFunction);
            }
            else
            {
                // The dialog only opens when at least one item is selected. With the guide page on
                // and nothing selected, the command ends without navigating.
                if (items.Any() || items.Any(j => j.Child.Count > 0))
                {
                    DialogParameters dp = new DialogParameters();
                    dp.Add(DialogWindowParameter.WhatsApp_TransferData.ToString(), transferData);
                    // The dialog receives the grouped data, and navigation happens only when it
                    // returns a positive result.
                    var dialogResult = OpenDialogWindowNew(DialogWindowName.ExpCompleteDialogWindow, dp);
                    if (dialogResult.Result)
                    {
                        RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_SwitchFunction);
                    }

                }
            }
        }
        /// <summary>
        /// Send-to-device command: it checks registration for dataextract before recording the
        /// click, then stores the backup path, a non-null detailModel and the chosen device.
        /// </summary>
        public override void OnCommandToDevice()
        {
            if (!CheckIsRegisted(PageType.dataextract))
                return;
            ModuleParameter.SubmitAction(Core.Tracing.Enum.EventAction.Extract, TrackingLableType.ButtonClickDevice,
              new string[] {
                "Click",GetTrackingOfSelectCategory()
              });
            //保存原始备份路径，用于传递到拆分模块，读取原始数据
            recoverModuleParameter.whatsAppRecoveryParameter.BackupPath = SourcrPath;
            recoverModuleParameter.IsToDevice = true;
            // When detailModel is null, the previously stored socialDetailModel is left unchanged.
            if (detailModel != null)
            {
                recoverModuleParameter.whatsAppRecoveryParameter.socialDetailModel = detailModel;
            }
            // Device-picker dialog; cancelling it ends the command with nothing further stored.
            var dialogResult = OpenDialogWindowNew(DialogWindowName.SelectiOSWindow);
            if (dialogResult.Result)
            {
                // The picked device is stored before the selection is checked, so it is kept even
                // when the empty-selection branch below returns.
                recoverModuleParameter.whatsAppRecoveryParameter._currentDevice = dialogResult.Parameters.GetValue<AdbDevice>(DialogWindowParameter.CurrentDevice.ToString());
                //获取选择的列表
                List<DataItemBase> items = new List<DataItemBase>();
                items.AddRange(GetSelectData(false));
                // An empty selection shows a confirmation window using the
                // Not_Connect_Device_Dialog_Title resource text and stops without navigating.
                if (items.Count == 0)
                {
                    this.OpenConfirmationWindow(GetResourceValue("Not_Connect_Device_Dialog_Title"), Project.Enums.Control.ConfirmWindow.ConfirmWindowButtonType.ConfirmWindowButtonType_OK);
                    return;
                }
                // Same three-key grouping as in OnCommandToPC, with media types folded under
                // Photo.
                var transferData = new Dictionary<DataCategory, List<object>>();
                transferData.Add(DataCategory.Photo, items.Where(j => j.ItemType == DataCategory.Photo || j.ItemType == DataCategory.Audio || j.ItemType == DataCategory.Video || j.ItemType == DataCategory.Document).Select(j => j.OriginalData).ToList());
                transferData.Add(DataCategory.Call_log, items.Where(j => j.ItemType == DataCategory.Call_log).Select(j => j.OriginalData).ToList());
                transferData.Add(DataCategory.Message, items.Where(j => j.ItemType == DataCategory.Message).Select(j => j.OriginalData).ToList());
                recoverModuleParameter.whatsAppRecoveryParameter.TransferData = transferData;
                // A restore dialog, given the chosen device, is shown only when messages are
                // selected. A selection of media or call logs alone navigates straight on.
                if (transferData[DataCategory.Message].Any())
                {
                    // The dialog is UI work, so it is opened through the main thread.
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        DialogParameters dp = new DialogParameters();
                        dp.Add(DialogWindowParameter.CurrentDevice.ToString(), recoverModuleParameter.whatsAppRecoveryParameter._currentDevice);
                        var result = OpenDialogWindowNew(DialogWindowName.WA_RestoreWindow, dp);
                        if (result.Result)
                        {
                            //跳转
                            RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_SwitchFunction);

                        }

                    });
                }
                else
                {
                    //跳转
                    RequestNavigate("Recover_SwitchFunction", NavigationName.Recover_SwitchFunction);
                }
            }
        }
        public override void OnCommandToTrash()
        {
        }
        /// <summary>
        /// Navigation entry point. ModuleParameter must be a RecoverModuleParameter, and the cast
        /// here is what both commands rely on later.
        /// </summary>
        public override void OnNavigatedToNew(Prism.Regions.NavigationContext navigationContext)
        {
            ModuleParameter.SubmitAction(Core.Tracing.Enum.EventAction.NavigateEvent);
            recoverModuleParameter = (RecoverModuleParameter)ModuleParameter;
            //加载数据
            DeviceIPAndPort = global::Service.Android.Connection.AndroidConnect.Instance.GetDeviceIpAndPort;
            IsShowToDevice = true;
            recoverModuleParameter.NavigationBarVM.IsShowBackButton = true;
            recoverModuleParameter.NavigationBarVM.IsBackButtonEnabled = true;
            // When the flag is false, the categories and data built on an earlier visit are kept
            // as they are.
            if (recoverModuleParameter.whatsAppRecoveryParameter.IsNeedReadData)
            {
                //生成分类列表
                CreateCategory();
                LoadData();
            }


        }
        /// <summary>
        /// After the base handling, an item click moves the Extract_SwitchFunction region on.
        /// </summary>
        public override void OnItemsClickCommand(object obj)
        {
            base.OnItemsClickCommand(obj);
            RequestNavigate("Extract_SwitchFunction", NavigationName.Extract_SwitchFunction);
        }

        public override void SetSelectionTip()
        {
            base.SetSelectionTip();
            // The send-to-device button is disabled after every selection-tip update made by the
            // base class.
            this.IsToDeviceEnabled = false;
        }
        public override void OnGoBackEvent()
        {
            base.OnGoBackEvent();
            // Going back shows the DataRecover_WhatsApp view in the Recover_SwitchFunction region.
            RequestNavigate("Recover_SwitchFunction", NavigationName.DataRecover_WhatsApp);
        }

        /// <summary>
        /// Fills the thumbnail of a photo, audio, video or document item on the main thread. Any
        /// other item type returns at once, and an item whose class does not match its ItemType is
        /// skipped by the null check.
        /// </summary>
        protected override void OnLoadAttachment(DataItemBase data)
        {
            base.OnLoadAttachment(data);
            switch (data.ItemType)
            {
                case DataCategory.Photo:
                    {
                        DataPhoto photodata = data as DataPhoto;
                        if (photodata != null)
                        {
                            FunctionInvoke.InvokeByMainThread(() =>
                            {
                                // GetThumbnail rethrows whatever the shell call throws, so an
                                // error surfaces from this main-thread callback.
                                photodata.ThumbnailImage = GetThumbnail(photodata.ThumbnailUrl);
                            });
                        }
                    }

                    break;
                case DataCategory.Audio:
                    {
                        DataMusic Audiodata = data as DataMusic;
                        if (Audiodata != null)
                        {
                            FunctionInvoke.InvokeByMainThread(() =>
                            {
                                Audiodata.ThumbnailImage = GetThumbnail(Audiodata.ThumbnailUrl);
                            });
                        }
                    }

                    break;
                case DataCategory.Video:
                    {
                        DataVideo Videodata = data as DataVideo;
                        if (Videodata != null)
                        {
                            FunctionInvoke.InvokeByMainThread(() =>
                            {
                                Videodata.ThumbnailImage = GetThumbnail(Videodata.ThumbnailUrl);
                            });
                        }
                    }

                    break;
                case DataCategory.Document:
                    {
                        var documentdata = data as DataDocument;
                        if (documentdata != null)
                        {
                            FunctionInvoke.InvokeByMainThread(() =>
                            {
                                documentdata.ThumbnailImage = GetThumbnail(documentdata.ThumbnailUrl);
                            });
                        }
                    }
                    break;
                default:
                    return;
            }

        }
        /// <summary>
        /// 生成分类列表
        /// </summary>
        private void CreateCategory()
        {
            ResetProperty();
            CategoryItems.Clear();
            // The root node is named after the connected device's deviceName.
            CategoryRoot.CategoryName = global::Service.Android.Connection.AndroidConnect.Instance.GetDevice.DeviceInfo.deviceName;
            DataCategoryBase call = new DataCategoryBase(DataCategory.Call_log);
            call.Parent = CategoryRoot;
            DataCategoryBase message = new DataCategoryBase(DataCategory.Message);
            message.Parent = CategoryRoot;
            DataCategoryBase media = new DataCategoryBase(DataCategory.Media);
            media.Parent = CategoryRoot;
            // The same three objects are added to both CategoryItems and CategoryRoot.Child, in
            // the same order, so children and counts set later appear in both.
            CategoryItems.Add(message);
            CategoryItems.Add(call);
            CategoryItems.Add(media);
            //添加到根目录中
            CategoryRoot.Child.Add(message);
            CategoryRoot.Child.Add(call);
            CategoryRoot.Child.Add(media);
            //注入选择分类行为
            this.RegistCategorySelectionChangeEvent();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            // Runs on a worker thread. Each call backs up into a new GUID-named folder under the
            // application cache, so loads never share a folder.
            FunctionInvoke.InvokeByThread(() =>
            {
                //备份到临时空间
                string dataPath = Path.Combine(ApplicationTool.GetApplicationCachePath(), Guid.NewGuid().ToString());
                BackupAndroid backuo = new BackupAndroid(DeviceIPAndPort, dataPath);
                // The handler is attached before Backup() so that a completion raised during the
                // call is not missed.
                backuo.CompleteEvent += BackupAndroidTarget_CompleteEvent;
                backuo.Backup();
            });
        }

        /// <summary>
        /// arg1 is the success flag and arg2 is the backup folder. Parsing and loading run on a
        /// further worker thread.
        /// </summary>
        private void BackupAndroidTarget_CompleteEvent(bool arg1, string arg2)
        {
            if (arg1)
            {
                SourcrPath = arg2;
                FunctionInvoke.InvokeByThread(() =>
                {
                    //分析数据
                    detailModel = _goolgeRetore.GetAndroidWhatsAppData(arg2);
                    // LoadMediaFile starts its own worker thread and returns at once, so media
                    // scanning can overlap LoadMessage and LoadCallLog. LoadDataFinished is also
                    // called from LoadMediaFile's completion callback.
                    LoadMediaFile(arg2);
                    LoadMessage();
                    LoadCallLog();
                    LoadDataFinished();
                });
            }
            else
            {
                // On failure, detailModel and SourcrPath stay as they were, and LoadDataFinished
                // is still called.
                LoadDataFinished();
            }
        }

        /// <summary>
        /// Builds one node per chat, each holding its messages. It returns early when the category
        /// already has children, so a repeat call does not duplicate nodes.
        /// </summary>
        private void LoadMessage()
        {
            DataCategoryBase message = CategoryItems.First(j => j.CategoryType == DataCategory.Message);
            if (message.Child.Count > 0)
                return;
            if (detailModel == null)
                return;
            message.Child.Clear();
            // Provisional count of chats; it is replaced on the main thread with the number of
            // chat nodes actually added.
            message.ItemCount = detailModel.ChatCollection.Count;
            //显示录取聊天

            FunctionInvoke.InvokeByMainThread(() =>
            {
                // The field is checked again because the callback reads it only when it runs on
                // the main thread.
                if (detailModel != null)
                {
                    foreach (var item in detailModel.ChatCollection)
                    {
                        //添加节点，此行为模拟foldername行
                        DataChat rootFolder = new DataChat(DataCategory.Message);
                        rootFolder.ChatTimeString = item.DateTimeStr;
                        rootFolder.Title = item.ChatTitle;
                        // The preview is the first non-empty message text. For texts "", "hi" and
                        // "yo" it is "hi", and a chat with no text at all gets "".
                        var msg = item.MsgList.FirstOrDefault(j => !string.IsNullOrEmpty(j.MsgText))?.MsgText;
                        rootFolder.Descrition = string.IsNullOrEmpty(msg) ? "" : msg;
                        rootFolder.Parent = message;
                        // Chat nodes and their message children both carry the chat's Account as
                        // OriginalData, which is what OnCommandToPC groups under Message.
                        rootFolder.OriginalData = item.Account;
                        message.Child.Add(rootFolder);
                        if (item.MsgList.Count > 0)
                        {
                            foreach (var it in item.MsgList)
                            {
                                if (it.MsgText != null)
                                {
                                    // Trimming changes the parsed model in place, so detailModel
                                    // itself holds the trimmed texts afterwards.
                                    it.MsgText = it.MsgText.Trim();
                                }
                                //如果是视频或图片，即使内容为空，也显示，方便节点应用，如果不是图片和视频则不显示空内容
                                if (it.MsgType != MsgTypeEnum.TEXT || !string.IsNullOrEmpty(it.MsgText))
                                {
                                    DataChat childFile = new DataChat(DataCategory.Message);
                                    childFile.MsgType = it.MsgType;
                                    childFile.Duration = it.Duration;
                                    // For locations, the message text is the location itself, and
                                    // the node is flagged as an attachment.
                                    if (it.MsgType == MsgTypeEnum.LOCATION)
                                    {
                                        childFile.Location = it.MsgText;
                                        childFile.IsAttachment = true;
                                    }
                                    // Time is shown to the minute, without seconds.
                                    childFile.ChatTimeString = it.MsgDatetime.ToString("yyyy-MM-dd HH:mm");
                                    childFile.IsOneself = it.IsSend;
                                    // A non-empty attachment file name gets a thumbnail from
                                    // CreateMediaView, which always returns a BitmapImage, either
                                    // a real thumbnail or a default image.
                                    if (!string.IsNullOrEmpty(it.AttachFileName))
                                    {
                                        childFile.Img = CreateMediaView(it);
                                        childFile.IsAttachment = true;
                                    }

                                    // For non-IMAGE, non-VIDEO types the last clause always holds.
                                    // IMAGE and VIDEO messages are added when the attachment step
                                    // above has set IsAttachment and Img.
                                    if (childFile.IsAttachment || childFile.Img != null || (childFile.MsgType != MsgTypeEnum.IMAGE && childFile.MsgType != MsgTypeEnum.VIDEO))
                                    {
                                        childFile.OriginalData = item.Account;
                                        childFile.MsgText = it.MsgText;
                                        childFile.Parent = rootFolder;
                                        rootFolder.Child.Add(childFile);
                                    }
                                }
                            }
                        }
                    }
                }
                // The category count is the number of chats, not the number of individual
                // messages.
                message.ItemCount = message.Child.Count;
                message.IsLoadingData = false;
            });

        }
        /// <summary>
        /// Builds one node per call group, each holding its calls, with the same once-only and
        /// null-model early returns as LoadMessage.
        /// </summary>
        private void LoadCallLog()
        {
            DataCategoryBase call = CategoryItems.FirstOrDefault(j => j.CategoryType == DataCategory.Call_log);
            if (call.Child.Count > 0)
                return;
            if (detailModel == null) { return; }
            call.Child.Clear();
            call.ItemCount = detailModel.CallCollection.Count;
            var CallGroupList = detailModel.CallCollection;
            FunctionInvoke.InvokeByMainThread(() =>
            {
                foreach (var item in CallGroupList)
                {
                    // Groups whose CallList is empty get no node and are not counted.
                    if (item.CallList.Count > 0)
                    {
                        DataCallLog callLogData = new DataCallLog();
                        // The group node shows the group's CallTitle in its PhoneNumber field.
                        // Only the child nodes carry a call model as OriginalData.
                        callLogData.PhoneNumber = item.CallTitle;
                        callLogData.Parent = call;
                        call.Child.Add(callLogData);

                        foreach (var callmodel in item.CallList)
                        {
                            DataCallLog callchat = new DataCallLog(callmodel.CallType, false);
                            callchat.PhoneNumber = callmodel.PhoneNumber;
                            callchat.DateTimeString = callmodel.DatetimeStr;
                            callchat.Duration = (uint)callmodel.Duration;
                            callchat.OriginalData = callmodel;
                            callchat.Parent = callLogData;
                            callLogData.Child.Add(callchat);
                        }
                    }
                }
                // Final count is the number of non-empty call groups.
                call.ItemCount = call.Child.Count;
                call.IsLoadingData = false;
            });

        }
        /// <summary>
        /// 加载多媒体路径
        /// </summary>
        /// <param name="BakcupPath"></param>
        private void LoadMediaFile(string BakcupPath)
        {
            // The path list and media children are cleared on the calling thread. Folder scanning
            // then runs on a worker and node creation on the main thread.
            Paths.Clear();
            //生成左则功能区列表
            DataCategoryBase media = CategoryItems.First(j => j.CategoryType == DataCategory.Media);
            media.Child.Clear();
            FunctionInvoke.InvokeByThread(() =>
            {
                // Only the Media subfolder of the backup is scanned.
                GetFolders(Path.Combine(BakcupPath, "Media"));
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    foreach (var path in Paths)
                    {
                        if (File.Exists(path))
                        {
                            // The file category comes from the extension via PartitionTool.
                            // TransferSupportType sends any unrecognised category to Document, so
                            // for example a Voice file becomes a DataMusic node and an unknown one
                            // becomes a DataDocument.
                            var category = TransferSupportType(PartitionTool.Instance.MatchFileCategory(Path.GetExtension(path)));
                            DataFileBase item = null;
                            switch (category)
                            {
                                case DataCategory.Photo:
                                    item = new DataPhoto();
                                    break;
                                case DataCategory.Video:
                                    item = new DataVideo();
                                    break;
                                case DataCategory.Audio:
                                    item = new DataMusic();
                                    break;
                                case DataCategory.Document:
                                    item = new DataDocument();
                                    break;
                                default:
                                    continue;
                            }
                            media.Child.Add(item);
                            item.Parent = media;
                            item.FileName = Path.GetFileName(path);
                            item.ThumbnailUrl = path; item.IsShowFileName = false;
                            // DownloadUrl and Localpath both point to the backed-up file, and this
                            // MediaModel is what the commands put under the Photo key.
                            item.OriginalData = new MediaModel() { FileName = Path.GetFileName(path), DownloadUrl = path, Localpath = path, FileType = item.ItemType };
                        }

                    }
                    media.IsLoadingData = false;
                    media.ItemCount = media.Child.Count;
                    // The media category is selected once filled, so it is displayed first.
                    OnSelectCategoryChanged(media);

                });
            }, "LoadWhatsAppMedia", null, (result) =>
            {
                // Completion callback of the worker thread started above.
                LoadDataFinished();
            });

        }
        /// <summary>
        /// Depth-first scan: a folder's own files are added before its subfolders' files.
        /// Media/a.jpg and Media/Images/b.jpg give [a.jpg, b.jpg].
        /// </summary>
        private void GetFolders(string path)
        {
            string[] folders = Directory.GetDirectories(path);
            string[] paths = Directory.GetFiles(path);
            Paths.AddRange(paths);
            foreach (var folder in folders)
            {
                GetFolders(folder);
            }
        }
        /// <summary>
        /// Gets the shell's large thumbnail for a file, encodes it as PNG into memory and loads
        /// that into a BitmapImage. The memory stream is not disposed because the image keeps
        /// reading from StreamSource when it is not loaded with BitmapCacheOption.OnLoad.
        /// </summary>
        private BitmapImage GetThumbnail(string filePath)
        {
            try
            {
                var t = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(filePath);
                BitmapSource b = t.Thumbnail.LargeBitmapSource;
                //将BitmapSource转为BitmapImage
                BitmapImage bImg = new BitmapImage();

                PngBitmapEncoder bitmapEncoder = new PngBitmapEncoder();
                MemoryStream memoryStream = new MemoryStream();
                bitmapEncoder.Frames.Add(BitmapFrame.Create(b));
                bitmapEncoder.Save(memoryStream);
                // The encoder leaves the stream positioned at its end, so it is rewound for the
                // image to decode from the first byte.
                memoryStream.Position = 0;
                bImg.BeginInit();
                bImg.StreamSource = memoryStream;
                bImg.EndInit();
                return bImg;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps scanner file types to display categories: Image to Photo, Voice to Audio, Video to
        /// Video, and Document or any other value to Document.
        /// </summary>
        private DataCategory TransferSupportType(Core.PartitionScan.Enum.FileType fileType)
        {
            DataCategory type = DataCategory.None;
            switch (fileType)
            {
                case Core.PartitionScan.Enum.FileType.Image:
                    type = DataCategory.Photo;
                    break;
                case Core.PartitionScan.Enum.FileType.Voice:
                    type = DataCategory.Audio;
                    break;
                case Core.PartitionScan.Enum.FileType.Video:
                    type = DataCategory.Video;
                    break;
                case Core.PartitionScan.Enum.FileType.Document:
                    type = DataCategory.Document;
                    break;
                default:
                    type = DataCategory.Document;
                    break;
            }
            return type;
        }

        /// <summary>
        /// 生成聊天多媒体
        /// </summary>
        /// <param name="social"></param>
        private BitmapImage CreateMediaView(SocialMsgModel social)
        {
            BitmapImage bitmap = new BitmapImage();
            // The attachment path checked here is AttachUri, while the caller tested
            // AttachFileName; a missing file gets the default attachment image from resources.
            if (!File.Exists(social.AttachUri))
            {
                bitmap = new BitmapImage(new Uri(Resource.Utilities.ResourceManager.GetStringFromImageSource("IMG_Chat_Attachment_Default")));
                return bitmap;
            }
            //生成view
            switch (social.MsgType)
            {
                // IMAGE, AUDIO, VIDEO, DOCUMENT, VIDEO_MSG and LOCATION all use the shell
                // thumbnail. LINK, GROUPS, VCARD and other types keep the empty BitmapImage
                // created above.
                case MsgTypeEnum.IMAGE:
                    bitmap = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.AUDIO:
                    bitmap = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.VIDEO:
                    bitmap = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.DOCUMENT:
                    bitmap = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.VIDEO_MSG:
                    bitmap = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.LOCATION:
                    bitmap = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.LINK:
                    break;
                case MsgTypeEnum.GROUPS:
                    break;
                case MsgTypeEnum.VCARD:
                    break;
            }
            if (bitmap == null)
            {
                bitmap = new BitmapImage(new Uri(Resource.Utilities.ResourceManager.GetStringFromImageSource("IMG_Chat_Attachment_Default")));
                return bitmap;
            }
            return bitmap;
        }



    }
}
