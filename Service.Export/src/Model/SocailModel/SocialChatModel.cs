/*
 * Builds one chat-list entry for the export view from a source-specific chat record: a Line chat,
 * a WhatsApp session, a WAChat record or an already adapted Android model. It also turns that
 * source's messages into a uniform list of SocialMsgModel. Each source constructor copies the
 * title, last time, group flag and snippet, then calls CreateMsgList with a code that picks the
 * matching mapping branch. Each message built there reports to MsgSelectChanged, so checking
 * messages rolls up into this chat's tri-state check, while SelectChanged pushes the chat's check
 * down to the messages. DateTimeStr, MsgCount and IconImage are derived on read from the stored
 * fields.
 */
using calriVio.DB.Line.Model;
using Project.DB.WhatsApp.Model;
using Project.Enums.SocialApp;
using Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Utilities;
using Utilities.CorrectString;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.TimeStamp;
using Utilities.WPF.Photo;

namespace Service.Export.Model.SocailModel
{
    /// <summary>
    /// 聊天记录模型
    /// </summary>
    public class SocialChatModel : SelectableBase
    {
        #region MEMBER
        /// <summary>
        /// line聊天记录模型
        /// </summary>
        private LineChatModel _lineModel;

        /// <summary>
        /// whatsApp聊天记录模型
        /// </summary>
        private ChatSessionModel _whatsAppChat;

        /// <summary>
        /// googleWhatsApp聊天记录模型
        /// </summary>
        private WAChat _googleWhatsAppChat;

        /// <summary>
        /// 收件人账号
        /// </summary>
        private string chatTitle;

        /// <summary>
        /// 最后一条消息时间
        /// </summary>
        private DateTime lastDateTime;

        /// <summary>
        /// 时间轴显示信息
        /// </summary>
        private string dateTimeStr;

        /// <summary>
        /// 消息总数
        /// </summary>
        private string msgCount;

        /// <summary>
        /// 是否群组
        /// </summary>
        private bool isGroup;

        /// <summary>
        /// 头像的bytes
        /// </summary>
        private byte[] iconBytes;

        /// <summary>
        /// 头像
        /// </summary>
        private ImageSource _iconImage;

        /// <summary>
        /// 最后一条消息
        /// </summary>
        private string snippet;
        /// <summary>
        /// 对话记录中的最多显示数量
        /// </summary>
        private readonly int MAXCOUNT = 999;

        /// <summary>
        /// 聊天记录
        /// </summary>
        private List<SocialMsgModel> msgList;

        /// <summary>
        /// 聊天附件记录
        /// </summary>
        private List<SocialAttachModel> attachList;

