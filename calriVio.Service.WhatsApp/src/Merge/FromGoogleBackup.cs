/*
 * Reads a backup folder's Databases/msgstore.db and turns its chats, messages, media, contact
 * cards and call logs into WAChat, WAMessage, WAMedia and call_log objects. GetWAChats drives the
 * conversion. It first decodes the serialized thumb_image and raw_data blobs of every message into
 * media and contact lists. Then, for each chat, it builds group info, time-ordered messages with
 * their media, members and a member-change record, raising ConvertUniversalProgress as it goes.
 * Lookup lists for jids, chats and receipts are loaded on first use and kept in fields. Media
 * files that lie inside the backup are copied into its Media folder under a name built from the
 * media job uuid.
 */
using Core.AndroidSupport.Communicate.WhatsApp.entity;
using calriVio.Service.WhatsApp.JavaBeanParse;
using Newtonsoft.Json;
using Project.DB.WhatsApp;
using Project.DB.WhatsApp.AndroidEntity;
using Project.DB.WhatsApp.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using jid = Project.DB.WhatsApp.AndroidEntity.jid;

namespace calriVio.Service.WhatsApp.Merge
{
    /// <summary>
    /// Holds one backup root. The constructor opens the database only when msgstore.db exists, so a
    /// null _whatsAppDb marks a backup without a message store, and GetWAChats and GetWACalls then
    /// return null.
    /// </summary>
    public class FromGoogleBackup
    {
        private string _backupPath = null;
        /// <summary>
        /// Target folder for copied media files: the backup root combined with "Media".
        /// </summary>
        private string _backupMediaPath = null;

        /// <summary>
        /// Arguments are a percentage and a label. After each chat the label is its account; for
        /// each message it is the media name or the message text.
        /// </summary>
        public event Action<double, string> ConvertUniversalProgress;
        private AndroidWhatsAppDb _whatsAppDb = null;
        /// <summary>
        /// Contact lists decoded from raw_data, keyed by message _id. GetWAChats fills this field
        /// through the ref argument, and GetVCardName reads it.
        /// </summary>
        private List<WhatsAppContactData> whatsAppContactDatas = null;
        private List<MediaData> whatsAppMediaDatas = null;
        /// <summary>
        /// message_media rows, used only to look up media_job_uuid by message_row_id in GetWAMedia.
        /// They must be loaded before any GetWAMedia call.
        /// </summary>
        private List<message_media> message_mediaList = null;
        /// <summary>
        /// Cache of all jid rows for GetJid. GetSessionCalls sets it back to null after inserting a
        /// row so that the next lookup reloads it.
        /// </summary>
        private List<jid> jids = null;
        private List<chat> Chats = null;
        /// <summary>
        /// All receipts, loaded on the first group-chat lookup in GetAccountForKeyId and then
        /// reused for every later chat.
        /// </summary>
        private List<receipts> receipts = null;
        public FromGoogleBackup(string backupPath)
        {
            _backupPath = backupPath;
            var dbFile = Path.Combine(_backupPath, "Databases", "msgstore.db");
            if (File.Exists(dbFile))
                _whatsAppDb = new AndroidWhatsAppDb(dbFile);
            _backupMediaPath = Path.Combine(_backupPath, "Media");

        }

