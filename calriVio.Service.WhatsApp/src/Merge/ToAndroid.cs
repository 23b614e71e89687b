/*
 * Writes WhatsApp chats or call logs from an iOS source into an Android msgstore.db and copies
 * their media files into the Android folder layout. A ToAndroid is built from either chats or call
 * logs, and that choice decides which methods can run: InsertDb and CopyAttachments need chats,
 * InsertCallDb needs calls, and the other list stays null. Both insert methods use the one
 * AndroidWhatsAppDb opened in the constructor in the same order: begin a transaction, clear
 * triggers, insert rows, recreate triggers, commit, then checkpoint. Android rows already attached
 * to a source object are reused, and the rest are built from the iOS fields, with some binary
 * columns fetched from HttpWhatsApp at ipAndPort.
 */
using calriVio.Service.WhatsApp.JavaBeanParse;
using Project.DB.WhatsApp;
using Project.DB.WhatsApp.AndroidEntity;
using Project.DB.WhatsApp.Model;
using Core.AndroidSupport.Communicate.WhatsApp;
using Core.AndroidSupport.Communicate.WhatsApp.entity;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;

namespace calriVio.Service.WhatsApp.Merge
{
    /// <summary>
    /// Merge from iOS to Android
    /// </summary>
    public class ToAndroid
    {
        /// <summary>
        /// Set only by the chat constructor and read by InsertDb and CopyAttachments, so both throw
        /// NullReferenceException on an instance built from call logs.
        /// </summary>
        private List<WAChat> _sourceData;
        /// <summary>
        /// Set only by the call-log constructor and read only by InsertCallDb.
        /// </summary>
        private List<call_log> _sourceCallData;
        private AndroidWhatsAppDb _whatsAppDb;
        /// <summary>
        /// Root of the Android output: the database sits here as msgstore.db, and CopyAttachments
        /// places media below it.
        /// </summary>
        private String _targetPath;
        /// <summary>
        /// Passed to every HttpWhatsApp call that turns contacts and media data into Java byte
        /// arrays.
        /// </summary>
        private string _ipAndPort;

        /// <summary>
        /// Android Device DB path
        /// </summary>
        public ToAndroid(List<WAChat> sourceData, string ipAndPort, string targetPath)
        {
            this._sourceData = sourceData;
            this._ipAndPort = ipAndPort;
            this._targetPath = targetPath;
            // A backslash is added when missing, so "D:\out" becomes "D:\out\msgstore.db".
            // Path.Combine with a single argument returns that string unchanged.
            String dbPath = Path.Combine((_targetPath.EndsWith("\\") ? _targetPath : _targetPath + "\\") + "msgstore.db");
            _whatsAppDb = new AndroidWhatsAppDb(dbPath);
        }

        /// <summary>
        /// Android device DB path
        /// </summary>
        public ToAndroid(List<call_log> sourceData, string ipAndPort, string targetPath)
        {
            this._sourceCallData = sourceData;
            this._ipAndPort = ipAndPort;
            this._targetPath = targetPath;
            String dbPath = Path.Combine((_targetPath.EndsWith("\\") ? _targetPath : _targetPath + "\\") + "msgstore.db");
            _whatsAppDb = new AndroidWhatsAppDb(dbPath);
        }

        /// <summary>
        /// Raised only by InsertDb, with a progress value that reaches 40 and a label, which is a
        /// media name, message text or chat account.
        /// </summary>
        public event Action<double, string> TransferProgress;