        /// <summary>
        /// 聊天类型
        /// </summary>
        private SocialAppEnum appType;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public SocialChatModel()
        {
            // Starts with an empty list so MsgCount and the selection code can count it even when
            // no source data is given.
            MsgList = new List<SocialMsgModel>();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="lineChat"></param>
        public SocialChatModel(LineChatModel lineChat)
        {
            MsgList = new List<SocialMsgModel>();
            _lineModel = lineChat;
            // ChatTitle goes through its setter, which also copies the value into Title.
            ChatTitle = _lineModel.ZNAME;
            // The chat's last-update stamp is read against the 2001 epoch, while the Line messages
            // in CreateMsgList are read against the 1970 epoch.
            LastDateTime = TimeStampConverter.GetDateTimeFromTimeStamp2001((double)_lineModel.ZLastUpdated);
            isGroup = _lineModel.IsGroupMember;
            snippet = _lineModel.ZLastMessage;
            // Code 2 selects the Line branch, which reads _lineModel, so the field must be
            // assigned first.
            CreateMsgList(2);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="whatsAppChat"></param>
        public SocialChatModel(ChatSessionModel whatsAppChat)
        {
            MsgList = new List<SocialMsgModel>();
            _whatsAppChat = whatsAppChat;
            ChatTitle = _whatsAppChat.ChatName;
            LastDateTime = TimeStampConverter.GetDateTimeFromTimeStamp2001((double)_whatsAppChat.LastMessageDate);
            // isGroup must be set before CreateMsgList(1) runs, because that branch reads IsGroup
            // to choose each message's icon path.
            isGroup = _whatsAppChat.SessionType == 1;
            snippet = _whatsAppChat.LastMsgText;
            // Only this constructor fills iconBytes; the other sources leave it null, so IconImage
            // falls back to a default head.
            iconBytes = ImageHelper.GetBitmapSourceBytes(_whatsAppChat.ChatImage);
            CreateMsgList(1);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="whatsAppChat"></param>
        public SocialChatModel(WAChat whatsAppChat)
        {
            MsgList = new List<SocialMsgModel>();
            _googleWhatsAppChat = whatsAppChat;
            ChatTitle = _googleWhatsAppChat.ChatName;
            LastDateTime = _googleWhatsAppChat.LastMsgDate;
            // Pre-filling dateTimeStr with the creation date means DateTimeStr returns this string
            // as is and never derives one from LastDateTime for this source.
            dateTimeStr = _googleWhatsAppChat.CreateTime.ToString("yyyy-MM-dd");
            isGroup = _googleWhatsAppChat.IsGroup;
            snippet = _googleWhatsAppChat.LastMsgText;
            CreateMsgList(3);
            // Account is set after the messages are built and plays no part in building them.
            Account = _googleWhatsAppChat.ChatAccount;
        }

        /// <summary>
        /// 构造函数 - 适配 android 模块 Model
        /// </summary>
        /// <param name="androidChatModel"></param>
        public SocialChatModel(AndroidChatModel androidChatModel)
        {
            MsgList = new List<SocialMsgModel>();
            ChatTitle = androidChatModel.Recipient;
            snippet = androidChatModel.LastMessage;
            LastDateTime = androidChatModel.LastDateTime;
            IsGroup = androidChatModel.IsGroup;
            // The Android model supplies ready-made messages, so CreateMsgList is not run and no
            // source type mapping happens here; the list is used as given.
            msgList = androidChatModel.MsgModels;
        }

        /// <summary>
        /// 创建聊天记录列表
        /// </summary>
        /// <param name="type">1:whatsapp；2:line；3:googleWhatsApp</param>
        private void CreateMsgList(int type)
        {
            // lastTime is captured by each lambda below and carries the previous message's time
            // across iterations; starting at MinValue makes the first gap far above 60 seconds, so
            // the first message always shows its date.
            DateTime lastTime = DateTime.MinValue;
            // Replaces the list assigned in the constructor; the field is set directly, not
            // through MsgList.
            msgList = new List<SocialMsgModel>();

            if (type == 1)
            {
                _whatsAppChat.MsgModelList.ForEach(p =>
                {
                    SocialMsgModel msg = new SocialMsgModel()
                    {
                        IsSend = Convert.ToBoolean(p.IsFromMe),
                        MsgSendDate = p.MsgDate,
                        MsgDatetime = TimeStampConverter.GetDateTimeFromTimeStamp2001(p.MsgDate),
                        MsgDateStr = TimeStampConverter.GetDateTimeFromTimeStamp2001(p.MsgDate).ToString(),
                        MsgText = p.MsgText
                    };

                    // Example: messages at 10:00:00, 10:00:45 and 10:02:00 give gaps of 45 s and
                    // 75 s, so only the first and third show a date row. lastTime advances before
                    // the type switch, so a message later dropped by a return still counts as the
                    // previous one.
                    msg.IsShowDate = (msg.MsgDatetime - lastTime).TotalSeconds > 60;
                    lastTime = msg.MsgDatetime;

                    // Text is only a provisional type here; the switch on p.MsgType below sets the
                    // final type in every listed case.
                    if (p.AttachmentItem == 0)
                    {
                        msg.MsgType = MsgTypeEnum.Text;
                    }
                    else
                    {
                        // With media present, a non-empty remark replaces the message text, and
                        // that text then decides between the plain and Remark variants of image,
                        // video and GIF below.
                        if (p.MsgAttachMedia != null)
                        {
                            if (!string.IsNullOrEmpty(p.MsgAttachMedia.AttachRemark))
                            {
                                msg.MsgText = p.MsgAttachMedia.AttachRemark;
                            }
                            msg.Duration = p.MsgAttachMedia.Duration;
                            msg.AttachUri = p.MsgAttachMedia.AttachLocalPath;
                            msg.AttachFileName = CorrectStringTool.TryGetFileName(p.MsgAttachMedia.AttachDevicePath);
                            msg.AttachThumbUri = p.MsgAttachMedia.AttachLocalThumbPath;
                        }
                    }

                    // Cases that return leave the message out of msgList; a return inside the
                    // lambda only ends the current ForEach item, not the whole loop.
                    switch (p.MsgType)
                    {
                        case 0:
                            msg.MsgType = MsgTypeEnum.Text;
                            break;
                        case 10:
                            msg.MsgType = MsgTypeEnum.System;
                            if (p.GroupEventType == 2)
                            {
                                return;
                                //类型为2时，属于私聊信息，显示出来，会造成私聊中看到了群聊消息
                            }

                            break;
                        case 11:
                            if (string.IsNullOrEmpty(msg.MsgText))
                            {
                                msg.MsgType = MsgTypeEnum.Gif;
                            }
                            else
                            {
                                msg.MsgType = MsgTypeEnum.GifRemark;

                            }

                            break;
                        case 1:
                            if (string.IsNullOrEmpty(msg.MsgText))
                            {
                                msg.MsgType = MsgTypeEnum.Image;
                            }
                            else
                            {
                                msg.MsgType = MsgTypeEnum.ImageRemark;
                            }
                            // Clearing the thumbnail makes SocialMsgModel.MsgImage load the
                            // picture from AttachUri instead of AttachThumbUri.
                            msg.AttachThumbUri = "";
                            break;
                        case 2:
                            if (string.IsNullOrEmpty(msg.MsgText))
                            {
                                msg.MsgType = MsgTypeEnum.Video;
                            }
                            else
                            {
                                msg.MsgType = MsgTypeEnum.VideoRemark;
                            }
                            break;

                        case 3:
                            msg.MsgType = MsgTypeEnum.Audio;
                            // Audio text becomes the duration as minutes and seconds, e.g. 75
                            // gives "01:15"; the format has no hours part.
                            msg.MsgText = System.TimeSpan.FromSeconds(msg.Duration).ToString(@"mm\:ss");

                            break;
                        case 4:
                            // The vcard name is read only when attachment media is present.
                            if (p.MsgAttachMedia != null)
                            {
                                // CreateWhatsAppVcard splits and counts multiple contact names and
                                // sets MsgText itself.
                                msg.CreateWhatsAppVcard(p.MsgAttachMedia.AttachVcardName);
                            }
                            msg.MsgType = MsgTypeEnum.Contact;
                            break;
                        case 5:
                            msg.MsgType = MsgTypeEnum.Location;
                            break;
                        case 6:
                            return;
                        //Type不为2时，不应该添加进来
                        case 7:
                        case 8:
                        case 9:
                            msg.MsgType = MsgTypeEnum.File;
                            // Appends the extension of AttachUri to the text and picks an icon for
                            // that extension through CreatAttachDefaultImg.
                            msg.MsgText = p.MsgText + CorrectStringTool.TryGetExtension(msg.AttachUri);
                            msg.MsgImage = CreatAttachDefaultImg(msg.AttachUri);
                            break;
                        case 15:
                            msg.MsgType = MsgTypeEnum.Image;
                            break;
                        default:
                            Console.WriteLine($"!!!Not Includ Type:{msg.MsgType}");
                            break;
                    }

                    // In groups, outgoing messages use MyImage and incoming ones look up the
                    // sender by ZPK; an unmatched member leaves IconPath null, so the message
                    // shows the default head.
                    if (IsGroup)
                    {
                        if (p.IsFromMe > 0)
                        {
                            msg.IconPath = _whatsAppChat.MyImage;
                        }
                        else
                        {
                            var groupMember = _whatsAppChat.GroupmemberlList.Find(q => q.ZPK.Equals(p.GroupMemberID));
                            if (groupMember != null)
                            {
                                msg.IconPath = groupMember.HeadImage;
                            }
                        }
                    }
                    else
                    {
                        // In one-to-one chats, incoming messages show the chat's own image.
                        msg.IconPath = p.IsFromMe == 1 ? _whatsAppChat.MyImage : _whatsAppChat.ChatImage;
                    }

                    // Each message reports its check changes to MsgSelectChanged so the chat's
                    // tri-state check stays in step.
                    msg.SelectedEvent += MsgSelectChanged;
                    msgList.Add(msg);
                });
            }
            else if (type == 2)
            {
                _lineModel.MsgModelList.ForEach(p =>
                {
                    // A ZSender of zero or less marks an outgoing message; the stamp is cast to
                    // long and read against the 1970 epoch, so any fractional part is dropped.
                    SocialMsgModel msg = new SocialMsgModel()
                    {
                        IsSend = p.ZSender <= 0,
                        MsgSendDate = p.ZTimeStamp,
                        MsgDatetime = TimeStampConverter.GetDateTimeFromTimeStamp1970((long)p.ZTimeStamp),
                        MsgText = p.MsgText
                    };
                    msg.IsShowDate = (msg.MsgDatetime - lastTime).TotalSeconds > 60;
                    lastTime = msg.MsgDatetime;
                    // Attachment data only fills the name and path; the message type comes from
                    // ZContentType below.
                    if (p.MsgAttachment != null)
                    {
                        msg.AttachFileName = CorrectStringTool.TryGetFileName(p.MsgAttachment.AttachPath);
                        msg.AttachUri = p.MsgAttachment.AttachLocalPath;
                    }
                    else
                    {
                        msg.MsgType = MsgTypeEnum.Text;
                    }

                    switch (p.ZContentType)
                    {
                        case 1:
                            msg.MsgType = MsgTypeEnum.Image;
                            break;
                        case 2:
                            msg.MsgType = MsgTypeEnum.Video;
                            break;
                        case 3:
                            msg.MsgType = MsgTypeEnum.Audio;
                            // ZLatitude is divided by 1000 to get seconds, e.g. 65000 gives 65,
                            // shown as "01:05".
                            msg.Duration = Convert.ToInt32(p.ZLatitude / 1000);
                            msg.MsgText = System.TimeSpan.FromSeconds(msg.Duration).ToString(@"mm\:ss");
                            break;
                        case 100:
                            msg.MsgType = MsgTypeEnum.Location;
                            break;
                        case 13:
                            msg.MsgType = MsgTypeEnum.Contact;
                            break;
                        case 14:
                            msg.MsgType = MsgTypeEnum.File;
                            break;
                        // Content types not listed keep the type set above, which is Text when
                        // there is no attachment.
                        default:
                            break;
                        // Messages with these content types are dropped from the list.
                        case 4:
                        case 6:
                        case 7:
                        case 12:
                        case 17:
                            return;
                    }

                    msg.SelectedEvent += MsgSelectChanged;
                    msgList.Add(msg);
                });
            }
            else if (type == 3)
            {
                // WAChat messages already carry a DateTime, so no epoch conversion is needed in
                // this branch.
                _googleWhatsAppChat.Messages.ForEach(p =>
                {
                    SocialMsgModel msg = new SocialMsgModel()
                    {
                        IsSend = p.FromMe,
                        MsgSendDate = p.MessageTimeStamp,
                        MsgDatetime = p.MessageDate,
                        MsgText = p.Text
                    };
                    msg.IsShowDate = (msg.MsgDatetime - lastTime).TotalSeconds > 60;
                    lastTime = msg.MsgDatetime;
                    if (p.Media != null)
                    {
                        msg.Duration = p.Media.MediaDuration;
                        msg.AttachUri = p.Media.MediaLocalPath;
                        msg.AttachFileName = CorrectStringTool.TryGetFileName(p.Media.MediaLocalPath);
                    }
                    else
                    {
                        msg.MsgType = MsgTypeEnum.Text;
                    }
                    // Each MessageType maps to a display type; System messages are dropped by the
                    // return in their case.
                    switch (p.MessageType)
                    {
                        case MessageType.Document:
                            msg.MsgType = MsgTypeEnum.Document;
                            break;
                        case MessageType.Image:
                            if (string.IsNullOrEmpty(msg.MsgText))
                            {
                                msg.MsgType = MsgTypeEnum.Image;
                            }
                            else
                            {
                                msg.MsgType = MsgTypeEnum.ImageRemark;
                            }
                            break;
                        case MessageType.Video:
                            msg.MsgType = MsgTypeEnum.Image;
                            msg.MsgImage = CreatAttachDefaultImg(msg.AttachUri);
                            break;
                        case MessageType.Audio:
                            if (string.IsNullOrEmpty(msg.MsgText))
                            {
                                msg.MsgType = MsgTypeEnum.Video;
                            }
                            else
                            {
                                msg.MsgType = MsgTypeEnum.VideoRemark;
                            }
                            msg.MsgImage = CreatAttachDefaultImg(msg.AttachUri);
                            break;
                        case MessageType.Contact:
                            msg.MsgType = MsgTypeEnum.Image;
                            break;
                        case MessageType.Vcard:
                            msg.MsgType = MsgTypeEnum.Contact;
                            // The vcard name is read only when media is present.
                            if (p.Media != null)
                            {
                                msg.MsgText = p.Media.VCardName;
                            }
                            break;
                        case MessageType.MultiVcard:
                            msg.MsgType = MsgTypeEnum.Contact;
                            if (p.Media != null)
                            {
                                if (p.Media.VCardName.Split(';').Count() > 2)
                                {
                                    msg.MsgText = p.Media.VCardName;
                                }
                                else
                                {
                                    msg.MsgText = p.Media.VCardName;
                                }
                            }

                            break;
                        case MessageType.Gif:
                            if (string.IsNullOrEmpty(msg.MsgText))
                            {
                                msg.MsgType = MsgTypeEnum.Gif;
                            }
                            else
                            {
                                msg.MsgType = MsgTypeEnum.GifRemark;
                            }
                            break;
                        case MessageType.Location:
                            msg.MsgType = MsgTypeEnum.Audio;
                            msg.MsgText = System.TimeSpan.FromSeconds(msg.Duration).ToString(@"mm\:ss");
                            break;
                        case MessageType.LiveLocation:
                            msg.MsgType = MsgTypeEnum.Location;
                            break;
                        case MessageType.Text:
                            msg.MsgType = MsgTypeEnum.Text;
                            break;
                        case MessageType.System:
                            msg.MsgType = MsgTypeEnum.System;
                            return;
                        case MessageType.Others:
                            msg.MsgType = MsgTypeEnum.File;
                            // As in the WhatsApp branch, the attachment's extension is appended to
                            // the text and picks the icon.
                            msg.MsgText = p.Text + CorrectStringTool.TryGetExtension(msg.AttachUri);
                            msg.MsgImage = CreatAttachDefaultImg(msg.AttachUri);
                            break;

                    }
                    // Only messages that reach this point are subscribed and added.
                    msg.SelectedEvent += MsgSelectChanged;
                    msgList.Add(msg);
                });
            }
        }

        /// <summary>
        /// 根据附件类型生成默认图片
        /// </summary>
        /// <param name="attachUri"></param>
        private ImageSource CreatAttachDefaultImg(string attachUri)
        {
            // The switch compares strings ordinally and case-sensitively, so ".JPG" falls through
            // to DefultFile; a null extension also gives DefultFile.
            var extension = CorrectStringTool.TryGetExtension(attachUri);
            if (extension != null)
                switch (extension)
                {
                    case ".mp3":
                    case ".m4a":
                    case ".ogg":
                    case ".aac":
                        return DefultMusic;
                    case ".jpg":
                    case ".jpeg":
                    case ".jiff":
                    case ".png":
                    case ".webp":
                    case ".gif":
                    case ".bmp":
                        return DefultImage;
                    case ".mp4":
                    case ".mov":
                    case ".mpeg":
                    case ".avi":
                    case ".m4v":
                        return DefultVideo;
                    case ".zip":
                    case ".7z":
                    case ".rar":
                        return DefultPackage;
                    default:
                        return DefultFile;
                }
            else
                return DefultFile;
        }

        /// <summary>
        /// 判断消息条数字符串
        /// </summary>
        /// <param name="messageCount"></param>
        /// <returns></returns>
        private string GetCountStr(int messageCount)
        {
            // Counts at or above MAXCOUNT are capped: 998 gives "998", while 999 and 1500 both
            // give "999+".
            if (messageCount >= MAXCOUNT)
            {
                return "999+";
            }
            else
            {
                return messageCount.ToString();
            }

        }

        #region PROPERTY
        /// <summary>
        /// 收件人账号
        /// </summary>
        public string ChatTitle
        {
            get { return chatTitle; }
            set
            {
                SetProperty(ref chatTitle, value);
                // Title from the base class mirrors ChatTitle, so setting ChatTitle keeps both
                // values equal.
                Title = chatTitle;
            }
        }

        /// <summary>
        /// 最后一条消息时间
        /// </summary>
        public DateTime LastDateTime
        {
            get { return lastDateTime; }
            set { SetProperty(ref lastDateTime, value); }
        }

        /// <summary>
        /// 时间轴显示信息
        /// </summary>
        public string DateTimeStr
        {
            get
            {
                // The string is computed once and cached in dateTimeStr; later changes to
                // LastDateTime don't refresh it unless DateTimeStr is set back to null or empty.
                if (string.IsNullOrEmpty(dateTimeStr))
                {
                    switch (LastDateTime.Day)
                    {
                        // The whole date is compared, so only a message from today shows as a
                        // time of day.
                        case var day when LastDateTime.Date == DateTime.Now.Date:
                            // Example: a last message today at 14:05 gives "02:05" followed by the
                            // culture's PM designator; any other day gives day/month/year.
                            dateTimeStr = LastDateTime.ToString("hh:mm tt");
                            break;
                        default:
                            dateTimeStr = LastDateTime.ToString("dd/MM/yyyy");
                            break;
                    }
                }

                return dateTimeStr;
            }
            set { SetProperty(ref dateTimeStr, value); }
        }

        /// <summary>
        /// 消息总数
        /// </summary>
        public string MsgCount
        {
            get
            {
                // The getter always derives the count from MsgList.Count through GetCountStr; the
                // value stored by the setter is not read here.
                return GetCountStr(MsgList.Count);
            }
            set { SetProperty(ref msgCount, value); }
        }

        /// <summary>
        /// 是否群组
        /// </summary>
        public bool IsGroup
        {
            get { return isGroup; }
            set { SetProperty(ref isGroup, value); }
        }

        /// <summary>
        /// 头像的bytes
        /// </summary>
        public byte[] IconBytes
        {
            get { return iconBytes; }
            set { SetProperty(ref iconBytes, value); }
        }

        /// <summary>
        /// 头像
        /// </summary>
        public ImageSource IconImage
        {
            get
            {
                // Once decoded, the image is cached; decoding from IconBytes goes through
                // FunctionInvoke.InvokeByMainThread, and _iconImage is returned after that call.
                if (_iconImage != null)
                {
                    return _iconImage;
                }
                else
                {
                    if (IconBytes != null)
                    {
                        FunctionInvoke.InvokeByMainThread(() =>
                        {
                            _iconImage = ImageHelper.GetBitMapSource(IconBytes);
                        });
                        return _iconImage;
                    }
                    else
                    {
                        // Without bytes, the default head depends on IsGroup and nothing is
                        // cached, so a later IconBytes value is still picked up.
                        if (!IsGroup)
                        {
                            return DefultHead;
                        }
                        else
                        {
                            return DefultGroupHead;
                        }
                    }
                }
            }
            set { SetProperty(ref _iconImage, value); }
        }

        /// <summary>
        /// 最后一条消息
        /// </summary>
        public string Snippet
        {
            get { return snippet; }
            set { SetProperty(ref snippet, value); }
        }

        /// <summary>
        /// 帐号（同一手机内，区分同一App下,不同帐号的聊天ItemSource）
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// 聊天记录
        /// </summary>
        public List<SocialMsgModel> MsgList
        {
            get { return msgList; }
            set { SetProperty(ref msgList, value); }
        }

        /// <summary>
        /// 聊天附件记录
        /// </summary>
        public List<SocialAttachModel> AttachList
        {
            get { return attachList; }
            set { SetProperty(ref attachList, value); }
        }

        /// <summary>
        /// 聊天类型
        /// </summary>
        public SocialAppEnum AppType
        {
            get { return appType; }
            set { SetProperty(ref appType, value); }
        }

        /// <summary>
        /// 通话记录
        /// </summary>
        public List<SocialCallModel> MissedCalls
        {
            set
            {
                // value must not be null, and msgList must already be built. Each call is matched
                // to the first message whose MsgSendDate equals CallDate exactly, and that message
                // becomes a Call, e.g. a video call on a message at 09:07 reads "Missed Video call
                // at 09:07". Calls with no matching message can only change the title.
                value.ForEach(p =>
                {
                    // The first call's number fills an empty title; later calls don't replace it,
                    // since the title is no longer empty.
                    if (string.IsNullOrEmpty(ChatTitle))
                    {
                        ChatTitle = p.PhoneNumber;
                    }
                    var msg = msgList.Find(q => q.MsgSendDate.Equals(p.CallDate));
                    if (msg != null)
                    {
                        msg.MsgType = MsgTypeEnum.Call;
                        msg.CallType = p.CallType;
                        msg.MsgText = @"Missed " + (p.CallType == CallEnum.Video ? "Video" : "Voice") + " call at " + msg.MsgDatetime.ToString("HH:mm");
                    }
                });
            }

        }
        #endregion

        #region ISELECTABLE IMP
        /// <summary>
        /// 选中状态更改事件
        /// </summary>
        protected override void SelectChanged()
        {
            // The chat's own listeners are told first; IsStop then stops the state from being
            // pushed down while MsgSelectChanged is setting it.
            SelectedEvent?.Invoke();
            if (IsStop)
            {
                return;
            }

            // An indeterminate (null) chat state counts as unchecked here, so every message gets
            // false.
            msgList.ForEach(p => p.SetSelectState(IsChecked == true));
        }

        /// <summary>
        /// 消息更改事件
        /// </summary>
        private void MsgSelectChanged()
        {
            // IsStop is raised around the IsChecked assignments so that SelectChanged, if they
            // trigger it, skips pushing the state back into the messages.
            IsStop = true;
            // System messages are left out of both counts. Example: with 5 non-system messages, 2
            // checked gives null and all 5 gives true. None checked gives false, and so does a
            // chat with no non-system messages.
            var total = MsgList.Count(p => p.MsgType != MsgTypeEnum.System);
            var totalChecked = MsgList.Count(p => p.IsChecked == true && p.MsgType != MsgTypeEnum.System);
            if (totalChecked == 0)
            {
                IsChecked = false;
            }
            else if (total == totalChecked)
            {
                IsChecked = true;
            }
            else
            {
                IsChecked = null;
            }
            IsStop = false;

        }
        #endregion
    }
}
