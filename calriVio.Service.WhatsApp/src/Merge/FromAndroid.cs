/*
 * Reads a WhatsApp backup folder through AndroidWhatsAppDb, using its msgstore.db and the optional
 * contact.json and media.json files, and converts the chats, messages, media, group data and call
 * logs into WA* model objects. The constructor opens the database and loads the JSON files.
 * GetWAChats is the main pass: for each chat row it builds the messages through GetWAMessage,
 * which uses GetMessageType, GetAccountForKeyId and GetWAMedia, and it raises
 * ConvertUniversalProgress as it goes. Jid, chat and receipt rows are read from the database on
 * first use and cached in fields. GetSessionCalls can insert jid rows and clears the jid cache so
 * that the new rows can be found.
 */
using Core.AndroidSupport.Communicate.WhatsApp.entity;
using Project.DB.DataAccessBase.Database;
using Newtonsoft.Json;
using Project.DB.WhatsApp;
using Project.DB.WhatsApp.AndroidEntity;
using Project.DB.WhatsApp.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Thought.vCards;

namespace calriVio.Service.WhatsApp.Merge
{
    public class FromAndroid
    {
        private string _backupPath = null;
        private AndroidWhatsAppDb _whatsAppDb = null;
        /// <summary>
        /// First argument is a percentage from 0 to 100 and second is a label. GetWAChats passes
        /// the chat account and GetWAMessage passes the media name or the message text.
        /// </summary>
        public event Action<double, string> ConvertUniversalProgress;

        /// <summary>
        /// This field and whatsAppMediaDatas stay null when their JSON file is absent, and every
        /// reader checks for null before searching them.
        /// </summary>
        private List<WhatsAppContactData> whatsAppContactDatas;
        private List<MediaData> whatsAppMediaDatas;
        /// <summary>
        /// These three lists are lazy caches: null means not loaded yet, and the first lookup fills
        /// them with every row. GetSessionCalls sets jids back to null to force a reload.
        /// </summary>
        private List<jid> jids;
        private List<chat> Chats;
        private List<receipts> receipts;

        public FromAndroid(string backupPath)
        {
            this._backupPath = backupPath;

            string messageFilePath = Path.Combine(_backupPath, "msgstore.db");

            _whatsAppDb = new AndroidWhatsAppDb(messageFilePath);
            // The JSON files are optional, so a missing file leaves the field null rather than
            // throwing.
            if (new FileInfo(Path.Combine(_backupPath, "contact.json")).Exists)
            {
                whatsAppContactDatas = JsonConvert.DeserializeObject<List<WhatsAppContactData>>(File.ReadAllText(Path.Combine(_backupPath, "contact.json")));
            }
            if (new FileInfo(Path.Combine(_backupPath, "media.json")).Exists)
            {
                whatsAppMediaDatas = JsonConvert.DeserializeObject<List<MediaData>>(File.ReadAllText(Path.Combine(_backupPath, "media.json")));
            }
        }

        public List<WAChat> GetWAChats(List<string> SessionNameList = null)
        {
            // Triggers are cleared inside the transaction and recreated before commit, so the
            // whole conversion runs with them off. CheckPoint runs only after the commit.
            _whatsAppDb.BeginTran();
            _whatsAppDb.ClearTrigger();

            var chats = new List<WAChat>();

            var chat_Lists = _whatsAppDb.GetChats();
            double currentprogress = 0;
            chat_Lists.ForEach(cl =>
            {
                // The counter advances before the skip check, so skipped chats still count toward
                // the total but raise no event. With 4 chats, the third gives 3 / 4 * 100 = 75.
                double value = (++currentprogress) / chat_Lists.Count * 100;

                WAChat chat = new WAChat();

                chat.AndroidJid = GetJid((long)cl.jid_row_id);
                chat.ChatAccount = chat.AndroidJid.raw_string;

                // Returning from the lambda skips only this chat; ForEach moves on to the next
                // row.
                if (chat.ChatAccount.EndsWith("@temp") || chat.ChatAccount.Equals("status@broadcast"))
                {
                    return;
                }

                chat.ChatName = cl.subject;
                if (chat.ChatName == null)
                {
                    chat.ChatName = chat.ChatAccount.Split('@')[0];
                }

                chat.Archived = cl.archived == true;
                // created_timestamp is used when it is positive, otherwise sort_timestamp,
                // otherwise 0. GetDateTime turns 0 into the current time.
                chat.CreateTime = GetDateTime((cl.created_timestamp == null || cl.created_timestamp <= 0) ? (cl.sort_timestamp == null ? 0 : (long)cl.sort_timestamp) : (long)cl.created_timestamp);

                chat.AndroidChat = cl;
                // The following calls read ChatAccount, CreateTime and Archived, so those must be
                // set first. GetWAMessage also receives this chat's percentage to scale its own
                // progress.
                chat.GroupInfo = GetGroupInfo(chat);
                chat.Messages = GetWAMessage(chat, value);
                chat.GroupMembers = GetGroupMembers(chat);
                chat.GroupMembersChange = GetGroupMembersChange(chat);
                chats.Add(chat);
                ConvertUniversalProgress?.Invoke(value, chat.ChatAccount);
            });

            _whatsAppDb.CreateTrigger();
            _whatsAppDb.CommitTran();


            _whatsAppDb.CheckPoint();
            return chats;

        }