        /// <summary>
        /// Replaces both ref lists with new ones and walks every message. It opens its own
        /// AndroidWhatsAppDb over the same msgstore.db path instead of using _whatsAppDb.
        /// </summary>
        public void GetWhatsAppDatas(ref List<MediaData> mediaDatas, ref List<WhatsAppContactData> whatsAppContactDatas)
        {
            mediaDatas = new List<MediaData>();
            whatsAppContactDatas = new List<WhatsAppContactData>();
            AndroidWhatsAppDb whatsAppDb = new AndroidWhatsAppDb(Path.Combine(_backupPath, "Databases", "msgstore.db"));
            List<messages> _messages = whatsAppDb.GetMessages();
            foreach (messages ms in _messages)
            {
                var thumb = ms.thumb_image;
                if (thumb != null)
                {
                    // ParseJavaBean decodes the blob into a JsBean carrying a class name and named
                    // fields, whose nested values are read below.
                    ParseJavaBean bean = new ParseJavaBean(thumb);
                    JsBean js = bean.execute();
                    MediaData d = new MediaData();
                    // Only blobs whose class name is com.whatsapp.MediaData are mapped; thumbnails
                    // of any other class are ignored.
                    if (js.name == "com.whatsapp.MediaData")
                    {

                        // The value-typed casts below need their field to be present. If one is
                        // missing, FirstOrDefault gives null, unboxing null throws, and the catch
                        // logs the message, so no MediaData is added for this message.
                        try
                        {
                            // "file" is a nested object, and its "path" field holds the media path
                            // relative to the backup root.
                            if (js.fieIds.First(p => p.name == "file").fieIds != null)
                                d.filePath = (string)js.fieIds.First(p => p.name == "file").fieIds.First(p => p.name == "path").data;
                            d.autodownloadRetryEnabled = (bool)js.fieIds.FirstOrDefault(p => p.name == "autodownloadRetryEnabled")?.data;
                            d.cipherKeyBase64 = (byte[])js.fieIds.FirstOrDefault(p => p.name == "cipherKey")?.data ?? null;
                            d.directPath = (string)js.fieIds.FirstOrDefault(p => p.name == "directPath")?.data ?? null;
                            d.fileSize = (long)js.fieIds.FirstOrDefault(p => p.name == "fileSize")?.data;
                            d.gifAttribution = (int)js.fieIds.FirstOrDefault(p => p.name == "gifAttribution")?.data;
                            d.hasStreamingSidecar = (bool)js.fieIds.FirstOrDefault(p => p.name == "hasStreamingSidecar")?.data;
                            d.height = (int)js.fieIds.FirstOrDefault(p => p.name == "height")?.data;
                            d.hmacKeyBase64 = (byte[])js.fieIds.FirstOrDefault(p => p.name == "hmacKey")?.data ?? null;
                            d.ivBase64 = (byte[])js.fieIds.FirstOrDefault(p => p.name == "iv")?.data ?? null;
                            d.key_remote_jid = ms.key_remote_jid;
                            d.mediaJobUuid = (string)js.fieIds.FirstOrDefault(p => p.name == "mediaJobUuid")?.data ?? null;
                            d.mediaKeyBase64 = (byte[])js.fieIds.FirstOrDefault(p => p.name == "mediaKey")?.data ?? null;
                            d.progress = (long)js.fieIds.FirstOrDefault(p => p.name == "progress")?.data;
                            d.showDownloadedBytes = (bool)js.fieIds.FirstOrDefault(p => p.name == "showDownloadedBytes")?.data;
                            d.thumbnailHeightWidthRatio = (float)js.fieIds.FirstOrDefault(p => p.name == "thumbnailHeightWidthRatio")?.data;
                            d.transcoded = (bool)js.fieIds.FirstOrDefault(p => p.name == "transcoded")?.data;
                            d.transferred = (bool)js.fieIds.FirstOrDefault(p => p.name == "transferred")?.data;
                            d.width = (int)js.fieIds.FirstOrDefault(p => p.name == "width")?.data;
                            // _id ties the record back to its message; GetMediaData matches on it.
                            d._id = ms._id;
                            mediaDatas.Add(d);
                        }
                        catch (Exception e)
                        {
                            Trace.TraceError(e.Message);
                        }
                    }

                }
                var raw_data = ms.raw_data;
                // For this media_wa_type, raw_data decodes to a list. Each item is kept as one
                // contact string, and GetVCardName later parses it as a vCard.
                if (ms.media_wa_type == 14 && raw_data != null)
                {
                    ParseJavaBean bean = new ParseJavaBean(raw_data);
                    JsBean js = bean.execute();
                    WhatsAppContactData w = new WhatsAppContactData();
                    w.contactList = new List<string>();
                    for (int i = 0; i < ((List<object>)js.data).Count; i++)
                        w.contactList.Add((string)((List<object>)js.data)[i]);
                    w._id = ms._id;
                    whatsAppContactDatas.Add(w);
                }


            }
        }