        /// <summary>
        /// Insert Data
        /// </summary>
        /// <returns></returns>
        public bool InsertDb()
        {
            // Triggers are cleared for the bulk insert and recreated before the commit, so the
            // committed database has them again.
            _whatsAppDb.BeginTran();

            _whatsAppDb.ClearTrigger();
            #region Chat

            var currentprogress = 0d;
            _sourceData.ForEach(p =>
            {
                // Each chat gets an equal share of 40. For example, the 2nd of 4 chats gives 2 / 4
                // * 40 = 20.
                var totalprogress = (++currentprogress) / _sourceData.Count * 40;

                #region jid
                jid jid = null;
                if (p.AndroidJid != null)
                {
                    jid = p.AndroidJid;
                }
                else
                {
                    jid = new jid
                    {
                        user = p.ChatAccount.Split('@')[0],
                        server = p.ChatAccount.Split('@')[1],
                        agent = 0,
                        device = 0,
                        type = p.GroupInfo == null ? 0 : 1,
                        raw_string = p.ChatAccount
                    };
                }

                // The returned row id links the chat row to this jid.
                var jidid = _whatsAppDb.InsertJid(jid);
                #endregion

                #region chat

                chat chat = null;
                if (p.AndroidChat != null)
                {
                    chat = p.AndroidChat;
                    // A reused Android chat still takes the jid row id just inserted into this
                    // database, not the one it was read with.
                    chat.jid_row_id = jidid;
                }
                else
                {
                    chat = new chat
                    {
                        jid_row_id = jidid,
                        hidden = 0,
                        subject = p.ChatName,
                        created_timestamp = GetAndroidTime(p.CreateTime),
                        last_read_message_row_id = 0,
                        last_read_receipt_sent_message_row_id = 0,
                        last_important_message_row_id = 0,
                        archived = p.Archived,
                        sort_timestamp = GetAndroidTime(p.CreateTime),
                        mod_tag = 0,
                        gen = 0,
                        spam_detection = 1,
                        unseen_earliest_message_received_time = 0,
                        unseen_message_count = 0,
                        unseen_missed_calls_count = 0,
                        unseen_row_count = 0,
                        plaintext_disabled = 0,
                        vcard_ui_dismissed = 0,
                        change_number_notified_message_row_id = 0,
                        show_group_description = 0,
                        ephemeral_expiration = 0,
                        last_read_ephemeral_message_row_id = 0
                    };
                }
                long chat_id = _whatsAppDb.InsertChat(chat);
                #endregion

                #region Group Member

                p.GroupMembers?.ForEach(member =>
                {
                    group_participants group_Participants = null;
                    if (member.AndroidData != null)
                    {
                        group_Participants = member.AndroidData;
                    }
                    else
                    {
                        // Admins are written with value 2 and other members with 0, and each row
                        // is tied to the group through the chat account.
                        group_Participants = new group_participants
                        {
                            admin = member.IsAdmin ? 2 : 0,
                            jid = member.MemberJID,
                            gjid = p.ChatAccount
                        };
                    }
                    _whatsAppDb.InsertGroup_Participant(group_Participants);
                });

                #endregion

                #region Messages
                // Keeps the row id of the last message inserted, which UpdateChatList uses after
                // the loop. It stays -1 when a chat has no messages or all of them are skipped.
                long messageid = -1;
                var currentmessageprogress = 0d;
                p.Messages.ForEach(ms =>
                {
                    // Fraction of this chat's messages done, counting skipped ones too. It scales
                    // the chat's share when progress is reported.
                    var cp = (++currentmessageprogress) / p.Messages.Count;

                    #region Message
                    messages messages = null;
                    if (ms.AndroidData != null)
                    {
                        messages = ms.AndroidData;
                    }
                    else
                    {
                        if (ms.MessageType == MessageType.MessageTypeEmoji && string.IsNullOrEmpty(ms.Text) && ms.Media == null)
                        {
                            // An emoji message with no text and no media produces no rows at all.
                            // A return inside ForEach only moves on to the next message.
                            return;
                        }
                        messages = new messages
                        {
                            key_remote_jid = p.ChatAccount,
                            key_from_me = ms.FromMe,
                            key_id = ms.StanzaID,
                            status = ms.MessageType == MessageType.MessageTypeVoice ? 8 : 13,
                            needs_push = 0,
                            data = ms.Text,
                            timestamp = GetAndroidTime(ms.MessageDate),
                            media_url = ms.Media?.MediaUrl,
                            media_mime_type = ms.Media?.MimeType,
                            media_wa_type = GetMessageType(ms.MessageType),
                            media_size = ms.Media?.FileSize,
                            media_name = ms.MessageType == MessageType.MessageTypeVContact ? ms.Media?.VCardName : ms.MessageType == MessageType.MessageTypeVWLink ? ms.Media?.MediaHash : ms.Media?.MediaName,
                            media_caption = ms.Media?.MediaCaption,
                            media_duration = ms.Media?.MediaDuration,
                            media_hash = ms.MessageType == MessageType.MessageTypeVWLink ? null : ms.Media?.MediaHash,
                            thumb_image = GetAndroidClass(ms),
                        };
                        if (ms.MessageType == MessageType.MessageTypeVContact)
                        {
                            messages.data = ms.Media?.VCardString;//Contact Content
                            messages.media_hash = null;
                            messages.media_mime_type = null;
                            messages.thumb_image = null;
                            messages.status = 8;
                        }
                        else if (ms.MessageType == MessageType.MessageTypeVCard)
                        {
                            // A VCard message needs non-null Media. Only the text before the
                            // separator is kept, so "Ann_$!<Name-Separator>!$_Bob" gives "Ann".
                            if (ms.Media.VCardName.Contains("_$!<Name-Separator>!$_"))
                            {
                                messages.media_name = ms.Media.VCardName.Substring(0, ms.Media.VCardName.IndexOf("_$!<Name-Separator>!$_"));
                            }
                            else
                            {
                                messages.media_name = ms.Media.VCardName;
                            }
                            // Splits VCardString on the VCard separator, dropping empty entries,
                            // and stores the byte array that HttpWhatsApp returns for that list.
                            messages.raw_data = GetAndroidContacts(ms);//Raw Data contacts

                            messages.media_hash = null;
                            messages.media_mime_type = null;
                            messages.thumb_image = null;
                            messages.status = 8;

                        }

                        if (ms.Media != null)
                        {
                            messages.origin = ms.Media.MediaOrigin;
                        }

                        messages.latitude = ms.Media?.Latitude;
                        messages.longitude = ms.Media?.Longitude;
                        // Sent messages point to the recipient and received ones to the sender.
                        messages.remote_resource = ms.FromMe ? ms.FromAccount : ms.ToAccount;
                        if (string.IsNullOrEmpty(messages.remote_resource) && !string.IsNullOrEmpty(ms.FromAccount) && ms.FromAccount.EndsWith("g.us"))
                        {
                            messages.remote_resource = ms.FromAccount.Split('-')[0];
                            messages.remote_resource = $"{messages.remote_resource}@s.whatsapp.net";
                        }

                        messages.received_timestamp = GetAndroidTime(ms.ReceivedTime);
                        messages.send_timestamp = -1;
                        messages.receipt_server_timestamp = GetAndroidTime(ms.SendTime);
                        messages.receipt_device_timestamp = -1;
                        messages.recipient_count = ms.RecipientCount;

                        messages.quoted_row_id = 0;
                        messages.edit_version = 0;
                        messages.forwarded = 0;
                        messages.preview_type = 0;
                    }

                    messageid = _whatsAppDb.InsertMessage(messages);
                    #endregion

                    #region receipts
                    receipts receipts = null;
                    if (ms.AndroidReceipts != null)
                    {
                        receipts = ms.AndroidReceipts;
                    }
                    else
                    {
                        receipts = new receipts
                        {
                            key_remote_jid = p.ChatAccount,
                            key_id = ms.StanzaID,
                            remote_resource = ms.FromAccount
                        };
                        // Uses the same group-sender rewrite as the message's remote_resource, but
                        // it is applied whenever the sender ends in "g.us", not just when the
                        // field is empty.
                        if (!string.IsNullOrEmpty(receipts.remote_resource) && receipts.remote_resource.EndsWith("g.us"))
                        {
                            receipts.remote_resource = ms.FromAccount.Split('-')[0];
                            receipts.remote_resource = $"{receipts.remote_resource}@s.whatsapp.net";
                        }
                        receipts.read_device_timestamp = GetAndroidTime(ms.ReceivedTime);
                    }
                    _whatsAppDb.InsertReceipt(receipts);
                    #endregion

                    // Media rows are written only for types outside this list, such as image,
                    // video, voice, GIF, sticker and document, and those messages must have
                    // non-null Media.
                    if (ms.MessageType != MessageType.MessageTypeText
                        && ms.MessageType != MessageType.MessageTypeEmoji
                        && ms.MessageType != MessageType.MessageTypeVWLink
                        && ms.MessageType != MessageType.MessageTypeLocation
                        && ms.MessageType != MessageType.MessageTypeVContact
                        && ms.MessageType != MessageType.MessageTypeVCard)
                    {
                        #region message_media

                        message_media message_Media = null;
                        if (ms.AndroidMessageMedia != null)
                        {
                            message_Media = ms.AndroidMessageMedia;
                            // Reused media rows are re-pointed at the message and chat row ids
                            // created in this run.
                            message_Media.message_row_id = messageid;
                            message_Media.chat_row_id = chat_id;
                        }
                        else
                        {
                            message_Media = new message_media
                            {
                                message_row_id = messageid,
                                chat_row_id = chat_id,
                                autotransfer_retry_enabled = false,
                                media_job_uuid = string.IsNullOrEmpty(ms.Media.MediaLocalPath) ? null : Path.GetFileNameWithoutExtension(ms.Media.MediaLocalPath),
                                transferred = 1,
                                transcoded = 0,
                                file_path = string.IsNullOrEmpty(ms.Media.MediaLocalPath) ? null : ms.Media.MediaLocalPath.Substring(ms.Media.MediaLocalPath.IndexOf("Media")),
                                file_size = ms.Media.FileSize,
                                suspicious_content = 0,
                                trim_from = 0,
                                trim_to = 0,
                                face_x = 0,
                                face_y = 0,
                                media_key = ms.Media.MediaKey,
                                media_key_timestamp = GetAndroidTime(ms.Media.MediaUrlDate),
                                width = (int)ms.Media.Latitude,
                                height = (int)ms.Media.Longitude,
                                has_streaming_sidecar = 1,
                                gif_attribution = ms.MessageType == MessageType.MessageTypeGif ? 1 : 0,
                                thumbnail_height_width_ratio = (float)(ms.Media.Longitude / ms.Media.Latitude),
                                direct_path = ms.Media.DirectPath,
                                first_scan_length = 0,
                                message_url = ms.Media.MediaUrl,
                                mime_type = ms.Media.MimeType,
                                file_length = ms.Media.FileSize,
                                media_name = ms.MessageType == MessageType.MessageTypeVContact ? ms.Media?.VCardName : ms.MessageType == MessageType.MessageTypeVWLink ? ms.Media?.MediaHash : ms.Media?.MediaName,
                                file_hash = ms.Media.MediaHash,
                                media_duration = ms.Media?.MediaDuration,
                                page_count = ms.Media?.MimeType == "application/pdf" ? 1 : 0,
                                is_animated_sticker = ms.MessageType == MessageType.MessageTypeSticker ? 1 : 0

                            };
                        }

                        _whatsAppDb.InsertMessageMedia(message_Media);
                        #endregion
                    }
                    // Reported for every message that was not skipped. For example, chat share 20
                    // and the 3rd of 6 messages give 20 * 0.5 = 10.
                    TransferProgress?.Invoke(totalprogress * cp, ms.Media != null ? ms.Media.MediaName : ms.Text);
                });
                #endregion
                TransferProgress?.Invoke(totalprogress, p.ChatAccount);
                // Runs after the chat's messages so it gets the last inserted message row id, or
                // -1 when none was inserted.
                _whatsAppDb.UpdateChatList(chat_id, messageid);
                Trace.TraceInformation($"Insert WhatsApp To Android Chat List Success,chat_id={chat_id}");
            });
            #endregion

            _whatsAppDb.CreateTrigger();

            _whatsAppDb.CommitTran();
            // Runs after the commit, once all rows have been written.
            _whatsAppDb.CheckPoint();
            return true;
        }