        /// <summary>
        /// Returns the first cached chat row whose jid_row_id matches, or null if none does.
        /// </summary>
        private chat GetChat(long id)
        {
            if (Chats == null)
            {
                Chats = _whatsAppDb.GetChat();
            }
            return Chats.Find(i => i.jid_row_id == id);
        }
        /// <summary>
        /// Both GetJid overloads share the jids cache: this one matches the full raw_string and the
        /// other matches the row _id. Either returns null on no match.
        /// </summary>
        private jid GetJid(string chatAccount)
        {
            if (jids == null)
            {
                jids = _whatsAppDb.GetJid();
            }
            return jids.Find(i => i.raw_string == chatAccount);
        }
        private jid GetJid(long jid)
        {
            if (jids == null)
            {
                jids = _whatsAppDb.GetJid();
            }
            return jids.Find(i => i._id == jid);
        }
        private WAGroupMembersChange GetGroupMembersChange(WAChat chat)
        {
            if (chat.ChatAccount.EndsWith("@s.whatsapp.net"))
            {
                return null;
            }
            return new WAGroupMembersChange()
            {
                ChangeDate = chat.CreateTime,
                ChangeType = 3,
                GroupJID = chat.ChatAccount,
                HashBeforeChange = "2jmj7l5r"
            };
        }
        private List<WAGroupMember> GetGroupMembers(WAChat chat)
        {
            if (chat.ChatAccount.EndsWith("@s.whatsapp.net"))
            {
                return null;
            }
            List<WAGroupMember> wAGroupMembers = new List<WAGroupMember>();

            _whatsAppDb.GetGroup_Participants(chat.ChatAccount).ForEach(p =>
            {
                WAGroupMember wAGroupMember = new WAGroupMember()
                {
                    IsActive = chat.Archived,
                    IsAdmin = p.admin == 2,
                    MemberJID = p.jid,
                    AndroidData = p
                };
                wAGroupMembers.Add(wAGroupMember);
            });
            return wAGroupMembers;
        }
        private WAGroupInfo GetGroupInfo(WAChat chat)
        {
            if (chat.ChatAccount.EndsWith("@s.whatsapp.net"))
            {
                return null;
            }
            WAGroupInfo wAGroupInfo = null;
            // The participants are queried again here, separately from GetGroupMembers. Each row
            // with admin equal to 2 overwrites wAGroupInfo, so the last such row wins, and with
            // none the result stays null.
            _whatsAppDb.GetGroup_Participants(chat.ChatAccount).ForEach(p =>
            {
                if (p.admin != 2)
                {
                    return;
                }
                wAGroupInfo = new WAGroupInfo()
                {
                    CreationDate = chat.CreateTime,
                    CreatorJID = p.jid,
                    SubjectOwnerJID = p.jid,
                    SubJectTimeStamp = chat.CreateTime,
                };
            });
            return wAGroupInfo;
        }
        /// <summary>
        /// Messages are sorted by timestamp so that Sort numbers 1, 2, 3… follow time order. The
        /// progress sent is the chat's percentage times the fraction of messages done: chat value
        /// 50 and message 2 of 4 give 50 * 0.5 = 25.
        /// </summary>
        private List<WAMessage> GetWAMessage(WAChat chat, double totalprogress)
        {
            double currentprogress = 0;
            List<WAMessage> messages = new List<WAMessage>();

            var wamessages = _whatsAppDb.GetMessages(chat.ChatAccount);
            wamessages = wamessages.OrderBy(j => j.timestamp).ToList();
            int sort = 1;
            wamessages.ForEach(ms =>
            {
                double value = (++currentprogress) / (double)wamessages.Count;
                WAMessage message = new WAMessage();
                message.FromMe = ms.key_from_me;
                message.StanzaID = ms.key_id;
                message.Sort = sort++;
                message.MessageDate = GetDateTime((long)ms.timestamp);
                message.RecipientCount = Convert.ToInt32(ms.recipient_count == null ? 0 : ms.recipient_count);
                // A receipt_server_timestamp of -1 falls back to received_timestamp.
                message.SendTime = GetDateTime((ms.receipt_server_timestamp != -1) ? (long)ms.receipt_server_timestamp : (long)ms.received_timestamp);
                message.ReceivedTime = GetDateTime((long)ms.received_timestamp);
                // Only one of FromAccount and ToAccount is looked up, chosen by FromMe. The lookup
                // also stores the matched receipt on the message.
                message.FromAccount = message.FromMe ? GetAccountForKeyId(ms, message) : null;
                message.ToAccount = message.FromMe ? null : GetAccountForKeyId(ms, message);

                // When the lookup gives nothing, the remote jid is used as the sender.
                if (message.FromAccount == null && message.ToAccount == null)
                {
                    message.FromAccount = ms.key_remote_jid;
                }

                // Default flags, replaced below for stickers, Multi_Vcard and video.
                message.Flags = Project.DB.WhatsApp.Model.Flags.NeedVerification |
                                    Project.DB.WhatsApp.Model.Flags.HasSection;
              
                
                message.MessageType = GetMessageType(ms);
                if (message.MessageType != Project.DB.WhatsApp.Model.MessageType.Text)
                {
                    // Every non-text message gets a section id of yyyy-MM from its date. Type 9
                    // (Document) gets a "doc-" prefix first, so it becomes "doc-" plus year and
                    // month.
                    message.MediaSectionID = ms.media_wa_type == 9 ? "doc-" : "";
                    message.MediaSectionID += message.MessageDate.ToString("yyyy-MM");
                }

                if (message.MessageType == MessageType.Sticker)
                {
                    message.Flags = Project.DB.WhatsApp.Model.Flags.None;
                }
                else if (message.MessageType == Project.DB.WhatsApp.Model.MessageType.Multi_Vcard)
                {
                    message.Flags = Project.DB.WhatsApp.Model.Flags.NeedVerification;
                }
                else if (message.MessageType == Project.DB.WhatsApp.Model.MessageType.Video)
                {
                    message.Flags = Project.DB.WhatsApp.Model.Flags.HasSection;
                }
                // Type 0 uses data as the text. Other types use the caption, or media_name when
                // the caption is empty.
                message.Text = ms.media_wa_type == 0 ? ms.data : string.IsNullOrEmpty(ms.media_caption) ? ms.media_name : ms.media_caption;
                message.AndroidData = ms;

                message.Media = GetWAMedia(ms);
                message.AndroidMessageMedia = _whatsAppDb.GetMessageMedia(ms._id);
                messages.Add(message);
                ConvertUniversalProgress?.Invoke(totalprogress * value, message.Media != null ? message.Media.MediaName : message.Text);
            });
            return messages;
        }           

