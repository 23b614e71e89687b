/*
 * Turns the data of one Android device, picked by its serial number, into display rows, one
 * category at a time. QueryData is the entry point. It first lets GetDeviceService refresh the
 * shared _device and, when deleted data is wanted, pull a database copy into _dbPath. It then
 * dispatches to one Query method, which builds parent rows with child rows, and hangs the returned
 * rows under the category. Live data comes from _device, deleted data from database readers opened
 * on _dbPath, and the two attachment categories from a recursive adb listing parsed into an
 * AndroidFileSystem tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Media;
using System.Diagnostics;
using System.Text.RegularExpressions;

using Project.Enums.Data;
using Project.Enums.SocialApp;

using Module.Base.Model.DataDisplayed;
using Module.Base.Model.DataDisplayed.Data;
using Module.Base.Model;

using Utilities.Converts;
using Utilities.ThreadInvoke;
using Utilities.Extensions;
using Utilities.CorrectString;

using Resource.Utilities;
using Service.Android.Device;

namespace Module.Recover.Service
{
    /// <summary>
    /// Android data parse service
    /// </summary>
    class AndroidDataService
    {
        /// <summary>
        /// The current device number
        /// </summary>
        private string _deviceNumber;

        /// <summary>
        /// current MBDevice
        /// </summary>
        private SELLEVEXDevice _device;

        /// <summary>
        /// Guards GetDeviceService so that concurrent QueryData calls cannot pull the database or
        /// swap _device at the same time. It is created in the constructor and not replaced
        /// afterwards.
        /// </summary>
        private object _lockInit;

        /// <summary>
        /// Folder of the database copy made by the backup tool. It is null until GetDeviceService
        /// runs with deleted-data queries enabled. The deleted-data queries, QueryLine and
        /// QueryWhatsApp all open their readers on it.
        /// </summary>
        private string _dbPath;

        /// <summary>
        /// Flag, if the device data can be restored.
        /// </summary>
        private bool _isCanQueryDeleteData;

        /// <summary>
        /// The android data
        /// </summary>
        private Core.AndroidSupport.Data.AndroidData _androidData;


        /// <summary>
        /// Initializes a new instance of the <see cref="AndroidDataService"/> class.
        /// </summary>
        /// <param name="deviceNumber">The device number.</param>
        public AndroidDataService(string deviceNumber)
        {
            // The serial number is kept for the device lookup, the backup tool and the adb
            // listing; nothing touches the device until QueryData runs.
            _deviceNumber = deviceNumber;
            _lockInit = new object();
        }

        /// <summary>
        /// android data query service.
        /// </summary>
        /// <param name="dataCategory">query DataCategory type.</param>
        /// <param name="isCanQueryDeleteData">Flag, if the device data can be restored.</param>
        public void QueryData(Module.Base.Model.DataDisplayed.DataCategoryBase dataCategory, bool isCanQueryDeleteData = false)
        {
            // Stored before GetDeviceService runs, because that method reads the field to decide
            // whether to pull the database. The Query methods read it too, to decide whether to
            // append deleted rows. The value holds until the next QueryData call.
            _isCanQueryDeleteData = isCanQueryDeleteData;
            // Attachment categories skip the device service entirely, because they read the file
            // system through adb rather than _device.
            if (dataCategory.CategoryType != DataCategory.Data_App_Line_Attachment
                && dataCategory.CategoryType != DataCategory.Data_App_WhatsApp_Attachment)
            {
                GetDeviceService(dataCategory.CategoryType);
                // The Data_App_Line and Data_App_WhatsApp categories go on without a device
                // service, since they read only the database at _dbPath. Every other category
                // stops here when no service is set, leaving the category's children unchanged.
                if (_device == null && dataCategory.CategoryType != DataCategory.Data_App_Line
                    && dataCategory.CategoryType != DataCategory.Data_App_WhatsApp)
                    return;
            }

            // Stays null for categories without a query, so nothing is added at the end.
            List<Module.Base.Model.DataDisplayed.DataItemBase> androidComb = null;

            switch (dataCategory.CategoryType)
            {
                case DataCategory.Data_File_Photo:
                    androidComb = QueryPhoto();
                    break;
                case DataCategory.Data_File_Music:
                    androidComb = QueryAudio();
                    break;
                case DataCategory.Data_File_Video:
                    androidComb = QueryVideo();
                    break;
                case DataCategory.Data_Sheet:
                    androidComb = QueryDocument();
                    break;
                case DataCategory.DataCategory_Message:
                    androidComb = QueryMessage();
                    break;
                case DataCategory.DataCategory_Calendar:
                    androidComb = QueryCalendar();
                    break;
                case DataCategory.DataCategory_Contact:
                    androidComb = QueryContact();
                    break;
                case DataCategory.DataCategory_CallLog:
                    androidComb = QueryCallLog();
                    break;

                // These two chat categories are read only from the database copy, so without the
                // deleted-data flag both cases add nothing.
                case DataCategory.Data_App_Line:
                    if (isCanQueryDeleteData)
                        androidComb = QueryLine();
                    break;
                case DataCategory.Data_App_WhatsApp:
                    if (isCanQueryDeleteData)
                        androidComb = QueryWhatsApp();
                    break;

                case DataCategory.Data_File_APK:
                    androidComb = QueryAPK();
                    break;
                case DataCategory.Data_File_Book:
                    androidComb = QueryBooks();
                    break;
                case DataCategory.Data_File_ZIP:
                    androidComb = QueryZip();
                    break;

                case DataCategory.Data_App_Line_Attachment:
                    androidComb = QueryLineAttachment();
                    break;

                case DataCategory.Data_App_WhatsApp_Attachment:
                    androidComb = QueryWhatsAppAttachment();
                    break;

                // DataCategory_Notes, DataCategory_SafariBookmark, Data_File_Other and any
                // unlisted category have no query here and leave androidComb null.
                case DataCategory.DataCategory_Notes:
                    break;

                case DataCategory.DataCategory_SafariBookmark:
                    break;
                case DataCategory.Data_File_Other:
                    break;
                default:
                    break;
            }


            // Each returned row gets the category as its parent. The rows are then appended after
            // any children the category already holds, not put in their place.
            if (androidComb != null)
            {
                androidComb.ForEach(p => p.Parent = dataCategory);
                ((DataItemBase)dataCategory).Child.AddRange(androidComb);
            }
        }

        /// <summary>
        /// Gets the device service.
        /// </summary>
        /// <param name="category">The category.</param>
        private void GetDeviceService(DataCategory category)
        {
            // Everything below runs under the lock, so only one caller at a time can pull the
            // database or replace _device and _androidData.
            lock (_lockInit)
            {
                // The database copy is made only when deleted data is wanted and the folder in
                // _dbPath does not exist yet, so later calls reuse the first copy.
                if (_isCanQueryDeleteData && !StringExtension.IsExistsFolder(_dbPath))
                {
                    global::Service.Android.Device.Backup.BackupTool backup = new global::Service.Android.Device.Backup.BackupTool(_deviceNumber);
                    // GetDeviceBDStart gets a fixed argument, and its return value becomes the
                    // folder that every database reader in this class opens.
                    _dbPath = backup.GetDeviceBDStart("su");
                }

                // The device is looked up by serial number on each call. A null result, or a
                // device without an IP, returns early and leaves _device at whatever the last
                // successful call set, or null on the first call.
                var d = AndroidDeviceTool.Instance.GetDeviceFromSerialNumber(_deviceNumber);
                string phoneIp = d?.IP;
                if (string.IsNullOrEmpty(phoneIp))
                    return;

                // AndroidData is built once from the first IP found and is then reused for every
                // later category.
                if (_androidData == null)
                {
                    _androidData = new Core.AndroidSupport.Data.AndroidData(phoneIp);
                }
                // Each call asks for a service covering just the requested category and replaces
                // _device with it, so the Query method that follows reads the service built for
                // this category.
                _device = _androidData.GetDataService(new List<DataCategory>() { category });

            }
        }

        #region Photo
        /// <summary>
        /// Queries the photo.
        /// </summary>
        private List<DataItemBase> QueryPhoto()
        { 
            // QueryData already returns before any _device-based query when the device service
            // is missing.
            if (_device == null) return null;

            // One default image is fetched here and shared by every photo row.
            var defaultImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_Photo_Grid");

            var photoAlbum = new List<DataAlbum>();

            foreach (var album in _device.Album)
            {
                // Empty albums are dropped, so the result holds only albums with at least one
                // photo.
                if (album.Photo.Count == 0)
                    continue;

                var dataAlbum = new DataAlbum
                {
                    OriginalData = album,
                    AlbumName = album.AName,
                };
                photoAlbum.Add(dataAlbum);
                foreach (var photo in album.Photo)
                {
                    // FileFormat holds the pixel size as text; for example, width 4000 and height
                    // 3000 give "4000 x 3000". Times go through ConvertDateTimeAuto.
                    var dp = new DataPhoto
                    {
                        Parent = dataAlbum,
                        FileName = photo.PName,
                        FileSize = photo.PSize,
                        IsDeleted = photo.IsDelete,
                        FileFormat = string.Format("{0} x {1}", photo.PWidth, photo.PHeight),
                        CreateTime = ConvertDateTime.ConvertDateTimeAuto(photo.PCreateTime),
                        OriginalData = photo
                    };

                    // Since android cannot obtain the thumbnail, use the default image
                    FunctionInvoke.InvokeByMainThread(() => dp.ThumbnailImage = defaultImage);
                    ((DataItemBase)dataAlbum).Child.Add((DataItemBase)dp);
                }
                // ItemCount is the sum of GetTotalCount over the album's photo rows, taken after
                // all of them have been added.
                dataAlbum.ItemCount = ((DataItemBase)dataAlbum).Child.Sum(p => p.GetTotalCount());
            } 
            // Only album rows are returned; photos hang beneath them as children, and QueryData
            // then gives the albums the category as parent.
            return photoAlbum.OfType<DataItemBase>().ToList();
        }
        #endregion

        #region Music
        /// <summary>
        /// Queries the audio.
        /// </summary>
        private List<DataItemBase> QueryAudio()
        {
            // Audio files and ringtones go into one flat list, audio first, with no grouping.
            List<DataMusic> musicList = new List<DataMusic>();
            // audio
            foreach (var media in _device.Audio)
            {
                // MDuration is divided by 1000 before the cast, and the division truncates, so
                // 215999 becomes 215. Title is taken from the file name through TryGetFileName.
                var f = new DataMusic
                {
                    FileName = media.MName,
                    Title = CorrectStringTool.TryGetFileName(media.MName),
                    Singer = media.MSinger,
                    Album = media.MAlbum,
                    Duration = (uint)(media.MDuration/1000),
                    IsDeleted = media.IsDelete,
                    CreateTime = ConvertDateTime.ConvertDateTimeAuto(media.MCreateTime),
                    FileSize = media.MSize,
                    OriginalData = media
                };

               musicList.Add(f);
            }
            // ringtone
            foreach (var media in _device.Ringtone)
            {
                // Ringtones get the same field mapping as audio files; only OriginalData keeps the
                // source object that tells them apart.
                var f = new DataMusic
                {
                    FileName = media.MName,
                    Title = CorrectStringTool.TryGetFileName(media.MName),
                    Singer = media.MSinger,
                    Album = media.MAlbum,
                    Duration = (uint)(media.MDuration / 1000),
                    IsDeleted = media.IsDelete,
                    CreateTime = ConvertDateTime.ConvertDateTimeAuto(media.MCreateTime),
                    FileSize = media.MSize,
                    OriginalData = media
                };

                musicList.Add(f);
            }
            return musicList.OfType<DataItemBase>().ToList();
        }
        #endregion

        #region Video
        /// <summary>
        /// Queries the video.
        /// </summary>
        private List<DataItemBase> QueryVideo()
        {
            // Video rows share one default image and show the frame size as text, built the same
            // way as for photos, but they are not grouped into albums.
            var defaultImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_Video_Grid");
            var videoList = new List<DataVideo>();
            foreach (var media in _device.Video)
            {
                var video = new DataVideo
                {
                    FileName = media.MName,
                    IsDeleted = media.IsDelete,
                    FileFormat = string.Format("{0} x {1}", media.MWidth, media.MHeight),
                    CreateTime = ConvertDateTime.ConvertDateTimeAuto(media.MCreateTime),
                    FileSize = media.MSize,
                    OriginalData = media
                };
                // Since android cannot obtain the thumbnail, use the default image
                FunctionInvoke.InvokeByMainThread(() => video.ThumbnailImage = defaultImage);

                videoList.Add(video);
            }
            return videoList.OfType<DataItemBase>().ToList();
        }
        #endregion

        #region Document
        /// <summary>
        /// Queries the document.
        /// </summary>
        private List<DataItemBase> QueryDocument()
        {
            // Each document takes its DocumentType from the file name and its icon from
            // MatchSource.
            var docementtList = new List<DataDocument>();
            foreach (var item in _device.Document)
            {
                var document = new DataDocument
                {
                    FileName = item.DName,
                    CreateTime = ConvertDateTime.ConvertDateTimeAuto(item.DCreateTime),
                    FileSize = item.DFileSize,
                    OriginalData = item,
                    DocumentType = DataDocument.GetDocumentType(item.DName)
                };
                // MatchSource runs inside the main-thread call, so the resource lookup for the
                // icon also happens there.
                FunctionInvoke.InvokeByMainThread(() => document.ThumbnailImage = MatchSource(item.DName));
                docementtList.Add(document);
            }

            return docementtList.OfType<DataItemBase>().ToList();
        }

        /// <summary>
        /// Picks a file-type icon for a path in two passes. The first pass goes by document type
        /// and falls back to the unknown icon. The second pass goes by book type and replaces the
        /// first choice only for PDF and EPUB. Documents and books both use it.
        /// </summary>
        private ImageSource MatchSource(string path)
        {
            ImageSource imgSource;
            var documentType = DataDocument.GetDocumentType(path);

            switch (documentType)
            {
                case DocumentType.DocumentType_WORD:
                    imgSource = ResourceManager.GetImageSourceValue("IMG_Data_FileType_World");
                    break;
          
                case DocumentType.DocumentType_EXCEL:
                    imgSource = ResourceManager.GetImageSourceValue("IMG_Data_FileType_Excel");
                    break;
     
                case DocumentType.DocumentType_PPT:
                    imgSource = ResourceManager.GetImageSourceValue("IMG_Data_FileType_PPT");
                    break;
       
                case DocumentType.DocumentType_TXT:
                    imgSource = ResourceManager.GetImageSourceValue("IMG_Data_FileType_TXT");
                    break;

                default:
                    imgSource = ResourceManager.GetImageSourceValue("IMG_Data_FileType_Unknown");
                    break;
            }

            // This switch has no default, so any book type other than PDF and EPUB keeps the icon
            // chosen above.
            switch (DataBooks.GetBookType(path))
            {
                case BookType.BookType_PDF:
                    imgSource = ResourceManager.GetImageSourceValue("IMG_Data_FileType_PDF");
                    break;
               
                case BookType.BookType_EPUB:
                    imgSource = ResourceManager.GetImageSourceValue("IMG_Data_FileType_EPUB");
                    break;
               
            }

            return imgSource;
        }

        #endregion

        #region Message
        /// <summary>
        /// Queries the message.
        /// </summary>
        private List<DataItemBase> QueryMessage()
        {
            // Each SMS thread becomes a parent row, and its messages become child rows sorted by
            // time. When the flag is set, deleted threads are appended after all live ones.
            List<DataChat> messageList = new List<DataChat>();
  
            foreach (var item in _device.SmsChat)
            {
                // Title comes from the thread's CName and the preview text from its CLastName.
                var chat = new DataChat(DataCategory.DataCategory_Message)
                {
                    OriginalData = item,
                    Title = item.CName,
                    Descrition = item.CLastName
                };
                messageList.Add(chat);
                var msgList = new List<DataChat>();
                foreach (var message in item.SmsMessage)
                {
                    // An MKindType of 2 marks the message as one's own, and any other kind shows
                    // as received. IsAttachment starts as the source's HasAttachments value.
                    var sms = new DataChat(DataCategory.DataCategory_Message)
                    {
                        Parent = chat,
                        OriginalData = message,
                        MsgText = message.MName,
                        ChatDateTime = ConvertDateTime.ConvertDateTimeAuto(message.MDate),
                        IsOneself = message.MKindType == 2,
                        IsAttachment = message.HasAttachments,
                    };
                    // Overwritten for every message, so the thread ends with the date and time of
                    // the last message in source order, not in the sorted order.
                    chat.ChatDateTime = sms.ChatDateTime;
                    chat.ChatTimeString = sms.ChatDateString;

                    // Only the first attachment decides the icon. A message that reports
                    // attachments but has none stays a plain child with IsAttachment still true.
                    if (message.HasAttachments)
                    {
                        var attach = message.Attachment.FirstOrDefault();
                        if(attach != null)
                        {
                           // Picking the icon, adding the row to chat.Attachments and setting both
                           // images all happen inside the main-thread call, so chat.Attachments is
                           // changed only there.
                           FunctionInvoke.InvokeByMainThread(() =>
                           {
                               var img = MatchDefaultImage(attach.ACt);
                               chat.Attachments.Add(sms);
                               sms.ThumbnailImage = img;
                               sms.Img = img;
                               sms.IsAttachment = true;
                            });
                        }
                    }
                    msgList.Add(sms);
                }
                // orderby sorts ascending by ChatDateTime and keeps source order for equal times.
                chat.Child.AddRange( from p in msgList
                                    orderby p.ChatDateTime
                                    select p);
            }

            if (_isCanQueryDeleteData)
            {
                messageList.AddRange(QueryDeleteMessage());
            }

            return messageList.OfType<DataItemBase>().ToList();
        }

        /// <summary>
        /// Chooses an attachment icon from a MIME type by substring, checked in the order image,
        /// video, audio. For example, "video/mp4" gives the video icon and "application/pdf" the
        /// default one. The type must not be null, because Contains is called on it directly.
        /// </summary>
        private ImageSource MatchDefaultImage(string type)
        {
            ImageSource _source;
            if (type.Contains("image/"))
                _source = ResourceManager.GetImageSourceValue("IMG_Chat_Attachment_Photo");
            else if (type.Contains("video/"))
                _source = ResourceManager.GetImageSourceValue("IMG_Chat_Attachment_Video");
            else if (type.Contains("audio/"))
                _source = ResourceManager.GetImageSourceValue("IMG_Chat_Attachment_Audio");
            else
                _source = ResourceManager.GetImageSourceValue("IMG_Chat_Attachment_Default");
            return _source;
        }

        /// <summary>
        /// Scans the deleted message.
        /// </summary>
        /// <returns>List&lt;DataChat&gt;.</returns>
        private List<DataChat> QueryDeleteMessage()
        {
            // Reads deleted SMS rows from the database copy: open the database, run the
            // deleted-data query, then read SMSDelItemList. A null list gives an empty result.
            List<DataChat> messageList = new List<DataChat>();
            var sMSDB = new DB.AndroidDataBase.AndroidDataBaseDAl.SMSDBDAL();
            sMSDB.InitNormalDataBase(_dbPath);
            sMSDB.QueryDataBaseDelData();
            var sMSChatList = sMSDB.SMSDelItemList;
            if (sMSChatList != null)
            {
                foreach (var item in sMSChatList)
                {
                    // Each deleted thread is titled by its address, previewed with its SMS text
                    // and marked deleted, and so is every child.
                    var msg = new DataChat(DataCategory.DataCategory_Message)
                    {
                        OriginalData = item,
                        Title = item.Address,
                        Descrition = item.SmsText,
                        IsDeleted = true
                    };
                    messageList.Add(msg);

                    // A thread whose MessageList is null stays as a row without children. Children
                    // keep the database order, without the sorting used for live threads.
                    item.MessageList?.ForEach(p =>
                       {
                           // A read flag other than 1 shows the message as one's own, and dates go
                           // through ConvertDateTimeAuto like live ones.
                           var sms = new DataChat(DataCategory.DataCategory_Message)
                           {
                               IsDeleted = true,
                               Parent = msg,
                               OriginalData = p,
                               MsgText = p.SmsText,
                               IsOneself = p.IsRead!=1,
                               ChatDateTime = ConvertDateTime.ConvertDateTimeAuto(p.Date)
                           };
                           msg.Child.Add(sms);
                       });
                }
            }

            return messageList;

        }
        #endregion

        #region Calendar
        /// <summary>
        /// Queries the calendar.
        /// </summary>
        private List<DataItemBase> QueryCalendar()
        {
            // Each account that has events becomes a group holding those events. Deleted events
            // follow in one extra group, and the first group in the final list is selected.
            List<DataCalendarGroup> cdGroupList = new List<DataCalendarGroup>();

            foreach (var account in _device.Account)
            {
                // Accounts without events are skipped, so no empty live groups appear.
                if (account.Event.Count == 0)
                    continue;
                var cdGroup = new DataCalendarGroup
                {
                    OriginalData = account,
                    GroupName = account.CaAccountName
                };
                cdGroupList.Add(cdGroup);
               
                foreach (var item in account.Event)
                {
                    var cd = new DataCalendar
                    {
                        Parent = cdGroup,
                        Title = item.EName,
                        Description = item.EDescription,
                        OriginalData = item
                    };
                    // A start or end time of zero or less is not converted, so that side keeps
                    // whatever DataCalendar holds by default.
                    if (item.EStartTime > 0)
                    {
                        cd.StartDateTime = ConvertDateTime.ConvertDateTimeAuto(item.EStartTime);
                    }
                    if (item.EEndTime > 0)
                    {
                        cd.EndDateTime = ConvertDateTime.ConvertDateTimeAuto(item.EEndTime);
                    }
                    cdGroup.Child.Add(cd);
                }
            }

            if (_isCanQueryDeleteData)
            {
                cdGroupList.AddRange(QueryDeletedCalendar());
            }

            // The selection goes to the first group: a live account when any exists, otherwise the
            // deleted group.
            if (cdGroupList.Any())
            {
                cdGroupList.First().IsSelected = true;
            }

            return cdGroupList.OfType<DataItemBase>().ToList();
        }

        /// <summary>
        /// Queries the deleted calendar.
        /// </summary>
        /// <returns>List&lt;DataCalendarGroup&gt;.</returns>
        private List<DataCalendarGroup> QueryDeletedCalendar()
        {
            // All deleted events share one group named by the resource key
            // Call_Log_Type_Call_Unknow, with an empty CalendarDALModel as its data. The group is
            // added whenever the list is not null, even when the list is empty.
            List<DataCalendarGroup> cdGroupList = new List<DataCalendarGroup>();

            var calendarDB = new DB.AndroidDataBase.AndroidDataBaseDAl.CalendarDBDAL();
            calendarDB.InitNormalDataBase(_dbPath);
            calendarDB.QueryDataBaseDelData();
            var cdList = calendarDB.CalendarDelItemList;
            if (cdList != null)
            {
                var cdGroup = new DataCalendarGroup
                {
                    GroupName = Resource.Utilities.ResourceManager.GetResourceValue("Call_Log_Type_Call_Unknow"),
                    IsDeleted = true,
                    OriginalData = new DB.AndroidDataBase.Model.InfomationModel.CalendarDALModel(),
                };
                cdGroupList.Add(cdGroup);

                foreach (var item in cdList)
                {
                    // Unlike live events, start and end times here are converted without checking
                    // for zero.
                    var cd = new DataCalendar
                    {
                        OriginalData = item,
                        Parent = cdGroup,
                        IsDeleted = true,
                        Title = item.Summary,
                        Description = item.Description,
                        StartDateTime = ConvertDateTime.ConvertDateTimeAuto(item.StartTime),
                        EndDateTime = ConvertDateTime.ConvertDateTimeAuto(item.EndTime)
                    };
                    cdGroup.Child.Add(cd);
                }
            }

            return cdGroupList;
        }
        #endregion

        #region Contact
        /// <summary>
        /// Queries the contact.
        /// </summary>
        private List<DataItemBase> QueryContact()
        {
            // Contacts with neither a phone number nor an email are skipped, and deleted contacts
            // are appended after the live ones.
            var contactList = new List<DataContact>();

            foreach (var item in _device.Contact)
            {
                if (item.CPhoneNumber.Count == 0 && item.CEmail.Count == 0)
                    continue;
                var contact = new DataContact
                {
                    OriginalData = item
                };
                //Nick name = Middle name+ Last name +  first name 
                var nikName = item.CMiddleName?.Value+item.CLastName?.Value+  item.CFirstName?.Value;
                // Null name parts act as empty strings, so a null middle name, last "Lee" and
                // first "Ann" give "LeeAnn" with no spaces. When the result is empty, the full
                // name, the nickname and the first phone number are tried in turn.
                if (string.IsNullOrEmpty(nikName))
                {
                    nikName = item.CFullName?.Value;
                }
                if (string.IsNullOrEmpty(nikName))
                {
                    nikName = item.CNickName?.Value;
                }
                if (string.IsNullOrEmpty(nikName))
                {
                    nikName = item.CPhoneNumber.FirstOrDefault()?.Value;
                }
                contact.NickName = nikName;

                //phone number
                item.CPhoneNumber.ToList().ForEach(p =>
                {
                    // Every phone number is copied with its label in source order, and emails
                    // below are copied the same way.
                    contact.PhoneNumber.Add(new ValueModel
                    {
                        Lable = p.Label,
                        Value = p.Value
                    });
                });
   
                //email
                item.CEmail.ToList().ForEach(p =>
                {
                    contact.Email.Add(new ValueModel
                    {
                        Lable = p.Label,
                        Value = p.Value
                    });
                });
                contactList.Add(contact);
            }
            if (_isCanQueryDeleteData)
            {
                contactList.AddRange(QueryDeletedContact());
            }
            return contactList.OfType<DataItemBase>().ToList();
        }

        /// <summary>
        /// Scans the deleted contact.
        /// </summary>
        /// <returns>List&lt;DataContact&gt;.</returns>
        private List<DataContact> QueryDeletedContact()
        {
            // Builds deleted contacts from the database copy. A null list gives an empty result.
            List<DataContact> dataContactList = new List<DataContact>();
            var contactDB = new DB.AndroidDataBase.AndroidDataBaseDAl.ContactDBDAL();
            contactDB.InitNormalDataBase(_dbPath);
            contactDB.QueryDataBaseDelData();
            var cdList = contactDB.ContactDelItemList;
            if (cdList != null)
            {
                foreach (var item in cdList)
                {
                    var contact = new DataContact
                    {
                        OriginalData = item,
                        IsDeleted = true,
                    };
                    dataContactList.Add(contact);
                    string nikName = item.LastName + item.FirstName;
                    // The display name is ContactName. When it is empty, the phone loop takes the
                    // first non-empty number; for example, an unnamed contact with numbers "" and
                    // "555" shows as "555".
                    nikName = item.ContactName;
                    //phone number
                    foreach (var phone in item.PhoneNumber)
                    {
                        if (string.IsNullOrEmpty(nikName))
                        {
                            nikName = phone.Value;
                        }
                        var info = new Module.Base.Model.DataDisplayed.Data.ValueModel
                        {
                            Lable = phone.Lable,
                            Value = phone.Value
                        };
                        contact.PhoneNumber.Add(info);
                    }
                    // Set only after the phone loop, because that loop may fill in the name.
                    contact.NickName = nikName;
                    //email
                    foreach (var email in item.EmailAddress)
                    {
                        var info = new Module.Base.Model.DataDisplayed.Data.ValueModel
                        {
                            Lable = email.Lable,
                            Value = email.Value
                        };
                        contact.Email.Add(info);
                    }
                }
            }

            return dataContactList;
        }
        #endregion

        #region CallLog
        /// <summary>
        /// Queries the call log.
        /// </summary>
        private List<DataItemBase> QueryCallLog()
        {
            // Each call contact becomes a header row with its history entries as children, and
            // deleted calls, grouped by address, follow.
            List<DataCallLog> callLogList = new List<DataCallLog>();

            foreach (var call in _device.CallContact)
            {
                // The header row carries CcName in PhoneNumber and has IsAsChildren false, while
                // each child row carries its own HPhoneNumber.
                var c = new DataCallLog
                {
                    OriginalData = call,
                    PhoneNumber = call.CcName,
                    IsAsChildren = false,
                };
                callLogList.Add(c);
                foreach (var item in call.History)
                {
                    // HType is mapped through the string overload of MatchCallLogType, and
                    // HDuration is cast to uint as given.
                    var send = new DataCallLog(MatchCallLogType(item.HType), false)
                    {
                        Parent = c,
                        PhoneNumber = item.HPhoneNumber,
                        DateTime = ConvertDateTime.ConvertDateTimeAuto(item.HDate),
                        Duration = (uint)item.HDuration,
                        OriginalData = item
                    };
                    c.Child.Add(send);
                }
            }
            if (_isCanQueryDeleteData)
            {
                callLogList.AddRange(QueryDeletedCallLog());
            }

            return callLogList.OfType<DataItemBase>().ToList();
        }

        /// <summary>
        /// Maps a call type given as text: "1" to OutGoing, "2" to Incoming, and "3" or "5" to
        /// Missed. Any other value, null included, is traced as a warning and returns the starting
        /// value, Missed.
        /// </summary>
        private CallEnum MatchCallLogType(string type)
        {
            CallEnum callEnum = CallEnum.Missed;
            switch (type)
            {
                case "1":
                    callEnum = CallEnum.OutGoing;
                    break;
                case "2":
                    callEnum = CallEnum.Incoming;
                    break;
                case "3":
                case "5":
                    callEnum = CallEnum.Missed;
                    break;
                default:
                    Trace.TraceWarning("type(<" + type + ">) of call log is not matched");
                    break;
            }
            return callEnum;
        }


        /// <summary>
        /// Scans the deleted call log.
        /// </summary>
        private List<DataCallLog> QueryDeletedCallLog()
        {
            // Reads deleted calls from the database copy and groups them by address, in the order
            // in which each address first appears. For example, addresses A, B, A give a group A
            // with two calls and a group B with one.
            var _callLogList = new List<DataCallLog>();

            var callLogDB = new DB.AndroidDataBase.AndroidDataBaseDAl.CallHistoryDBDAL();
            callLogDB.InitNormalDataBase(_dbPath);
            callLogDB.QueryDataBaseDelData();
            var callList = callLogDB.CallHistoryDelItemList;

            if (callList != null && callList.Count > 0)
            {
                var res = from p in callList
                          group p by p.Address;
                foreach (var list in res)
                {
                    // Calls whose address is null or empty are left out entirely.
                    if (!string.IsNullOrEmpty(list.Key))
                    {
                        // The header gets an empty CallHistoryDALModel as OriginalData, since it
                        // stands for a group of calls rather than one row.
                        var call = new DataCallLog
                        {
                            IsAsChildren = false,
                            IsDeleted = true,
                            OriginalData = new DB.AndroidDataBase.Model.InfomationModel.CallHistoryDALModel(),
                            PhoneNumber = list.Key,
                            
                        };
                        _callLogList.Add(call);
                        foreach (var item in list.ToList())
                        {
                            // CallingType goes through the flags overload of MatchCallLogType, and
                            // each deleted call keeps its own address.
                            var dt = new DataCallLog(MatchCallLogType(item.CallingType), true)
                            {
                                OriginalData = item,
                                Parent = call,
                                IsDeleted = true,
                                PhoneNumber = item.Address,
                                Duration = (uint)item.Duration,
                                DateTime = ConvertDateTime.ConvertDateTimeAuto(item.Date)
                            };
                            call.Child.Add(dt);
                        }
                    }
                }
            }

            return _callLogList;
        }

        /// <summary>
        /// Only OutComming changes the result. Missed, Incomming, Rejected and any other flag all
        /// return the starting value, Missed.
        /// </summary>
        private CallEnum MatchCallLogType(DB.AndroidDataBase.Model.InfomationModel.CallingFlags flags)
        {
            CallEnum callEnum = CallEnum.Missed;
            switch (flags)
            {
                case DB.AndroidDataBase.Model.InfomationModel.CallingFlags.OutComming:
                    callEnum = CallEnum.OutGoing;
                    break;
                case DB.AndroidDataBase.Model.InfomationModel.CallingFlags.Missed:
                    callEnum = CallEnum.Missed;
                    break;
                case DB.AndroidDataBase.Model.InfomationModel.CallingFlags.Incomming:
                case DB.AndroidDataBase.Model.InfomationModel.CallingFlags.Rejected:
                default:
                    break;
            }
            return callEnum;
        }
        #endregion

        #region Data_App_Line 
        /// <summary>
        /// Queries the line data.
        /// </summary>
        private List<DataItemBase> QueryLine()
        {
            // Chats come only from the database copy, and each chat and message keeps its own
            // IsDeleted flag, so live and deleted rows can appear together.
            List<DataChat> lineList = new List<DataChat>();

            var lineDB = new DB.AndroidDataBase.AndroidDataBaseDAl.LineDBDAL();
            lineDB.InitNormalDataBase(_dbPath);
            lineDB.QueryDataBaseDelData();
            var lineChatList = lineDB.LineChatItemList;
            if (lineChatList != null)
            {
                foreach (var line in lineChatList)
                {
                    var chat = new DataChat(DataCategory.Data_App_Line)
                    {
                        OriginalData = line,
                        IsDeleted = line.IsDeleted,
                        Title = line.ContactNames,
                        Descrition = line.LastMsgText
                    };

                    foreach (var item in line.MsgModelList)
                    {
                        // Messages with empty text are skipped, and a chat left without children
                        // is not added.
                        if (!item.MsgText.IsNullOrEmpty())
                        {
                            // The message time is kept as the raw MsgDate text in ChatTimeString,
                            // not converted to a DateTime.
                            var c = new DataChat(DataCategory.Data_App_Line)
                            {
                                OriginalData = item,
                                Parent = chat,
                                IsDeleted = item.IsDeleted,
                                MsgText = item.MsgText,
                                ChatTimeString = item.MsgDate
                            };
                            chat.Child.Add(c);
                        }
                    }

                    if ( chat.Child.Count>0)
                    {
                        lineList.Add(chat);
                    }
                }
            }

            return lineList.OfType<DataItemBase>().ToList();

        }
        /// <summary>
        /// Queries the LINE attachment.
        /// </summary>
        /// <returns>List&lt;DataItemBase&gt;.</returns>
        private List<DataItemBase> QueryLineAttachment()
        {
            // Both icons are loaded once and shared by every file row.
            ImageSource _photo = ResourceManager.GetImageSourceValue("IMG_Chat_Attachment_Photo");
            ImageSource _video = ResourceManager.GetImageSourceValue("IMG_Chat_Attachment_Video");
            var _fileList = new List<DataFileBase>();
            // Lists the app's files folder recursively through adb and splits the output into
            // lines. Empty output gives no lines, so AnalysisFiles returns null and the result is
            // empty.
            var lines = GetAndroidDeviceFiles(_deviceNumber, "/sdcard/Android/data/jp.naver.line.android/files").Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // AnalysisFiles consumes lines from the front, so they are queued in output order.
            Queue<string> qlines = new Queue<string>();
            lines.ToList().ForEach(p => qlines.Enqueue(p));
            AndroidFileSystem rootPath = AnalysisFiles(qlines);
            if (rootPath != null)
            {
                var list = new List<AndroidFileSystem>();
                // Only the files that GetFiles returns for the chats and stickers subfolders are
                // kept.
                list.AddRange(rootPath.GetFiles("/sdcard/Android/data/jp.naver.line.android/files/chats"));
                list.AddRange(rootPath.GetFiles("/sdcard/Android/data/jp.naver.line.android/files/stickers"));  

                list.ForEach(p =>
                {
                    // OriginalData holds the device path of the file, unlike the other categories,
                    // which keep a source object.
                    var file = new DataFileBase
                    {
                        OriginalData = p.RelativePath,
                        FileName = p.FileName
                    };
                    // The extension is lower-cased, so ".JPG" matches ".jpg". Unknown extensions
                    // and a null extension fall to the default and also get the photo icon.
                    string extension = StringExtension.GetExtension(p.RelativePath)?.ToLower();
                    switch (extension)
                    {
                        case ".jpg":
                        case ".png":
                        case ".heic":
                        case ".gif":
                            file.ThumbnailImage = _photo;
                            break;
                        case ".mp4":
                        case ".mov":
                            file.ThumbnailImage = _video;
                            break;
                        default:
                            file.ThumbnailImage = _photo;
                            break;
                    }
                    file.ItemType = DataCategory.Data_App_Line_Attachment;
                    _fileList.Add(file);
                });
            }
            return _fileList.OfType<DataItemBase>().ToList();
        }
        #endregion

        #region Data_App_WhatsApp
        /// <summary>
        /// Queries the WhatsApp data.
        /// </summary>
        private List<DataItemBase> QueryWhatsApp()
        {
            // Chats are built the same way as in QueryLine, from the database copy, with empty
            // messages skipped and empty chats dropped.
            List<DataChat> whatsAppList = new List<DataChat>();

            var whatsAppDB = new DB.AndroidDataBase.AndroidDataBaseDAl.WhatsAppDBDAL();
            whatsAppDB.InitNormalDataBase(_dbPath);
            whatsAppDB.QueryDataBaseDelData();
            var chatList = whatsAppDB.WAChatItemList;
            if (chatList != null)
            {
                foreach (var chatItem in chatList)
                {
                    var chat = new DataChat(DataCategory.Data_App_Line)
                    {
                        OriginalData = chatItem,
                        IsDeleted = chatItem.IsDeleted,
                        Title = chatItem.ContactNames,
                        Descrition = chatItem.LastMsgText
                    };

                    foreach (var item in chatItem.MsgModelList)
                    {
                        if (!item.MsgText.IsNullOrEmpty())
                        {
                            // Unlike QueryLine, the message date is converted into ChatDateTime.
                            var c = new DataChat(DataCategory.Data_App_Line)
                            {
                                OriginalData = item,
                                Parent = chat,
                                MsgText = item.MsgText,
                                IsDeleted = item.IsDeleted,
                                ChatDateTime = ConvertDateTime.ConvertDateTimeAuto(item.MsgDate)
                            };
                            chat.Child.Add(c);
                        }
                    }

                    if (chat.Child.Count > 0)
                    {
                        whatsAppList.Add(chat);
                    }
                }
            }

            return whatsAppList.OfType<DataItemBase>().ToList();
        }
        /// <summary>
        /// Queries the WhatsApp attachment.
        /// </summary>
        /// <returns>List&lt;DataItemBase&gt;.</returns>
        private List<DataItemBase> QueryWhatsAppAttachment()
        {
            // Both icons are loaded once for all rows.
            var _photo = ResourceManager.GetImageSourceValue("IMG_Chat_Attachment_Photo");
            var _video = ResourceManager.GetImageSourceValue("IMG_Chat_Attachment_Video");
            var _fileList = new List<DataFileBase>();
            // Lists the media folder recursively through adb, the same way as QueryLineAttachment
            // does.
            var lines = GetAndroidDeviceFiles(_deviceNumber, "/sdcard/whatsapp/media").Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var qlines = new Queue<string>();
            lines.ToList().ForEach(p => qlines.Enqueue(p));
            AndroidFileSystem rootPath = AnalysisFiles(qlines);
            if (rootPath != null)
            {
                var list = new List<AndroidFileSystem>();
                // GetFiles is called without a path, so every file it returns from the media tree
                // is kept, with no subfolder filter.
                list.AddRange(rootPath.GetFiles());

                list.ForEach(p =>
                {
                    var file = new DataFileBase
                    {
                        OriginalData = p.RelativePath,
                        FileName = p.FileName
                    };
                    // Uses the same extension mapping as QueryLineAttachment: the video icon for
                    // .mp4 and .mov, the photo icon for everything else.
                    string extension = StringExtension.GetExtension(p.RelativePath)?.ToLower();
                    switch (extension)
                    {
                        case ".jpg":
                        case ".png":
                        case ".heic":
                        case ".gif":
                            file.ThumbnailImage = _photo;
                            break;
                        case ".mp4":
                        case ".mov":
                            file.ThumbnailImage = _video;
                            break;
                        default:
                            file.ThumbnailImage = _photo;
                            break;
                    }
                    file.ItemType = DataCategory.Data_App_WhatsApp_Attachment;
                    _fileList.Add(file);
                });
            }
            return _fileList.OfType<DataItemBase>().ToList();
        }
        #endregion

        #region APK
        /// <summary>
        /// Queries the APK.
        /// </summary>
        private List<DataItemBase> QueryAPK()
        {
            var appList = new List<DataApk>();
            foreach (var item in _device.Apk)
            {
                // The APK icon is looked up once per item, and the version text and package name
                // are copied as given.
                var app = new DataApk
                {
                    FileName = item.DName,
                    PackageName = item.DPackageName,
                    FileSize = item.DFileSize,
                    VersionString = item.DVersion,
                    ThumbnailImage = ResourceManager.GetImageSourceValue("IMG_Data_FileType_APK"),
                    CreateTime = ConvertDateTime.ConvertDateTimeAuto(item.DCreateTime),
                    OriginalData = item
                };
                appList.Add(app);
            }

            return appList.OfType<DataItemBase>().ToList();
        }
        #endregion

        #region Books
        /// <summary>
        /// Queries the books.
        /// </summary>
        private List<DataItemBase> QueryBooks()
        {
            var bookList = new List<DataBooks>();
            foreach (var item in _device.Book)
            {
                // Books take a BookType from the file name and share MatchSource with documents
                // for their icon.
                var document = new DataBooks
                {
                    FileName = item.DName,
                    CreateTime = ConvertDateTime.ConvertDateTimeAuto(item.DCreateTime),
                    FileSize = item.DFileSize,
                    OriginalData = item,
                    BookType = DataBooks.GetBookType(item.DName)
                };
                FunctionInvoke.InvokeByMainThread(() => document.ThumbnailImage = MatchSource(item.DName));
                bookList.Add(document);
            }

            return bookList.OfType<DataItemBase>().ToList();
        }
        #endregion

        #region Compressions
        /// <summary>
        /// Queries the zip.
        /// </summary>
        private List<DataItemBase> QueryZip()
        {
            var zipList = new List<DataZip>();
            foreach (var item in _device.Zipped)
            {
                // Archives get no thumbnail; only the name, size, time and source object are set.
                var zip = new DataZip
                {
                    FileName = item.DName,
                    FileSize = item.DFileSize,
                    CreateTime = ConvertDateTime.ConvertDateTimeAuto(item.DCreateTime),
                    OriginalData = item
                };
                zipList.Add(zip);
            }
            return zipList.OfType<DataItemBase>().ToList();
        }
        #endregion


        #region share
        /// <summary>
        /// Runs adb through cmd to list a device path recursively and returns the whole standard
        /// output. It returns an empty string instead when a non-empty serial contains any
        /// character other than letters, digits, dot, underscore, colon or hyphen.
        /// </summary>
        private string GetAndroidDeviceFiles(string deviceNumber, string path)
        {
            if (!string.IsNullOrEmpty(deviceNumber) && !Regex.IsMatch(deviceNumber, @"^[A-Za-z0-9._:\-]+$"))
                return string.Empty;
            // The serial and the path are joined into one command line, so with a null or empty
            // serial the -s option gets no value.
            string commandStr = "cmd /c adb -s " + deviceNumber + " shell ls -R " + path;
            using (Process process = new Process())
            {

                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.Arguments = commandStr;
                // The working directory is the application folder, so cmd also looks there for
                // adb.
                process.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                process.Start();
                // ReadToEnd returns once adb closes its output. WaitForExit then waits at most
                // five seconds for the exit, and the output is returned either way.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit(5 * 1000);
                process.Close();
                return output;
            }
        }

        /// <summary>
        /// Rebuilds the tree printed by ls -R. A line starting with "/" is a directory header
        /// ending in a colon; any other line is an entry in the current directory. Null or empty
        /// input returns null, and otherwise the first line must be the root header. For example,
        /// "/d:", "a", "/d/a:", "x.jpg" gives root /d with entry a. The header /d/a then becomes
        /// the current directory, and x.jpg is added as /d/a/x.jpg.
        /// </summary>
        private AndroidFileSystem AnalysisFiles(Queue<string> lines)
        {
            if (lines == null || lines.Count == 0) return null;
            string line = lines.Dequeue();
            // Every colon is removed, not just the trailing one, and the root's name is the text
            // after the last slash.
            line = line.Replace(":", "").Replace("\r", "");
            AndroidFileSystem rootPath = new AndroidFileSystem
            {
                IsDirectory = true,
                RelativePath = line,
                FileName = line.Split(new string[] { "/" }, StringSplitOptions.None).Last()
            };

            // curPath is the directory that receives plain entries until the next header line.
            AndroidFileSystem curPath = rootPath;
            while (lines.Count > 0)
            {
                line = lines.Dequeue();
                line = line.Replace("\r", "");
                // Lines that are empty once carriage returns are removed are skipped.
                if (string.IsNullOrEmpty(line))
                    continue;
                if (line.StartsWith("/"))
                {
                    line = line.Replace(":", "");
                    // A header first looks for a node with that path anywhere under the root.
                    curPath = rootPath.GetDirectory(line);
                    // The parent path is the header cut at its last slash, so "/d/a" gives "/d".
                    // When no node has that path, the root is used as the parent.
                    int i = line.LastIndexOf("/");
                    string parentPath = line.Remove(i, line.Length - i);
                    AndroidFileSystem parent = rootPath.GetDirectory(parentPath);
                    if (parent == null)
                        parent = rootPath;
                    // A header that is not yet in the tree becomes a new child of its parent. One
                    // that is already there, such as an entry listed earlier, is marked as a
                    // directory.
                    if (curPath == null)
                    {
                        curPath = new AndroidFileSystem
                        {
                            Parent = parent,
                            RelativePath = line,
                            FileName = line.Split(new string[] { "/" }, StringSplitOptions.None).Last()
                        };
                        parent.Child.Add(curPath);
                    }
                    else
                    {
                        curPath.IsDirectory = true;
                    }
                }
                else
                {
                    // Entries are added without telling files from folders; a folder is marked as
                    // a directory only when its own header appears later.
                    string filePath = curPath.RelativePath + "/" + line;
                    AndroidFileSystem file = new AndroidFileSystem
                    {
                        Parent = curPath,
                        RelativePath = filePath,
                        FileName = line
                    };
                    curPath.Child.Add(file);
                }
            }
            return rootPath;
        }
        #endregion
    }
}