        /// <summary>
        /// Returns null when there is no database or the chat query returns null. A null or empty
        /// SessionNameList converts every chat; otherwise only the sessions returned for each given
        /// name are converted.
        /// </summary>
        public List<WAChat> GetWAChats(List<string> SessionNameList = null)
        {
            if (_whatsAppDb == null) return null;

            //解析多媒体文件中包含的VCard联系人和MediaData信息
            GetWhatsAppDatas(ref whatsAppMediaDatas, ref whatsAppContactDatas);
            message_mediaList = _whatsAppDb.GetMessage_Medias();
            Trace.TraceInformation($"Find Message_mMedia Count{message_mediaList.Count}!");
            List<WAChat> chats = new List<WAChat>();
            List<chat> chat_Lists = new List<chat>();
            if (SessionNameList != null && SessionNameList.Count > 0)
            {
                SessionNameList.ForEach(i => chat_Lists.AddRange(_whatsAppDb.GetChat_Sessions(i)));
            }
            else
                chat_Lists = _whatsAppDb.GetChats();
            if (chat_Lists == null) return null;
            double currentprogress = 0;
            chat_Lists.ForEach(cl =>
            {
                // Percentage of chats handled so far. With 4 chats it is 25, 50, 75 and 100. The
                // counter is incremented before the status check, so a skipped chat still advances
                // it.
                var progress = (double)(++currentprogress) / (double)chat_Lists.Count * 100.0;
                var chat = new WAChat()
                {
                    AndroidJid = _whatsAppDb.GetJid(cl.jid_row_id.Value).FirstOrDefault()
                };
                chat.ChatAccount = chat.AndroidJid.raw_string;
                // The "status@broadcast" chat is dropped and raises no progress event.
                if (chat.ChatAccount.Equals("status@broadcast"))
                    return;
                chat.ChatName = cl.subject == null ? chat.AndroidJid.user : cl.subject;
                if (chat.ChatName == null)
                    chat.ChatName = (chat.ChatAccount.Split('@'))[0];
                chat.Archived = cl.archived == true;
                // Uses created_timestamp when it is positive, otherwise sort_timestamp, otherwise
                // 0, which GetDateTime turns into the current time.
                chat.CreateTime = GetDateTime((cl.created_timestamp == null || cl.created_timestamp <= 0) ? ((cl.sort_timestamp == null) ? 0 : cl.sort_timestamp.Value) : cl.created_timestamp.Value);
                if (chat.AndroidJid != null)
                    chat.AndroidChat = cl;
                // GetGroupInfo also sets chat.IsGroup as a side effect.
                chat.GroupInfo = GetGroupInfo(chat);

                chat.Messages = GetWAMessage(chat, progress);
                // LastMsgDate is the latest MessageDate, or default(DateTime) when the chat has
                // none. LastMsgText is the text of the last message in Sort order that carries
                // that date.
                chat.LastMsgDate = chat.Messages.Count > 0 ? chat.Messages.Max(p => p.MessageDate) : new DateTime();
                chat.LastMsgText = chat.Messages.LastOrDefault(p => p.MessageDate == chat.LastMsgDate)?.Text;
                chat.GroupMembers = GetGroupMembers(chat);
                chat.GroupMembersChange = GetGroupMembersChange(chat);

                chats.Add(chat);
                ConvertUniversalProgress?.Invoke(progress, chat.ChatAccount);
            });
            return chats;
        }
        /// <summary>
        /// Loads every chat row once and finds the first one with the given jid_row_id, or null
        /// when there is none.
        /// </summary>
        private chat GetChat(long id)
        {
            if (Chats == null)
                Chats = _whatsAppDb.GetChat();
            return Chats.Find(i => i.jid_row_id == id);

        }
        /// <summary>
        /// Finds a jid row by exact raw_string in the cached list, or returns null when none
        /// matches.
        /// </summary>
        private jid GetJid(string chatAccount)
        {
            if (jids == null)
                jids = _whatsAppDb.GetJid();
            return jids.Find(i => i.raw_string == chatAccount);
        }
        /// <summary>
        /// Returns null without a database; otherwise returns the database's call list as it is.
        /// </summary>
        public List<WACall> GetWACalls()
        {
            if (_whatsAppDb == null) return null;
            List<WACall> wACalls = new List<WACall>();
            return _whatsAppDb.GetCalls();
        }




