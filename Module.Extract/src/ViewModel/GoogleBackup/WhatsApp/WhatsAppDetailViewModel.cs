/*
 * Shows the contents of a WhatsApp backup found inside a Google backup, in three categories: media
 * files, chats and call logs. Media comes from walking the backup's files/Media folder on disk.
 * Chats and calls come from the model that the IGoogle service parses out of the backup path.
 * Entering the page rebuilds the categories unless googleParameter.isBack is set, and a successful
 * password dialog on a locked category rebuilds them as well. The to-PC and to-device commands
 * group the selected items by category into googleParameter.TransferData, store the parsed model
 * next to it and navigate to the transfer pages.
 */
using CommonServiceLocator;
using Core.PartitionScan.Enum;
using Core.Tracing.Enum;
using Microsoft.WindowsAPICodePack.Shell;
using Module.Base.Enums;
using Module.Base.Model;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Module.Base.Model.Parameter;
using Module.Base.Utilities;
using Module.Base.ViewModel.CommonControl.DataDisplayed;
using Module.Extract.Model;
using PartitionScan.Utilities;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Project.AndroidData.Connect;
using Project.Enums.Control;
using Project.Enums.Data;
using Resource.Utilities;
using Service.Android;
using Service.Export.Model.SocailModel;
using Service.Google;
using Service.Google.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using Utilities;
using Utilities.AppTool;
using Utilities.Config;
using ConfirmWindowButtonType = Project.Enums.Control.ConfirmWindow.ConfirmWindowButtonType;
using ThreadInvoke = Utilities.ThreadInvoke;

namespace Module.Extract.ViewModel.GoogleBackup.WhatsApp
{
    public class WhatsAppDetailViewModel : DataDisplayedViewModel
    {
        #region -   Private Fields    ~

        /// <summary>
        /// Set from ModuleParameter in OnNavigatedToNew. Every other method dereferences it, so
        /// they rely on the page having been navigated to first.
        /// </summary>
        private ExtractModuleParameter extract;
        /// <summary>
        /// Flat list of file paths filled by GetFolders. GetFolders only appends, so LoadMediaFile
        /// clears it before each walk.
        /// </summary>
        private List<string> Paths = new List<string>();
        /// <summary>
        /// Resolved once in the constructor and used only to parse the backup into chats and calls.
        /// </summary>
        private readonly IGoogle _goolgeRetore;
        /// <summary>
        /// Stays null until the background parse in initionCateloge returns a model. The transfer
        /// commands copy it into googleParameter.socialDetailModel.
        /// </summary>
        private SocialDetailModel detailModel;
        #endregion

        #region ~   Constructor    ~

        public WhatsAppDetailViewModel()
        {
            #region # Set Datadisplayed Region Name
            // Tells the base view model which region shows this page's data list.
            DataDisplayedRegionName = $"{RegionName.Extract_DataDisplayed_WhatsApp}";
            #endregion

            _goolgeRetore = ServiceLocator.Current.GetInstance<IGoogle>();
        }
        #endregion

        #region ~ Interface Impletementation for INavigationAware

        #region - OnGoBackEvent
        /// <summary>
        /// The selection handler is removed before leaving. isBack is then cleared, so the next
        /// OnNavigatedToNew rebuilds the categories instead of keeping the old ones.
        /// </summary>
        public override void OnGoBackEvent()
        {
            #region # Unregist category selection change event
            this.UnregistCategorySelectionChangeEvent();
            #endregion

            extract.googleParameter.isBack = false;
            RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.Extract_GoogleBackup);

            base.OnGoBackEvent();
        }
        #endregion

        #region - OnNavigatedToNew
        /// <summary>
        /// The detail click is reported and the back button enabled on every entry. Only the
        /// category setup is skipped when isBack is true.
        /// </summary>
        public override void OnNavigatedToNew(NavigationContext navigationContext)
        {
            ModuleParameter.SubmitAction(EventAction.Click_Detail);

            extract = (ExtractModuleParameter)ModuleParameter;

            extract.NavigationBarVM.IsShowBackButton = true;
            extract.NavigationBarVM.IsBackButtonEnabled = true;

            if (extract.googleParameter.isBack == true)
                return;
            //页面数据初始化
            initionCateloge();
        }
        #endregion