        /// <summary>
        /// Insert Data
        /// </summary>
        /// <returns></returns>
        public bool InsertCallDb()
        {
            _whatsAppDb.BeginTran();
            _whatsAppDb.ClearTrigger();
            #region Call

            var currentprogress = 0d;
            // Each call_log is inserted as given, and no TransferProgress event is raised for
            // calls.
            _sourceCallData.ForEach(i =>
            {
                var totalprogress = (++currentprogress) / _sourceCallData.Count;
                _whatsAppDb.InsertCall(i);
            });
            #endregion
            _whatsAppDb.CreateTrigger();
            _whatsAppDb.CommitTran();
            _whatsAppDb.CheckPoint();
            return true;
        }


        /// <summary>
        /// Copy Attachment Files
        /// </summary>
        /// <returns></returns>
        public List<WAMedia> CopyAttachments(string sourcePath)
        {
            var result = new List<WAMedia>();

            // Handles only messages with a non-empty MediaLocalPath. For each one, the source file
            // under sourcePath is copied to the matching Android path under _targetPath. The
            // returned list holds the media of every message whose source file exists, including
            // those whose target was already present and not copied again.
            _sourceData.ForEach(chat =>
            {
                chat.Messages.ForEach(message =>
                {
                    if (message.Media != null)
                    {
                        // source path, remove head "/"
                        var iosMediaPath = message.Media.MediaLocalPath;
                        if (string.IsNullOrEmpty(iosMediaPath))
                        {
                            return;
                        }
                        if (iosMediaPath.StartsWith("\\") || iosMediaPath.StartsWith("/"))
                        {
                            // A leading separator is removed because Path.Combine would return a
                            // rooted second argument on its own and drop sourcePath.
                            iosMediaPath = iosMediaPath.Substring(1);
                        }
                        var iosPath = Path.Combine(sourcePath, iosMediaPath);

                        // target path, remove head "/"
                        var dicMediaPath = message.Media.MediaLocalPath;
                        if (dicMediaPath.StartsWith("\\") || dicMediaPath.StartsWith("/"))
                        {
                            dicMediaPath = dicMediaPath.Substring(1);
                        }

                        // The target keeps only the path from "Media" onward, and it throws if
                        // "Media" is absent. For example, "/Library/Media/x/1.jpg" is written to
                        // _targetPath\Media\x\1.jpg.
                        var androidPath = Path.Combine(_targetPath, dicMediaPath.Substring(dicMediaPath.IndexOf("Media")));
                        // Skips any path that resolves outside its root, for example through ".."
                        // parts.
                        if (!IsInsideFolder(sourcePath, iosPath) || !IsInsideFolder(_targetPath, androidPath))
                        {
                            return;
                        }
                        // Create if directory not exist
                        if (!Directory.Exists(Path.GetDirectoryName(androidPath)))
                        {
                            // The folder is created before the source is checked, so it may be
                            // created even when the source file is missing.
                            Directory.CreateDirectory(Path.GetDirectoryName(androidPath));
                        }

                        if (File.Exists(iosPath))
                        {
                            // An existing target is left untouched, so the overwrite flag in the
                            // copy never comes into play.
                            if (!File.Exists(androidPath))
                            {
                                File.Copy(iosPath, androidPath, true);
                            }

                            result.Add(message.Media);
                        }
                    }
                });
            });
            return result;
        }