        private WAGroupMembersChange GetGroupMembersChange(WAChat chat)
        {
            if (chat.ChatAccount.EndsWith("@s.whatsapp.net"))
                return null;
            return new WAGroupMembersChange()
            {
                ChangeDate = chat.CreateTime,
                ChangeType = 3,
                GroupJID = chat.ChatAccount,
                HashBeforeChange = "2jmj7l5r"
            };
        }

        /// <summary>
        /// Returns null for one-to-one chats. Each participant becomes a member, with IsActive
        /// copied from the chat's Archived flag and IsAdmin set when admin equals 2.
        /// </summary>
        private List<WAGroupMember> GetGroupMembers(WAChat chat)
        {
            if (chat.ChatAccount.EndsWith("@s.whatsapp.net"))
                return null;
            List<WAGroupMember> mmebers = new List<WAGroupMember>();
            _whatsAppDb.GetGroup_Participants(chat.ChatAccount).ForEach(p =>
            {
                var member = new WAGroupMember();
                member.IsActive = chat.Archived;
                member.IsAdmin = p.admin == 2;
                member.MemberJID = p.jid;
                member.AndroidData = p;
                mmebers.Add(member);
            });
            return mmebers;
        }
        /// <summary>
        /// Info is built from a participant whose admin value is 2. When several qualify, the last
        /// one overwrites the others; when none does, the result is null.
        /// </summary>
        private WAGroupInfo GetGroupInfo(WAChat chat)
        {
            if (chat.ChatAccount.EndsWith("@s.whatsapp.net"))
            {
                chat.IsGroup = false;
                return null;
            }
            chat.IsGroup = true;
            var info = (WAGroupInfo)null;
            _whatsAppDb.GetGroup_Participants(chat.ChatAccount).ForEach(p =>
            {
                if (p.admin == 2)
                {
                    info = new WAGroupInfo();
                    info.CreationDate = chat.CreateTime;
                    info.CreatorJID = p.jid;
                    info.SubjectOwnerJID = p.jid;
                    info.SubJectTimeStamp = chat.CreateTime;
                }

            });
            return info;
        }
        /// <summary>
        /// totalprogress is this chat's cumulative percentage, scaled by the fraction of its
        /// messages done. With 50 and 4 messages the events carry 12.5, 25, 37.5 and 50.
        /// </summary>
        private List<WAMessage> GetWAMessage(WAChat chat, double totalprogress)
        {
            double currentprogress = 0;
            List<WAMessage> messages = new List<WAMessage>();
            var wamessages = _whatsAppDb.GetMessages(chat.ChatAccount);
            // OrderBy is a stable sort, so messages with equal timestamps keep their database
            // order. Sort then numbers them from 1.
            wamessages = wamessages.OrderBy(j => j.timestamp).ToList();
            int sort = 1;
            wamessages.ForEach(ms =>
            {
                var progress = (double)(++currentprogress) / (double)wamessages.Count;
                WAMessage message = new WAMessage();
                message.FromMe = ms.key_from_me;
                message.StanzaID = ms.key_id;
                message.Sort = sort++;
                message.MessageDate = GetDateTime(ms.timestamp.Value);
                message.RecipientCount = Convert.ToInt32(ms.recipient_count ?? 0);
                // receipt_server_timestamp is used as the send time unless it is -1, in which case
                // received_timestamp stands in.
                message.SendTime = GetDateTime(ms.receipt_server_timestamp.Value == -1 ? ms.received_timestamp.Value : ms.receipt_server_timestamp.Value);
                message.ReceivedTime = GetDateTime(ms.received_timestamp.Value);
                // The resolved account goes to FromAccount for outgoing messages and to ToAccount
                // for incoming ones. For group chats the call also stores the matching receipt on
                // the message.
                message.FromAccount = message.FromMe ? GetAccountForKeyId(ms, message) : null;
                message.ToAccount = message.FromMe ? null : GetAccountForKeyId(ms, message);
                if (message.FromAccount == null && message.ToAccount == null)
                    message.FromAccount = (ms.key_remote_jid);
                // Default flags, replaced below for three message types.
                message.Flags = Flags.MessageExist | Flags.SendRequested;
                message.MessageType = GetMessageType(ms);
                if (message.MessageType != MessageType.Status_Change)
                {
                    // Adds a "doc-" prefix for media_wa_type 9, followed by the yyyy-MM of
                    // MessageDate. Status_Change messages get no section.
                    message.MediaSectionID = (ms.media_wa_type == 9) ? "doc-" : "";
                    message.MediaSectionID += message.MessageDate.ToString("yyyy-MM");
                }
                if (message.MessageType == MessageType.FromMe_Message)
                    message.Flags = Flags.SendRequested;
                else if (message.MessageType == MessageType.FromMe_Code)
                    message.Flags = Flags.AckRequest;
                else if (message.MessageType == MessageType.FromMe_Image)
                    message.Flags = Flags.MarkAckRequest;
                // Type 0 uses the message data as text; other types use the caption, or "" when
                // there is none. Location_2 then replaces the text with media_name.
                message.Text = ms.media_wa_type == 0 ? ms.data : (string.IsNullOrEmpty(ms.media_caption) ? "" : ms.media_caption);
                if (message.MessageType == MessageType.Location_2)
                    message.Text = ms.media_name;
                message.AndroidData = ms;
                message.Media = GetWAMedia(ms);
                messages.Add(message);
                ConvertUniversalProgress?.Invoke(totalprogress * progress, message.Media != null ? message.Media.MediaName : message.Text);
            });
            return messages;
        }