        #region - OnCommandToPC

        /// <summary>
        /// The registration check comes first, and when it fails nothing in googleParameter is
        /// touched. After it, the transfer type and the parsed model are stored before the
        /// selection is read.
        /// </summary>
        public override void OnCommandToPC()
        {
            if (!CheckIsRegisted(PageType.TransferTOPC_Step2, "", true))
                return;

            ResultDataManager.ClearRecord();

            var isHaveContact = ConfigTool.Instance.GetValueOfSecondNode<bool>(CRootKey.ExtractConfigFile, CSecondNodeKey.IsHaveContactToPC);

            extract.googleParameter.transferType = TransferType.ToPC;

            extract.googleParameter.socialDetailModel = detailModel;

            #region - 转移数据 -

            #region - 获取用户所选数据，这里只会有一个item被选中，并且item一定会有数据

            List<DataItemBase> selectItems = new List<DataItemBase>();
            selectItems.AddRange(GetSelectData(false));
            #endregion

            #region - 根据用户所选数据的类型来进行转换 -
            // All three keys are always added, even with empty lists. Photo, music, video and
            // document items are merged under media. The values are each item's OriginalData,
            // which the loaders set to a MediaModel for files, the chat's Account for chats and
            // the call model for calls.
            Dictionary<DataCategory, List<object>> TransferDataDic = new Dictionary<DataCategory, List<object>>();


            TransferDataDic.Add(DataCategory.media, selectItems.Where(j => j.ItemType == DataCategory.photo || j.ItemType == DataCategory.music || j.ItemType == DataCategory.video || j.ItemType == DataCategory.document).Select(j => j.OriginalData).ToList());
            TransferDataDic.Add(DataCategory.chat, selectItems.Where(j => j.ItemType == DataCategory.chat).Select(j => j.OriginalData).ToList());
            TransferDataDic.Add(DataCategory.calllog, selectItems.Where(j => j.ItemType == DataCategory.calllog).Select(j => j.OriginalData).ToList());
            extract.googleParameter.TransferData = TransferDataDic;
            #endregion

            // The tracking label lists only the categories with at least one item, separated by
            // commas. For example, two photos and one chat give "media" and "chat" joined by a
            // comma. The length check leaves the label empty when nothing was selected.
            string lable = "";
            TransferDataDic.Where(j => j.Value.Count > 0).Select(j => j.Key).ToList().ForEach(i => { lable = lable + i.ToString() + ","; });
            if (lable.Length > 0)
                lable = lable.Substring(0, lable.Length - 1);
            ModuleParameter.SubmitAction(EventAction.Click_continue, TrackingLableType.ExtractSel, "Click", lable);
            // With the IsHaveContactToPC config flag on, the page goes straight to the PC
            // connection page. Otherwise a selection opens the contact dialog with the grouped
            // data, and only a true result goes on to the connection page.
            if (isHaveContact)
            {
                RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.Extract_TransferConnectPC);
            }
            else if (selectItems.Any() || selectItems.Any(j => j.Child.Count > 0))
            {
                DialogParameters contactParameters = new DialogParameters();
                contactParameters.Add(DialogWindowParameter.Extract.ToString(), TransferDataDic);
                if (OpenDialogWindowNew(Project.Enums.Control.DialogWindowName.Transfer_RestoreContactPCDialog, contactParameters, "", true).Result == true)
                {
                    RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.Extract_TransferConnectPC);
                }
            }
            #endregion
        }
        #endregion

        #region - OnCommandToDevice

        /// <summary>
        /// Unlike the PC path, the registration check waits until a device has been picked, because
        /// it needs that device's serial number. detailModel is copied only when it is non-null, so
        /// a model stored earlier stays in place.
        /// </summary>
        public override void OnCommandToDevice()
        {
            ResultDataManager.ClearRecord();

            extract.googleParameter.transferType = TransferType.ToDevice;

            if (detailModel != null)
                extract.googleParameter.socialDetailModel = detailModel;

            var result = OpenDialogWindowNew(DialogWindowName.Select_MobilePhone, "", true);

            if (result.Result == true)
            {

                var param = result.Parameters;
                AdbDevice deivece = param.GetValue<AdbDevice>(DialogWindowParameter.SelectedMobilePhone.ToString());
                // The chosen device is kept on the shared parameter, and the chat dialog below
                // reads it from there.
                extract._currentDevice = deivece;


                #region - 转移数据 -
                #region - 获取用户所选数据，这里只会有一个item被选中，并且item一定会有数据
                List<DataItemBase> selectItems = new List<DataItemBase>();
                selectItems.AddRange(GetSelectData(false));
                #endregion

                // An empty selection shows a confirmation window and stops before any transfer
                // data is stored.
                if (selectItems.Count == 0)
                {
                    OpenConfirmationWindow(GetResourceValue("Not_Connect_Device_Dialog_Title"),ConfirmWindowButtonType.OK, "", "");
                    return;
                }

                #region - 根据用户所选数据的类型来进行转换 -
                if (!CheckIsRegisted(PageType.TransferToDevice_DevicePage, deivece.SerialNumber, true))
                    return;

                Dictionary<DataCategory, List<object>> TransferDataDic = new Dictionary<DataCategory, List<object>>();

                TransferDataDic.Add(DataCategory.media, selectItems.Where(j => j.ItemType == DataCategory.photo || j.ItemType == DataCategory.music || j.ItemType == DataCategory.video || j.ItemType == DataCategory.document).Select(j => j.OriginalData).ToList());
                TransferDataDic.Add(DataCategory.calllog, selectItems.Where(j => j.ItemType == DataCategory.calllog).Select(j => j.OriginalData).ToList());
                TransferDataDic.Add(DataCategory.chat, selectItems.Where(j => j.ItemType == DataCategory.chat).Select(j => j.OriginalData).ToList());

                extract.googleParameter.TransferData = TransferDataDic;
                string lable = "";
                TransferDataDic.Where(j => j.Value.Count > 0).Select(j => j.Key).ToList().ForEach(i => { lable = lable + i.ToString() + ","; });
                lable = lable.Substring(0, lable.Length - 1);
                ModuleParameter.SubmitAction(EventAction.Click_ToDevice, TrackingLableType.ExtractSel, "Click", lable);

                // When chats are selected, a dialog that receives the target device runs on the
                // main thread, and navigation happens only if it returns true. Media and call logs
                // alone go straight to the device connection page.
                if (TransferDataDic[DataCategory.chat].Any())
                {
                    ThreadInvoke.FunctionInvoke.InvokeByMainThread(() =>
                    {
                        DialogParameters chatParameters = new DialogParameters();
                        chatParameters.Add(DialogWindowParameter.CurrentAdbDevice.ToString(), extract._currentDevice);
                        if (OpenDialogWindowNew(Project.Enums.Control.DialogWindowName.Transfer_RestoreChatToDeviceDialog, chatParameters, "", true).Result == true)
                        {
                            RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.Extract_TransferConnectDevice);
                        }
                    });
                }
                else
                {
                    RequestNavigate(RegionName.Extract_SwitchFunction, NavigationName.Extract_TransferConnectDevice);
                }
                #endregion
                #endregion
            }
        }
        #endregion

        #region - OnItemsClickCommand -
        public override void OnItemsClickCommand(object obj)
        {
            base.OnItemsClickCommand(obj);
            // The selection is prepared for the PC transfer as the to-PC command does, which then
            // goes on to the transfer page.
            OnCommandToPC();
        }

        #endregion

        #region - LoadAttachment -

        /// <summary>
        /// After the base handling, media items get a real shell thumbnail in place of the
        /// placeholder that LoadMediaFile set. ThumbnailUrl holds the local file path. The image is
        /// built and assigned on the main thread. Items of other types get only the base handling.
        /// </summary>
        protected override void OnLoadAttachment(DataItemBase data)
        {
            base.OnLoadAttachment(data);
            switch (data.ItemType)
            {
                case DataCategory.photo:
                    DataPhoto photodata = data as DataPhoto;
                    if (photodata != null)
                        if (photodata != null)
                        {
                            ThreadInvoke.FunctionInvoke.InvokeByMainThread(() =>
                            {
                                photodata.ThumbnailImage = GetThumbnail(photodata.ThumbnailUrl);
                            });
                        }
                    break;
                case DataCategory.music:


                    DataMusic Audiodata = data as DataMusic;
                    if (Audiodata != null)
                        if (Audiodata != null)
                        {
                            ThreadInvoke.FunctionInvoke.InvokeByMainThread(() =>
                            {
                                Audiodata.ThumbnailImage = GetThumbnail(Audiodata.ThumbnailUrl);
                            });
                        }
                    break;
                case DataCategory.video:


                    DataVideo Videodata = data as DataVideo;
                    if (Videodata != null)
                        if (Videodata != null)
                        {
                            ThreadInvoke.FunctionInvoke.InvokeByMainThread(() =>
                           {
                               Videodata.ThumbnailImage = GetThumbnail(Videodata.ThumbnailUrl);
                           });
                        }
                    break;

                case DataCategory.document:


                    DataDocument documentdata = data as DataDocument;
                    if (documentdata != null)
                        if (documentdata != null)
                        {

                            ThreadInvoke.FunctionInvoke.InvokeByMainThread(() =>
                            {
                                documentdata.ThumbnailImage = GetThumbnail(documentdata.ThumbnailUrl);
                            });
                        }
                    break;
            }
        }


        #endregion
        #endregion

        #region ~ Methods


        #region - 类型初始化操作

        /// <summary>
        /// The categories are built in a fixed order: media, call log, chat. The same order is used
        /// in CategoryItems and under CategoryRoot. Media is never marked encrypted because it is
        /// read straight from disk. Call log and chat are marked encrypted whenever the backup's
        /// Decrypted flag is false. The selection handler is registered before loading starts, so
        /// the selection that LoadMediaFile triggers is handled.
        /// </summary>
        private void initionCateloge()
        {
            ResetProperty();
            CategoryItems.Clear();
            IsShowToDevice = true;

            var backupInfo = extract.googleParameter.CurrentGoogleBackup;
            bool isEncrypted = !extract.googleParameter.CurrentGoogleBackup.Decrypted;
            CategoryRoot.CategoryName = extract.googleParameter.CurrentGoogleBackup.name;

            #region - Left Item -
            DataCategoryBase category_Media = new DataCategoryBase(DataCategory.media, false);
            category_Media.Parent = CategoryRoot;

            CategoryItems.Add(category_Media);

            DataCategoryBase category_CallLog = new DataCategoryBase(DataCategory.calllog, isEncrypted);
            category_CallLog.Parent = CategoryRoot;

            DataCategoryBase category_Chat = new DataCategoryBase(DataCategory.chat, isEncrypted);
            category_Chat.Parent = CategoryRoot;



            CategoryItems.Add(category_CallLog);
            CategoryItems.Add(category_Chat);

            #endregion

            #region - Set Root Item -
            CategoryRoot.Child.Add(category_Media);

            CategoryRoot.Child.Add(category_CallLog);
            CategoryRoot.Child.Add(category_Chat);
            #endregion

            #region - Regist Event -
            RegistCategorySelectionChangeEvent();
            #endregion

            #region - load data -
            // On a worker thread, this pauses one second and then starts the media load. That load
            // runs on its own thread, so the parse does not wait for it. The backup path is parsed
            // next. Chats and calls are filled on the main thread, and the last delegate handed
            // over calls EncryptionChanged and LoadDataFinished. If the parse returns null, both
            // categories stay empty and that delegate is never queued.
            ThreadInvoke.FunctionInvoke.InvokeByThread(() =>
            {
                Thread.Sleep(1000);
                LoadMediaFile();
                detailModel = _goolgeRetore.GetGoogleWhatsAppData(extract.googleParameter.CurrentGoogleBackup.BackupPath);
               if (detailModel != null)
                {
                    ThreadInvoke.FunctionInvoke.InvokeByMainThread(() =>
                    {
                        LoadMessage();
                        LoadCallLog();

                    }, null, () =>
                    {
                        extract.googleParameter.CurrentGoogleBackup.EncryptionChanged();
                        LoadDataFinished();
                    });
                }
            });
            #endregion

        }

        #endregion

        #region - OnSelectCategoryChanged

        /// <summary>
        /// Selecting a locked category opens the password dialog for the current backup instead of
        /// showing data. A true result reruns initionCateloge, which reads Decrypted again when it
        /// sets the encrypted flags. Unlocked categories, including media from LoadMediaFile, go to
        /// the base handling.
        /// </summary>
        protected override void OnSelectCategoryChanged(DataCategoryBase category)
        {
            if (category.IsEncryted)
            {

                var parameter = new DialogParameters();
                parameter.Add(DialogWindowParameter.Parameter.ToString(), extract.googleParameter.CurrentGoogleBackup);
                ThreadInvoke.FunctionInvoke.InvokeByMainThread(() =>
                {
                    if (OpenDialogWindow(DialogWindowName.GoogleRestorePasswordDialog, parameter, ""))
                    {
                        initionCateloge();
                    }
                });
            }
            else
            {
                base.OnSelectCategoryChanged(category);
            }
        }
        #endregion

        #region - LoadActual Data -
        /// <summary>
        /// The media category must exist, since First throws otherwise, and initionCateloge always
        /// adds it. Paths and the media children are cleared on the calling thread. The folder walk
        /// and item creation then run on a worker thread, whose final callback calls
        /// LoadDataFinished.
        /// </summary>
        private void LoadMediaFile()
        {
            Paths.Clear();
            var media = CategoryItems.Where(j => j.CategoryType == DataCategory.media).First();
            media.Child.Clear();
            ThreadInvoke.FunctionInvoke.InvokeByThread(() =>
            {
                // Shared placeholder image that every media item shows until OnLoadAttachment
                // swaps in a real thumbnail.
                var image = GetImageSourceValue("IMG_Data_FileType_Photo_Grid");


                // traverse every folder and file
                string mediaPath = Path.Combine(extract.googleParameter.CurrentGoogleBackup.BackupPath, "files", "Media");
                GetFolders(Path.Combine(mediaPath));


                foreach (var item in Paths)
                {
                    if (File.Exists(item))
                    {
                        // Each file is classified by its extension through PartitionTool and then
                        // mapped by TransferSupportType. A file whose extension matches as
                        // Media_Photo becomes a DataPhoto. Anything that maps to Unknown hits the
                        // default branch and is skipped without creating an item.
                        DataCategory type = TransferSupportType(PartitionTool.Instance.MatchFileCategory(Path.GetExtension(item)));

                        DataFileBase file;
                        switch (type)
                        {
                            case DataCategory.photo:
                                file = new DataPhoto();
                                break;

                            case DataCategory.video:
                                file = new DataVideo();
                                break;
                            case DataCategory.music:
                                file = new DataMusic();
                                break;
                            case DataCategory.document:
                                file = new DataDocument();
                                break;
                            default:
                                continue;
                        }

                        #region - Set File Datas -
                        media.Child.Add(file);
                        file.Parent = media;
                        file.FileName = Path.GetFileName(item);

                        // The bound thumbnail properties are set on the main thread, while the
                        // rest of the item is filled on the worker thread.
                        ThreadInvoke.FunctionInvoke.InvokeByMainThread(() =>
                        {
                            file.ThumbnailUrl = item;
                            file.ThumbnailImage = image;
                        });
                        file.IsShowFileName = false;
                        // The same local path serves as both DownloadUrl and Localpath, because
                        // the file already sits on disk inside the backup.
                        file.OriginalData = new MediaModel
                        {
                            FileName = Path.GetFileName(item),
                            DownloadUrl = item,
                            Localpath = item,
                            FileType = file.ItemType
                        };
                        #endregion
                    }

                }

                #region - Set Category Datas -
                // The count is taken only after the walk has finished. Selecting media afterwards
                // shows the list that was just built.
                media.IsLoadingData = false;
                media.ItemCount = media.Child.Count;
                OnSelectCategoryChanged(media);
                #endregion

            }, "LoadWhatsAppMedia", null, result =>
            {
                LoadDataFinished();
            });
        }

        /// <summary>
        /// Returns without changes when chats are already loaded, so later calls keep the existing
        /// list, or when there is no parsed model. Each chat becomes one summary item, dated to the
        /// day, whose description is the first message with text. Its kept messages become
        /// children, dated to the minute. Text messages without text are dropped, and every
        /// non-text message is also added to the summary's Attachments with an icon. For example,
        /// the messages "hi", an empty text and an image give two children, one attachment and the
        /// description "hi".
        /// </summary>
        private void LoadMessage()
        {
            var category = CategoryItems.First(j => j.CategoryType == DataCategory.chat);
            if (category.Child.Count > 0) return;
            if (detailModel == null) return;
            category.Child.Clear();
            category.ItemCount = detailModel.ChatCollection.Count;
            if (detailModel != null)
            {
                foreach (SocialChatModel Chatlist in detailModel.ChatCollection)
                {
                    #region - Set Category Datas -
                    DataChat chatitem = new DataChat(DataCategory.chat);
                    chatitem.ChatTimeString = Chatlist.LastDateTime.ToString("yyyy-MM-dd");
                    chatitem.Title = Chatlist.ChatTitle;
                    var message = Chatlist.MsgList.FirstOrDefault(j => !string.IsNullOrEmpty(j.MsgText));
                    string msg = message?.MsgText;
                    chatitem.Descrition = string.IsNullOrEmpty(msg) ? "" : msg;
                    chatitem.Parent = category;
                    // The chat's Account, not the chat itself, is the object the transfer commands
                    // collect for chats.
                    chatitem.OriginalData = Chatlist.Account;
                    category.Child.Add(chatitem);

                    if (Chatlist.MsgList.Count > 0)
                    {
                        foreach (SocialMsgModel msglist in Chatlist.MsgList)
                        {
                            if (msglist.MsgType == MsgTypeEnum.Text && string.IsNullOrEmpty(msglist.MsgText)) continue;
                            DataChat chat = new DataChat(DataCategory.chat);
                            chat.MsgType = msglist.MsgType;
                            chat.Duration = msglist.Duration;

                            // For location messages the message text is copied into Location, and
                            // the message is marked as an attachment.
                            if (msglist.MsgType == MsgTypeEnum.Locations)
                            {
                                chat.Location = msglist.MsgText;
                                chat.IsAttachment = true;
                            }

                            chat.ChatTimeString = msglist.MsgDatetime.ToString("yyyy-MM-dd HH:mm");
                            chat.IsOneself = msglist.IsSend;
                            if (msglist.MsgType != MsgTypeEnum.Text)
                            {
                                chatitem.Attachments.Add(chat);
                                chat.Img = CreateMediaView(msglist);
                                chat.ThumbnailImage = chat.Img;
                                chat.IsAttachment = true;

                            }
                            chat.MsgText = msglist.MsgText;
                            chat.OriginalData = Chatlist.Account;
                            chat.Parent = chatitem;
                            chatitem.Child.Add(chat);
                        }
                        #endregion
                    }
                }
            }

            // One child is created per chat, so this count equals ChatCollection.Count. It is
            // written back to the backup's ChatCount.
            category.ItemCount = category.Child.Count;
            extract.googleParameter.CurrentGoogleBackup.ChatCount = category.ItemCount;
            category.IsLoadingData = false;
        }
        /// <summary>
        /// Uses the same guards as LoadMessage. Groups with no calls are skipped, so the final
        /// count can be lower than the one set first. For example, three groups with one of them
        /// empty end with ItemCount 2, and that value is written to CallCount.
        /// </summary>
        private void LoadCallLog()
        {
            var category = CategoryItems.FirstOrDefault(j => j.CategoryType == DataCategory.calllog);
            if (category.Child.Count > 0) return;
            if (detailModel == null) return;
            category.Child.Clear();
            category.ItemCount = detailModel.CallCollection.Count;

            foreach (SocialCallGroupModel CallList in detailModel.CallCollection)
            {
                #region - Set Category Datas -
                if (CallList.CallList.Count > 0)
                {

                    // The group item shows the group's title in its PhoneNumber field. Each call
                    // in the group becomes a child that carries the call model as OriginalData.
                    DataCallLog callLogs = new DataCallLog();
                    callLogs.PhoneNumber = CallList.CallTitle;
                    callLogs.Parent = category;

                    category.Child.Add(callLogs);


                    foreach (var calllist in CallList.CallList)
                    {
                        DataCallLog calldata;
                        calldata = new DataCallLog(calllist.CallType, false);
                        calldata.PhoneNumber = calllist.PhoneNumber;
                        calldata.DateTimeString = calllist.DatetimeStr;
                        calldata.Duration = (uint)calllist.Duration;
                        calldata.OriginalData = calllist;
                        calldata.Parent = callLogs;

                        callLogs.Child.Add(calldata);
                    }
                }

                #endregion
            }

            category.ItemCount = category.Child.Count;
            extract.googleParameter.CurrentGoogleBackup.CallCount = category.ItemCount;
            category.IsLoadingData = false;
        }

        #endregion
        /// <summary>
        /// If the attachment file is missing, the default attachment icon from resources is
        /// returned. Image, audio, video, sticker, vCard and location messages get a shell
        /// thumbnail of the file. DocumentWithCaption, VcardsWithContactName, GroupProfilePic and
        /// any other type return the empty BitmapImage created at the start.
        /// </summary>
        private BitmapImage CreateMediaView(SocialMsgModel social)
        {
            BitmapImage CreateIcon = new BitmapImage();
            if (!File.Exists(social.AttachUri))
            {
                CreateIcon =
                    new BitmapImage(new Uri(
                        ResourceManager.GetStringFromImageSource("IMG_Chat_Attachment_Default")));
                return CreateIcon;
            }

            switch (social.MsgType)
            {
                case MsgTypeEnum.Image:
                    CreateIcon = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.Audio:
                    CreateIcon = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.Video:
                    CreateIcon = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.Sticker:
                    CreateIcon = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.VCard:
                    CreateIcon = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.Locations:
                    CreateIcon = GetThumbnail(social.AttachUri);
                    break;
                case MsgTypeEnum.DocumentWithCaption:
                    break;
                case MsgTypeEnum.VcardsWithContactName:
                    break;
                case MsgTypeEnum.GroupProfilePic:
                    break;

            }

            return CreateIcon;

        }
        /// <summary>
        /// Maps only photo, audio, video and document file types. Every other type gives Unknown,
        /// which LoadMediaFile skips.
        /// </summary>
        private Project.Enums.Data.DataCategory TransferSupportType(Core.PartitionScan.Enum.FileType fileType)
        {
            DataCategory result = DataCategory.Unknown;
            switch (fileType)
            {
                case Core.PartitionScan.Enum.FileType.Media_Photo:
                    result = DataCategory.photo;
                    break;
                case Core.PartitionScan.Enum.FileType.Media_Audio:
                    result = DataCategory.music;
                    break;
                case Core.PartitionScan.Enum.FileType.Media_Video:
                    result = DataCategory.video;
                    break;
                case Core.PartitionScan.Enum.FileType.Media_Docuemnt:
                    result = DataCategory.document;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Walks depth-first and adds a folder's files before descending into its subfolders. For
        /// example, Media holding a.jpg and Sub/b.mp4 yields a.jpg first, then Sub/b.mp4.
        /// </summary>
        private void GetFolders(string path)
        {
            string[] directories = Directory.GetDirectories(path);
            string[] files = Directory.GetFiles(path);
            Paths.AddRange(files);
            foreach (var item in directories)
            {
                GetFolders(item);
            }
        }

        /// <summary>
        /// Asks the Windows shell for the large thumbnail, encodes it as PNG into a memory stream
        /// and loads that stream into a BitmapImage. Any exception is rethrown to the caller.
        /// </summary>
        private BitmapImage GetThumbnail(string filePath)
        {
            try
            {
                ShellFile shellFile = ShellFile.FromFilePath(filePath);
                BitmapSource thumb = shellFile.Thumbnail.LargeBitmapSource;
                BitmapImage bi = new BitmapImage();
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                MemoryStream stream = new MemoryStream();
                encoder.Frames.Add(BitmapFrame.Create(thumb));
                encoder.Save(stream);
                // Save leaves the stream positioned at its end. Without rewinding, the BitmapImage
                // would have no bytes to read.
                stream.Position = 0;
                bi.BeginInit();
                bi.StreamSource = stream;
                bi.EndInit();
                return bi;
            }
            catch (Exception )
            {
                throw;
            }
        }

        public override void OnCommandToTrash()
        {
        }

        #endregion
    }
}
