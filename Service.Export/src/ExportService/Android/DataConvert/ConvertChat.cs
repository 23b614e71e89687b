/*
 * Converts chat data between database records, the device SMS form and the PC export form.
 * ConvertToExportToDeviceModel turns only SMSChatDALModel records into IMBSMSChat messages.
 * ConvertToExportToPCModel wraps each device SMS, Line, WhatsApp or database SMS chat in a
 * SocialChatModel, all held in one shared SocialDetailModel, and creates an Attachment folder
 * under the export path when it meets the first chat. For device SMS chats, attachments are not
 * copied; instead a DownloadModel with a target path is queued in Attachments, and the message
 * points at that path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prism.Events;
using Project.DB.WhatsApp.Model;
using Service.Export.Model;
using Service.Export.Model.SocailModel;
using Utilities.Converts;
using Utilities.FileOperation;
using DB.AndroidDataBase.Model.InfomationModel;
using Project.Enums.Data;
using Google.Protobuf.Collections;
using Utilities.Extensions;

namespace Service.Export.ExportService.Android.DataConvert
{
    class ConvertChat : ConvertBase
    {
        /// <summary>
        /// Created once in the constructor and only appended to, so download requests from every PC
        /// conversion on the same instance build up here in message order.
        /// </summary>
        internal List<DownloadModel> Attachments;
        public ConvertChat()
        {
            Attachments = new List<DownloadModel>();
        }

        internal override List<object> ConvertToExportToDeviceModel(List<object> list)
        {
            List<object> modelList = new List<object>();

            foreach (var item in list)
            {
                // Line and WhatsApp records have no device form here and are skipped, and other
                // unmatched types are dropped as well.
                if (item is LineChatDALModel)
                    continue;
                if (item is WAChatDALModel)
                    continue;
                else if (item is SMSChatDALModel model)
                {
                    modelList.Add(CreateMessageModel(model));
                }
            }

            return modelList.OfType<object>().ToList();
        }


        private WAChat CreateWhatsAppModel(WAChatDALModel model)
        {
            // A null MsgModelList gives a chat with no messages.
            WAChat chat = new WAChat() { ChatName = model.ContactNames };
            model.MsgModelList?.ForEach(p =>
            {
                WAMessage message = new WAMessage()
                {
                    FromMe = p.IsFromMe == 0,
                    Text = p.MsgText,
                    MessageDate = p.MsgDate.ConvertDateTimeAuto(),
                    MessageType = MatchWAType(p.MessageType.GetHashCode())
                };

                chat.Messages.Add(message);
            });
            return chat;
        }

        MessageType MatchWAType(int code)
        {
            // Codes not listed, such as 6 to 8, fall back to TEXT.
            MessageType type = MessageType.TEXT;
            switch (code)
            {
                case 0:
                    type = MessageType.TEXT;
                    break;
                case 1:
                    type = MessageType.IMAGE;
                    break;
                case 2:
                    type = MessageType.VIDEO;
                    break;
                case 3:
                    type = MessageType.AUDIO;
                    break;
                case 4:
                    type = MessageType.CONTACT;
                    break;
                case 5:
                    type = MessageType.LOCATION;
                    break;
                case 9:
                    type = MessageType.DOCUMENT;
                    break;
                case 13:
                    type = MessageType.GIF;
                    break;
            }
            return type;
        }

        IMBSMSChat CreateMessageModel(SMSChatDALModel model)
        {
            // CName holds the address and CLastName the conversation's SMS text, which
            // CreateChat(IMBSMSChat) later reads back as the title and the snippet.
            IMBSMSChat msg = new IMBSMSChat()
            {
                CName = model.Address,
                CLastName = model.SmsText
            };
            model?.MessageList.ForEach(p =>
            {
                // MKindType keeps the raw SmsType, and CreateChat(IMBSMSChat) treats a value of 2
                // as a sent message.
                IMBSMSChat.Types.Message message = new IMBSMSChat.Types.Message()
                {
                    MName = p.SmsText,
                    MDate = p.Date,
                    MKindType = p.SmsType
                };
                msg.SmsMessage.Add(message);
            });
            return msg;
        }

        internal override List<object> ConvertToExportToPCModel(List<object> list)
        {
            List<EMessageModel> newList = new List<EMessageModel>();
            // All chats share this one detail inside a single EMessageModel, so the result holds
            // exactly one item even when the input is empty or has no chats.
            SocialDetailModel detail = new SocialDetailModel();
            newList.Add(new EMessageModel() { SocialData = detail });
            // The folder is picked from the category of the first chat item met and is then reused
            // for every later item, whatever its type. It is created only when at least one chat
            // is present.
            string dir = null;
            foreach (var item in list)
            {
                if (item is IMBSMSChat smsMsg)
                {
                    if (string.IsNullOrEmpty(dir))
                    {
                        dir = Path.Combine(ExportBase.GetExportPath(DataCategory.Message), "Attachment");
                        Directory.CreateDirectory(dir);
                    }
                    detail.ChatCollection.Add(CreateChat(smsMsg, dir));
                }
                else if (item is LineChatDALModel linemsg)
                {
                    if (string.IsNullOrEmpty(dir))
                    {
                        dir = Path.Combine(ExportBase.GetExportPath(DataCategory.LineMessage), "Attachment");
                        Directory.CreateDirectory(dir);
                    }
                    detail.ChatCollection.Add(CreateChat(linemsg, dir));
                }
                else if (item is WAChatDALModel waChatDAL)
                {
                    if (string.IsNullOrEmpty(dir))
                    {
                        dir = System.IO.Path.Combine(ExportBase.GetExportPath(DataCategory.WhatsApp_Chat), "Attachment");
                        System.IO.Directory.CreateDirectory(dir);
                    }
                    detail.ChatCollection.Add(CreateChat(waChatDAL, dir));
                }
                else if (item is SMSChatDALModel androidMsg)
                {
                    if (string.IsNullOrEmpty(dir))
                    {
                        dir = Path.Combine(ExportBase.GetExportPath(DataCategory.Message), "Attachment");
                        Directory.CreateDirectory(dir);
                    }
                    detail.ChatCollection.Add(CreateChat(androidMsg, dir));

                }

            }

            return newList.OfType<object>().ToList();
        }

        SocialChatModel CreateChat(IMBSMSChat m1, string sp)
        {
            SocialChatModel chat = new SocialChatModel()
            {
                ChatTitle = m1.CName,
                IsGroup = m1.CType == 1,
                Snippet = m1.CLastName
            };

            // Starting at DateTime.MinValue makes the first message always show its date.
            DateTime lastTime = DateTime.MinValue;
            m1.SmsMessage.ToList().ForEach(p =>
            {
                SocialMsgModel item = new SocialMsgModel()
                {
                    IsSend = p.MKindType == 2,
                    MsgSendDate = p.MDate,
                    MsgDatetime = p.MDate.ConvertDateTimeAuto(),
                    MsgDateStr = p.MDate.ConvertDateTimeAuto().ToString("MM-dd-yyyy HH:mm:ss"),
                    MsgText = p.MName,
                };
                // A date is shown when more than 60 seconds have passed since the previous
                // message; e.g. messages at 10:00:00, 10:00:30 and 10:02:00 give true, false,
                // true. Times out of order give a negative gap, which hides the date.
                item.IsShowDate = (item.MsgDatetime - lastTime).TotalSeconds > 60;
                lastTime = item.MsgDatetime;
                if (p.Attachment.Count == 0)
                {
                    item.MsgType = MsgTypeEnum.Text;
                }
                else
                {
                    string ext = "";
                    // Only the first attachment of a message sets its type, its saved file and its
                    // AttachUri.
                    var at = p.Attachment.First();


                    // Content types are matched by substring in the order image, audio, video, so
                    // "image/jpeg" becomes Image with a .png fallback extension; anything else
                    // becomes File with no fallback.
                    if (at.ACt.Contains("image/"))
                    {
                        item.MsgType = MsgTypeEnum.Image;
                        ext = ".png";
                    }
                    else if (at.ACt.Contains("audio/"))
                    {
                        item.MsgType = MsgTypeEnum.Audio;
                        ext = ".mp3";
                    }
                    else if (at.ACt.Contains("video/"))
                    {
                        item.MsgType = MsgTypeEnum.Video;
                        ext = ".mp4";
                    }
                    else
                    {
                        item.MsgType = MsgTypeEnum.File;
                    }

                    // The fallback extension is added only when the resulting name has none: a
                    // part named "part1" of an image becomes part1.png, while "photo.jpg" keeps
                    // its name.
                    var nh = Path.Combine(sp, at.APartName.GetAvailableFileName());
                    if (string.IsNullOrEmpty(Path.GetExtension(nh)))
                    {
                        nh = nh + ext;
                    }
                    // Nothing is written here; the entry records the source URL and the target
                    // path, and AttachUri already points at the place the file is to be saved.
                    Attachments.Add(new DownloadModel
                    {
                        DownloadUrl = at.AUrl,
                        FileName = at.APartName,
                        Data = at,
                        SavePath = nh
                    });
                    item.AttachUri = nh;
                }
                chat.MsgList.Add(item);
            });
            return chat;
        }

        SocialChatModel CreateChat(LineChatDALModel m1, string sp)
        {
            SocialChatModel chat = new SocialChatModel()
            {
                ChatTitle = m1.ContactNames,
                Snippet = m1.LastMsgText,
            };
            // Line messages keep MsgDate as text with no parsed time, and no attachments are
            // queued for them.
            m1.MsgModelList?.ForEach(p =>
            {
                SocialMsgModel item = new SocialMsgModel()
                {
                    MsgDateStr = p.MsgDate,
                    MsgText = p.MsgText,
                };

                // Line codes: 0 is text, 1 and 7 are images, 3 is audio, and every other code is
                // shown as a file.
                switch (p.MsgType)
                {
                    case 0:
                        item.MsgType = MsgTypeEnum.Text;
                        break;
                    case 1:
                    case 7:
                        item.MsgType = MsgTypeEnum.Image;
                        break;
                    case 3:
                        item.MsgType = MsgTypeEnum.Audio;
                        break;
                    default:
                        item.MsgType = MsgTypeEnum.File;
                        break;
                }
                chat.MsgList.Add(item);
            });
            return chat;
        }

        SocialChatModel CreateChat(WAChatDALModel m1, string sp)
        {
            SocialChatModel chat = new SocialChatModel()
            {
                ChatTitle = m1.ContactNames,
                Snippet = m1.LastMsgText
            };
            m1.MsgModelList.ForEach(p =>
            {
                SocialMsgModel item = new SocialMsgModel()
                {
                    MsgSendDate = p.MsgDate,
                    MsgDatetime = p.MsgDate.ConvertDateTimeAuto(),
                    MsgDateStr = p.MsgDate.ConvertDateTimeAuto().ToString("MM-dd-yyyy HH:mm:ss"),
                    MsgText = p.MsgText,
                };

                // WhatsApp codes: 0 text, 1 and 7 image, 2 audio, 3 video, 4 contact, 5 location,
                // and any other code file.
                switch (p.MsgType)
                {
                    case 0:
                        item.MsgType = MsgTypeEnum.Text;
                        break;
                    case 1:
                    case 7:
                        item.MsgType = MsgTypeEnum.Image;
                        break;
                    case 2:
                        item.MsgType = MsgTypeEnum.Audio;
                        break;
                    case 3:
                        item.MsgType = MsgTypeEnum.Video;
                        break;
                    case 4:
                        item.MsgType = MsgTypeEnum.Contact;
                        break;
                    case 5:
                        item.MsgType = MsgTypeEnum.Location;
                        break;
                    default:
                        item.MsgType = MsgTypeEnum.File;
                        break;
                }
                chat.MsgList.Add(item);
            });
            return chat;
        }

        SocialChatModel CreateChat(SMSChatDALModel m1, string sp)
        {
            SocialChatModel chat = new SocialChatModel()
            {
                ChatTitle = this.GetAvailableName(m1.Address, m1.PartMId.ToString()),
                Snippet = m1.SmsText
            };
            m1.MessageList.ForEach(p =>
            {
                // Every database SMS message is typed as Text, and no attachments are read from
                // it.
                var item = new SocialMsgModel
                {
                    MsgSendDate = p.Date,
                    MsgDatetime = p.Date.ConvertDateTimeAuto(),
                    MsgDateStr = p.Date.ConvertDateTimeAuto().ToString("MM-dd-yyyy HH:mm:ss"),
                    MsgText = p.SmsText,
                    MsgType = MsgTypeEnum.Text
                };

                chat.MsgList.Add(item);
            });
            return chat;
        }
    }
}