        /// <summary>
        /// In one-to-one chats the account is key_remote_jid for outgoing messages and
        /// remote_resource for incoming ones. In group chats the first receipt with the same key_id
        /// supplies remote_resource when it is non-empty; otherwise the same fallback applies.
        /// </summary>
        private string GetAccountForKeyId(messages ms, WAMessage message)
        {
            if (ms.key_remote_jid.EndsWith("@s.whatsapp.net"))
                return ms.key_from_me ? ms.key_remote_jid : ms.remote_resource;
            if (receipts == null)
                receipts = _whatsAppDb.GetReceipts();
            var receipt = receipts.FirstOrDefault(p => p.key_id == ms.key_id);
            message.AndroidReceipts = receipt;
            var s = receipt?.remote_resource;
            if (!string.IsNullOrEmpty(s)) return s;
            return ms.key_from_me ? ms.key_remote_jid : ms.remote_resource;
        }
        /// <summary>
        /// Returns null for media_wa_type 0, so plain text messages have no media.
        /// </summary>
        private WAMedia GetWAMedia(messages ms)
        {
            if (ms.media_wa_type == 0)
                return null;
            WAMedia media = new WAMedia();
            media.AuthorName = string.IsNullOrEmpty(ms.media_caption) ? ms.media_name : ms.media_caption;
            media.FileSize = Convert.ToInt64(ms.media_size.GetValueOrDefault());
            media.Latitude = ms.latitude.Value;
            media.Longitude = ms.longitude.Value;
            media.MediaCaption = ms.media_caption;
            media.MediaDuration = Convert.ToInt32(ms.media_duration ?? 0);
            media.MediaHash = ms.media_hash;
            var vcard = GetVCardName(ms);
            if (vcard != null)
            {
                media.VCardName = vcard[0];
                media.VCardString = vcard[1];
            }
            // Comes either from the decoded list or from scanning thumb_image bytes. A miss in the
            // list gives null, which is replaced by an empty MediaData.
            var dataMedia = (MediaData)GetMediaData(ms);
            if (dataMedia == null)
                dataMedia = new MediaData();
            CreateFolder(_backupPath, "Media");
            var path = "";
            // Overwrites any uuid decoded from the blob with the message_media row's value, or
            // null when the message has no row there.
            dataMedia.mediaJobUuid = message_mediaList?.FirstOrDefault(j => j.message_row_id == ms._id)?.media_job_uuid;
            dataMedia.key_remote_jid = ms.key_remote_jid;
            media.MediaLocalPath = dataMedia?.filePath;
            if (!string.IsNullOrEmpty(media.MediaLocalPath))
            {
                // Strips a leading separator and turns backslashes into '/', so that Path.Combine
                // treats the value as relative. For example, "/Media/a.jpg" becomes "Media/a.jpg".
                if (media.MediaLocalPath.StartsWith("\\") || media.MediaLocalPath.StartsWith("/"))//相对路径处理
                    media.MediaLocalPath = media.MediaLocalPath.Substring(1);
                if (media.MediaLocalPath.Contains("\\"))
                    media.MediaLocalPath = media.MediaLocalPath.Replace("\\", "/");
                // Copying happens only when the original path resolves inside the backup root.
                if (IsInBackupFolder(dataMedia.filePath))
                {
                    // path stays "" unless the uuid is longer than one character; only then is the
                    // target the Media folder.
                    if (dataMedia.mediaJobUuid?.Length>1)
                        path = _backupMediaPath;
                    // Uuid "abc" with file path "Media/a.jpg" gives the name "abc.jpg".
                    var medianame = (dataMedia.mediaJobUuid) + TryGetExtension(dataMedia.filePath);
                    //target directore
                    CreateFolder(path, "");
                    path = Path.Combine(path, medianame);
                    var filepath = Path.Combine(_backupPath, dataMedia?.filePath);
                    if (File.Exists(filepath) && dataMedia.mediaJobUuid?.Length > 1)
                        File.Copy(filepath, path, true);
                }
                // filePath becomes absolute. Combining it with the root again below yields the
                // same absolute path, because Path.Combine returns a rooted second argument
                // unchanged.
                dataMedia.filePath = Path.Combine(_backupPath, media.MediaLocalPath);
            }
            // MediaLocalPath switches to the full path only when the file exists; otherwise it
            // keeps the normalized relative path.
            if (!string.IsNullOrEmpty(dataMedia?.filePath) && IsInBackupFolder(dataMedia.filePath))
            {
                var localpath = Path.Combine(_backupPath, dataMedia?.filePath);
                if (File.Exists(localpath))
                    media.MediaLocalPath = localpath;
            }
            media.MediaName = ms.media_name;
            media.MediaOrigin = ms.origin;
            media.MediaUrl = ms.media_url;
            // The text is split on "BEGIN:" and each piece is re-prefixed. Each FormattedName is
            // appended with a trailing ';', so cards named A and B add "A;B;" to any name already
            // set. VCardString then becomes that name list, replacing the card text set above.
            // Text before the first marker also becomes an entry, but it adds nothing unless it
            // parses with a formatted name.
            if (ms.media_wa_type == 14 && ms.raw_data != null)
            {
                string[] s = Encoding.UTF8.GetString(ms.raw_data).Split(new string[] { "BEGIN:" }, StringSplitOptions.None);
                List<string> vcards = new List<string>();
                foreach (string s2 in s)
                    vcards.Add("BEGIN:" + s2);
                foreach (string vCard in vcards)
                {
                    var thought = new Thought.vCards.vCard(new StringReader(vCard));
                    if (!string.IsNullOrEmpty(thought.FormattedName))
                        media.VCardName += thought.FormattedName + ";";
                }
                media.VCardString = media.VCardName;
            }
            // The media date comes from the message timestamp, so a message timestamp of 0 also
            // yields the current time here.
            media.MediaUrlDate = GetDateTime(ms.timestamp.Value);
            media.MimeType = ms.media_mime_type;
            media.DirectPath = dataMedia?.directPath;
            media.MediaKey = dataMedia?.mediaKeyBase64;
            return media;
        }