        private string GetAccountForKeyId(messages ms, WAMessage message)
        {
            //超过一个人接受消息的言语，status@broadcast 同样如此
            if (ms.key_remote_jid.EndsWith("@s.whatsapp.net"))
            {
                return ms.key_from_me ? ms.key_remote_jid : ms.remote_resource;
            }
            if (receipts == null)
            {
                receipts = _whatsAppDb.GetReceipts();
            }
            var item = receipts.FirstOrDefault(p => p.key_id == ms.key_id);
            message.AndroidReceipts = item;
            //以回执中的为主，获取不到获取（不是我发送的消息才会有回执）
            string from_id = item?.remote_resource;

            return string.IsNullOrEmpty(from_id) ? (ms.key_from_me ? ms.key_remote_jid : ms.remote_resource) : from_id;

        }
        /// <summary>
        /// Returns null for type 0 and otherwise copies the media fields from the message row. The
        /// path, direct path and key are filled from media.json when a matching entry exists.
        /// </summary>
        private Project.DB.WhatsApp.Model.WAMedia GetWAMedia(messages ms)
        {
            if (ms.media_wa_type == 0)
            {
                return null;
            }
            WAMedia media = new WAMedia();
            media.AuthorName = string.IsNullOrEmpty(ms.media_caption) ? ms.media_name : ms.media_caption;
            media.FileSize = Convert.ToInt64(ms.media_size == null ? 0 : ms.media_size);

            if (ms.latitude != null)
            {
                media.Latitude = (double)ms.latitude;
            }
            if (ms.longitude != null)
            {
                media.Longitude = (double)ms.longitude;
            }
            media.MediaCaption = ms.media_caption;
            media.MediaDuration = Convert.ToInt32(ms.media_duration == null ? 0 : ms.media_duration);
            media.MediaHash = ms.media_hash;

            // GetVCardName returns a pair only for types 4 and 14, so VCardName and VCardString
            // stay unset for other media.
            var vcardssplit = GetVCardName(ms);
            if (vcardssplit != null)
            {
                media.VCardName = vcardssplit[0];
                media.VCardString = vcardssplit[1];
            }

            var mediaDatas = GetMediaData(ms);
            media.MediaLocalPath = mediaDatas?.filePath;

            if (!string.IsNullOrEmpty(media.MediaLocalPath))
            {
                // Strips one leading slash or backslash, then turns backslashes into forward
                // slashes, so "\Media\a.jpg" becomes "Media/a.jpg".
                if (media.MediaLocalPath.StartsWith(@"\") || media.MediaLocalPath.StartsWith(@"/"))
                {
                    media.MediaLocalPath = media.MediaLocalPath.Substring(1);
                }
                if (media.MediaLocalPath.Contains(@"\"))
                {
                    media.MediaLocalPath = media.MediaLocalPath.Replace(@"\", @"/");
                }
            }
            media.MediaName = ms.media_name;
            media.MediaOrigin = ms.origin;
            media.MediaUrl = ms.media_url;
            // MediaUrlDate uses the message's own timestamp.
            media.MediaUrlDate = GetDateTime((long)ms.timestamp);
            media.MimeType = ms.media_mime_type;
            media.DirectPath = mediaDatas?.directPath;
            media.MediaKey = mediaDatas?.mediaKeyBase64;

            return media;
        }

        /// <summary>
        /// Matches the media.json entry by message _id, and returns null when there is no JSON data
        /// or no match.
        /// </summary>
        private MediaData GetMediaData(messages ms)
        {
            if (whatsAppMediaDatas != null && whatsAppMediaDatas.Count > 0)
            {
                var mediadatajson = whatsAppMediaDatas.FirstOrDefault(p => p._id == ms._id);
                return mediadatajson;
            }
            return null;
        }
        /// <summary>
        /// For types 4 and 14 with non-empty data, returns media_name and data. Otherwise, when
        /// contact.json is loaded, the name is media_name followed by a name separator and the
        /// FormattedName of each card, and the content is the raw cards joined with the card
        /// separator. Without a matching contact entry the loop runs over an empty list and gives
        /// media_name and null. Without contact.json the result is null.
        /// </summary>
        private string[] GetVCardName(messages ms)
        {
            if (ms.media_wa_type == 4 || ms.media_wa_type == 14)
            {
                if (!string.IsNullOrEmpty(ms.data))
                {
                    return new string[2] { ms.media_name, ms.data };
                }
                var seperator = "_$!<VCard-Separator>!$_";
                var nameSeperator = "_$!<Name-Separator>!$_";
                if (whatsAppContactDatas != null && whatsAppContactDatas.Count > 0)
                {
                    var contactdatajson = whatsAppContactDatas.FirstOrDefault(t => t._id == ms._id);

                    List<string> listv = contactdatajson?.contactList;

                    string name = ms.media_name;

                    string content = null;
                    foreach (string v in listv ?? new List<string>())
                    {
                        // Each card is parsed only to read FormattedName; the raw string v is what
                        // goes into content.
                        vCard card = new vCard(new StringReader(v));
                        if (!string.IsNullOrEmpty(card.FormattedName))
                        {
                            name += nameSeperator + card.FormattedName;
                        }
                        if (!string.IsNullOrEmpty(content))
                        {
                            content = content + seperator + v;
                        }
                        else
                        {
                            content = v;
                        }
                    }
                    return new string[2] { name, content };
                }
            }
            return null;
        }
        private Project.DB.WhatsApp.Model.MessageType GetMessageType(messages wamessage)
        {
            var messageType = Project.DB.WhatsApp.Model.MessageType.Text;

            switch (wamessage.media_wa_type)
            {
                case 0:
                    messageType = MessageType.Text;
                    break;
                case 1:
                    messageType = MessageType.Image;
                    break;
                case 20:
                    messageType = MessageType.Sticker;
                    break;
                case 3:
                    messageType = MessageType.Video;
                    break;
                case 13:
                    messageType = MessageType.Call;
                    break;
                case 14:
                    messageType = MessageType.Multi_Vcard;
                    break;
                case 4:
                    messageType = MessageType.Contact;
                    break;
                case 5:
                    messageType = MessageType.Location;
                    break;
                case 16:
                    messageType = MessageType.Missed_Call;
                    break;
                case 2:
                    messageType = MessageType.Audio;
                    break;
                case -1:
                    messageType = MessageType.Update;
                    break;
                case 9:
                    messageType = MessageType.Document;
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(wamessage.remote_resource) && wamessage.remote_resource == "0@s.whatsapp.net")
            {
                messageType = MessageType.Update;
            }

            return messageType;
        }
        /// <summary>
        /// Input is milliseconds from the Unix epoch, and 0 means now. If AddMilliseconds throws
        /// for an out-of-range value, the warning is traced and the unconverted UTC epoch base is
        /// returned. An input of 1000 gives one second past the epoch, shown in local time.
        /// </summary>
        private DateTime GetDateTime(double androidTime)
        {
            if (androidTime == 0)
            {
                androidTime = GetAndroidTime(DateTime.UtcNow); 
            }
            // The milliseconds are added to the 1970 UTC base and the result goes through
            // ToLocalTime. Negative times are taken by absolute value.
            DateTime relativeTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            try
            {
                relativeTime = relativeTime.AddMilliseconds(Math.Abs((double)androidTime)).ToLocalTime();
            }
            catch (Exception e)
            {
                Trace.TraceWarning(string.Format("convert DateTime of <{0}> failed: {1}", androidTime, e.Message));
            }
            return relativeTime;
        }
        /// <summary>
        /// The cast truncates any fractional milliseconds toward zero.
        /// </summary>
        private long GetAndroidTime(DateTime createTime)
        {
            // Uses the same UTC base as GetDateTime so that the two conversions agree.
            DateTime relativeTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            System.TimeSpan toNow = createTime - relativeTime;
            return (long)toNow.TotalMilliseconds;
        }



        /// <summary>
        /// Returns the database's call list directly, with no conversion.
        /// </summary>
        public List<WACall> GetWACalls()
        {
            if (_whatsAppDb == null)
            {
                return null;
            }

            return _whatsAppDb.GetCalls();
        }
        public List<call_log> GetSessionCalls(Dictionary<string, string> CallID)
        {
            List<call_log> call_logs = new List<call_log>();

            var logs = _whatsAppDb.GetCall_Log();
            foreach (var item in CallID)
            {
                var jid = GetJid(item.Value);
                if (jid == null)
                {
                    _whatsAppDb.InsertJid(new jid()
                    {
                        user = item.Value,
                        server = "s.whatsapp.net",
                        agent = 0,
                        device = 0,
                        type = 0,
                        raw_string = item.Value + "@s.whatsapp.net"
                    });
                    // Clearing the cache makes the next GetJid reload from the database, so the
                    // inserted row and its new _id are seen.
                    jids = null;
                    jid = GetJid(item.Value + "@s.whatsapp.net");
                }

                // Takes the first log row whose call_id equals the key; the new row copies its
                // other fields.
                var call = logs.FirstOrDefault(j => j.call_id == item.Key);

                call_logs.Add(new call_log()
                {
                    jid_row_id = jid._id,
                    from_me = call.from_me,
                    call_id = call.call_id,
                    transaction_id = call.transaction_id,
                    timestamp = call.timestamp,
                    video_call = call.video_call,
                    duration = call.duration,
                    call_result = call.call_result,
                    bytes_transferred = call.bytes_transferred,
                    group_jid_row_id = call.group_jid_row_id,
                    is_joinable_group_call = call.is_joinable_group_call,
                    call_creator_device_jid_row_id = call.call_creator_device_jid_row_id,
                    call_random_id = call.call_random_id

                });
            }

            return call_logs;
        }
    }
}