        #region private function

        private static bool IsInsideFolder(string basePath, string path)
        {
            // An empty base resolves to the current directory. A trailing separator is added so
            // "C:\out" does not match "C:\output\f". Paths are compared case-insensitively after
            // both are made full paths.
            var root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private byte[] GetAndroidContacts(WAMessage ms)
        {
            return new HttpWhatsApp(_ipAndPort).GetJavaArrayListContacts(ms.Media.VCardString.Split(new string[] { "_$!<VCard-Separator>!$_" }, StringSplitOptions.RemoveEmptyEntries));
        }

        private byte[] GetAndroidClass(WAMessage ms)
        {
            // Messages without media get a null thumb_image.
            if (ms.Media == null)
            {
                return null;
            }

            MediaData mediaData = new MediaData()
            {
                autodownloadRetryEnabled = false,
                directPath = ms.Media.DirectPath,
                mediaKeyBase64 = ms.Media.MediaKey,
                filePath = String.IsNullOrEmpty(ms.Media.MediaLocalPath) ? null : ms.Media.MediaLocalPath,
                fileSize = ms.Media.FileSize,
                gifAttribution = ms.MessageType == MessageType.MessageTypeGif ? 1 : 0,
                hasStreamingSidecar = false,
                height = (int)ms.Media.Latitude,
                width = (int)ms.Media.Longitude,
                hmacKeyBase64 = ms.Media.MediaKey,
                cipherKeyBase64 = ms.Media.MediaKey,
                mediaJobUuid = String.IsNullOrEmpty(ms.Media.MediaLocalPath) ? null : Path.GetFileNameWithoutExtension(ms.Media.MediaLocalPath),
                mediaKeyTimestampMs = GetAndroidTime(ms.Media.MediaUrlDate),

                showDownloadedBytes = false,
                thumbnailHeightWidthRatio = (float)(ms.Media.Longitude / ms.Media.Latitude),
                transcoded = true,
                transferred = true
            };

            // The filled MediaData is sent to HttpWhatsApp, and the byte array it returns is
            // stored as the message's thumb_image.
            return new HttpWhatsApp(_ipAndPort).GetJavaMediaDataBean(mediaData);
        }

        /// <summary>
        /// Builds a relative Android media path from the message type, inserting "Sent/" for
        /// outgoing files. For example, an outgoing image "a.jpg" gives "Media/WhatsApp
        /// Images/Sent/a.jpg".
        /// </summary>
        private string GetAndroidPath(bool fromMe, string mimeType, MessageType messageType, string iOSToAndroidPath)
        {
            switch (messageType)
            {
                case MessageType.MessageTypeImage:
                    return $"Media/WhatsApp Images/{(fromMe ? "Sent/" : "")}{iOSToAndroidPath}";
                case MessageType.MessageTypeGif:
                    return $"Media/WhatsApp Animated Gifs/{(fromMe ? "Sent/" : "")}{iOSToAndroidPath}";
                case MessageType.MessageTypeVoice:
                    // Only this exact MIME string is sent to Voice Notes, and any other voice
                    // format goes to WhatsApp Audio.
                    if (mimeType == "audio/ogg; codecs=opus")
                    {
                        return $"Media/WhatsApp Voice Notes/{(fromMe ? "Sent/" : "")}{iOSToAndroidPath}";
                    }
                    else
                    {
                        return $"Media/WhatsApp Audio/{(fromMe ? "Sent/" : "")}{iOSToAndroidPath}";
                    }

                case MessageType.MessageTypeMedia:
                    // A null mimeType throws here. Audio MIME types go to Audio and everything
                    // else to Documents.
                    if (mimeType.StartsWith("audio"))
                    {
                        return $"Media/WhatsApp Audio/{(fromMe ? "Sent/" : "")}{iOSToAndroidPath}";
                    }
                    else
                    {
                        return $"Media/WhatsApp Documents/{(fromMe ? "Sent/" : "")}{iOSToAndroidPath}";
                    }
                case MessageType.MessageTypeSticker:
                    return $"Media/WhatsApp Stickers/{(fromMe ? "Sent/" : "")}{iOSToAndroidPath}";
                case MessageType.MessageTypeVideo:
                    return $"Media/WhatsApp Video/{(fromMe ? "Sent/" : "")}{iOSToAndroidPath}";
                default:
                    return $"Media/WhatsApp Documents/{(fromMe ? "Sent/" : "")}{iOSToAndroidPath}";
            }
        }
        private long GetMessageType(MessageType messageType)
        {
            // Types not listed, such as plain text, keep 0, and emoji gets -1.
            var mediaWaType = 0L;
            switch (messageType)
            {
                case MessageType.MessageTypeMedia: mediaWaType = 9; break;
                case MessageType.MessageTypeImage: mediaWaType = 1; break;
                case MessageType.MessageTypeSticker: mediaWaType = 20; break;
                case MessageType.MessageTypeVideo: mediaWaType = 3; break;
                case MessageType.MessageTypeGif: mediaWaType = 13; break;
                case MessageType.MessageTypeVContact: mediaWaType = 4; break;
                case MessageType.MessageTypeVCard: mediaWaType = 14; break;
                case MessageType.MessageTypeVoice: mediaWaType = 2; break;
                case MessageType.MessageTypeVWLink: mediaWaType = 5; break;
                case MessageType.MessageTypeLocation: mediaWaType = 16; break;
                case MessageType.MessageTypeEmoji: mediaWaType = -1; break;
            }
            return mediaWaType;
        }

        private long GetAndroidTime(DateTime createTime)
        {
            // Shifts the 1970 epoch by the hour part of the current local UTC offset, so a local
            // time becomes Unix milliseconds. At UTC+8, a createTime of 1970-01-01 08:00:01 gives
            // 1000.
            DateTime newDate = new DateTime(1970, 1, 1, 0, 0, 0).AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours);
            TimeSpan ts = createTime - newDate;
            return (long)ts.TotalMilliseconds;
        }

        #endregion
    }
}