        /// <summary>
        /// Once the decoded list holds any entry, only a match by _id is used, and null is returned
        /// when there is none. The byte scan runs only when that list is empty.
        /// </summary>
        private MediaData GetMediaData(messages ms)
        {
            var guid = Guid.NewGuid().ToString();
            if (whatsAppMediaDatas?.Count > 0)
            {
                var data = whatsAppMediaDatas.FirstOrDefault(p => p._id == ms._id);
                return data;
            }

            else
                return AnalyseThumb_ImageData(ms.thumb_image);
        }

        /// <summary>
        /// Looks for the ASCII marker "media/" in any letter case. The byte just before the marker
        /// is read as the length of the path, and the path starts at the marker. For example,
        /// length 11 followed by "media/a.jpg" gives "media/a.jpg". When no marker is found,
        /// filePath stays null.
        /// </summary>
        private MediaData AnalyseThumb_ImageData(byte[] thumb_image)
        {
            MediaData d = new MediaData();
            if (thumb_image != null)
            {
                for (int i = 0; i < thumb_image.Length; i++)
                {
                    byte[] s = new byte[6];
                    // Stops once fewer than 6 bytes remain, while the window starting at Length -
                    // 6 is still checked.
                    if (i > (thumb_image.Length - 6))//不足相应长度解析退出
                        break;
                    Array.Copy(thumb_image, i, s, 0, s.Length);//因为in类型存储占用的字节多少不定所以要每次循环取6位来判断关键字，需要控制好循环红最大值避免index超标
                    var str = Encoding.ASCII.GetString(s);
                    if ("media/".Equals(str.ToLower()))
                    {
                        int length = Convert.ToInt32(thumb_image[i - 1]);
                        s = new byte[length];
                        Array.Copy(thumb_image, i, s, 0, length);
                        d.filePath = Encoding.UTF8.GetString(s);
                        s = null;
                        break;
                    }
                }
            }
            return d;


        }

        /// <summary>
        /// Applies only to media_wa_type 4 and 14. Non-empty data gives [media_name, data].
        /// Otherwise the contact list supplies names joined with the name separator after
        /// media_name, and card texts joined with the card separator. With media_name N and cards A
        /// and B, the name is N, separator, A, separator, B. It returns null when the decoded
        /// contact list is empty, and [media_name, null] when no entry matches this _id.
        /// </summary>
        private string[] GetVCardName(messages ms)
        {

            if (ms.media_wa_type == 4 || ms.media_wa_type == 14)
            {
                if (!string.IsNullOrEmpty(ms.data))
                    return new string[] { ms.media_name, ms.data };
                else
                {
                    var separatorvCard = "_$!<VCard-Separator>!$_";
                    var separatorName = "_$!<Name-Separator>!$_";
                    if (whatsAppContactDatas?.Count > 0)
                    {
                        var contactList = whatsAppContactDatas.FirstOrDefault(t => t._id == ms._id)?.contactList;
                        var names = ms.media_name;
                        string vcardcombin = null;
                        foreach (var vcard in contactList ?? new List<string>())
                        {
                            var thought = new Thought.vCards.vCard(new StringReader(vcard));
                            if (!string.IsNullOrEmpty(thought.FormattedName))
                                names += separatorName + thought.FormattedName;
                            if (!string.IsNullOrEmpty(vcardcombin))
                                vcardcombin += separatorvCard + vcard;
                            else
                                vcardcombin = vcard;
                        }
                        return new string[] { names, vcardcombin };
                    }
                }
            }
            return null;

        }
        private MessageType GetMessageType(messages wamessage)
        {
            var messageType = MessageType.Status_Change;
            switch (wamessage.media_wa_type)
            {
                case 7:
                case 8:
                    messageType = MessageType.Group_SelfJoin;
                    break;
                case 9:
                    messageType = MessageType.Unknown_Contact;
                    break;
                case 1:
                    messageType = MessageType.MissedVideo;
                    break;
                case 20:
                    messageType = MessageType.FromMe_Message;
                    break;
                case 3:
                    messageType = MessageType.FromMe_Image;
                    break;
                case 13:
                    messageType = MessageType.Document;
                    break;
                case 4:
                    messageType = MessageType.Location;
                    break;
                case 14:
                    messageType = MessageType.FromMe_Code;
                    break;
                case 2:
                    messageType = MessageType.Shared_Contact;
                    break;
                case 5:
                    messageType = MessageType.Location_2;
                    break;
                case 16:
                    messageType = MessageType.Group_IncludedJoin;
                    break;
                case 11:
                    messageType = MessageType.Document;
                    break;
                case -1:
                    messageType = MessageType.Message;
                    break;
                case 0:
                    if (wamessage.media_size != 0)
                        messageType = MessageType.Message;
                    break;
            }
            if (!string.IsNullOrEmpty(wamessage.remote_resource))
            {
                if (wamessage.remote_resource == "0@s.whatsapp.net")
                    messageType = MessageType.Message;
            }
            return messageType;
        }
        /// <summary>
        /// Treats the value as milliseconds since the Unix epoch and returns local time. For
        /// example, 1000 gives the epoch plus one second. A value of 0 means the current time, and
        /// negative values use their absolute value. When the result is out of range,
        /// AddMilliseconds throws and the UTC epoch itself is returned.
        /// </summary>
        private DateTime GetDateTime(double androidTime)
        {
            if (androidTime == 0)
                androidTime = GetAndroidTime(DateTime.UtcNow);
            DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            try
            {
                return start.AddMilliseconds(Math.Abs(androidTime)).ToLocalTime();
            }
            catch (Exception e)
            {
                Trace.TraceWarning($"convert DateTime of <{androidTime}> failed: {e.Message}");
            }
            return start;
        }

        /// <summary>
        /// The inverse of GetDateTime, truncating fractional milliseconds.
        /// </summary>
        private long GetAndroidTime(DateTime createTime)
        {
            DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (long)(createTime - start).TotalMilliseconds;
        }


        /// <summary>
        /// Resolves the path against the root, or against the working directory when the root is
        /// empty, and requires the result to stay under the root. The trailing separator keeps a
        /// sibling such as root2 from matching root. A ".." that climbs out, or a path that cannot
        /// be resolved, gives false.
        /// </summary>
        private bool IsInBackupFolder(string relativePath)
        {
            try
            {
                var basePath = string.IsNullOrEmpty(_backupPath) ? Directory.GetCurrentDirectory() : Path.GetFullPath(_backupPath);
                basePath = basePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                var fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns "" and creates nothing for an empty folder; otherwise it returns the combined
        /// path, creating the folder if it is missing.
        /// </summary>
        private string CreateFolder(string folder, string sub)
        {
            if (string.IsNullOrEmpty(folder))
                return "";
            folder = Path.Combine(folder, sub);
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Tries Path.GetExtension first. If that throws or finds nothing, it takes the text from
        /// the last '.', dropping it when a separator follows. For example, "a/b.jpg" gives ".jpg",
        /// and "a.b/c" gives "".
        /// </summary>
        public static string TryGetExtension(string path)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            string result = "";
            try
            {
                result = Path.GetExtension(path);
            }
            catch (Exception)
            {
                result = "";
            }
            if (string.IsNullOrEmpty(result))
            {
                try
                {
                    var last = path.LastIndexOf(".");
                    if (last > 0)
                    {
                        result = path.Substring(last, path.Length - last);
                        if (result.Contains("\\") || result.Contains("/"))
                            result = "";
                    }
                }
                catch
                {
                    result = "";
                }
            }
            return result;
        }

        public List<call_log> GetSessionCalls(Dictionary<string, string> CallID)
        {
            List<call_log> CALLLOGS = new List<call_log>();
            List<call_log> OriginalLogs = _whatsAppDb.GetCall_Log();
            foreach (var item in CallID)
            {
                jid j = GetJid(item.Value);
                if (j == null)
                {
                    var rawString = item.Value + "@s.whatsapp.net";
                    _whatsAppDb.InsertJid(new jid { user = item.Value, server = "s.whatsapp.net", agent = 0, device = 0, type = 0, raw_string = rawString });
                    // Dropping the cache makes GetJid reload the rows, so the newly inserted jid
                    // is found together with its _id.
                    jids = null;
                    j = GetJid(rawString);
                }
                var logjinfo = OriginalLogs.FirstOrDefault(c => c.call_id == item.Key);
                CALLLOGS.Add(new call_log
                {
                    jid_row_id = j._id,
                    from_me = logjinfo.from_me,
                    call_id = logjinfo.call_id,
                    transaction_id = logjinfo.transaction_id,
                    timestamp = logjinfo.timestamp,
                    video_call = logjinfo.video_call,
                    duration = logjinfo.duration,
                    call_result = logjinfo.call_result,
                    bytes_transferred = logjinfo.bytes_transferred,
                    group_jid_row_id = logjinfo.group_jid_row_id,
                    is_joinable_group_call = logjinfo.is_joinable_group_call,
                    call_creator_device_jid_row_id = logjinfo.call_creator_device_jid_row_id,
                    call_random_id = logjinfo.call_random_id
                });
            }

            // Returns new call_log objects only; this method writes no call_log rows to the
            // database.
            return CALLLOGS;


        }
    }
}
