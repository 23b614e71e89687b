/*
 * Reads and writes an Android WhatsApp message store through SqlSugar, and fills contact details
 * into call records from an iOS contact store. The Android side returns whole tables or rows
 * filtered by a key. Its insert methods first look for an existing row by a natural key and return
 * that row's id instead of adding a duplicate. New rows are inserted with _id left to the
 * database, and the new identity is returned. The joins here link chat and call_log rows to jid
 * rows through jid_row_id, so the ids returned by InsertJid are the values those rows reference.
 */
using Project.DB.DataAccessBase.Database;
using Project.DB.WhatsApp.AndroidEntity;
using Project.DB.WhatsApp.Model;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Project.DB.WhatsApp
{
	public class AndroidWhatsAppDb : DbContext
	{
		public AndroidWhatsAppDb(string dbPath) : base(dbPath, true)
		{

		}

		public List<AndroidEntity.chat> GetChats()
		{
			return Db.Queryable<chat>().ToList();
		}

		/// <summary>
		/// Left-joins chat to jid on jid_row_id and keeps only visible chats (hidden = 0) whose jid
		/// raw_string equals SessionName. The projection copies every chat column, so callers get
		/// plain chat objects. Example: if SessionName matches jid row 7, the result is the
		/// non-hidden chats with jid_row_id 7, or an empty list.
		/// </summary>
		public List<AndroidEntity.chat> GetChat_Sessions(string SessionName)
		{
			return
				Db.Queryable<chat, jid>((cl, j) => new JoinQueryInfos(JoinType.Left, cl.jid_row_id == j._id))
				.Where((cl, j) => cl.hidden == (long)0)
				.Where((cl, j) => j.raw_string == SessionName)
				.Select((cl, j) => new AndroidEntity.chat()
				{
					archived = cl.archived,
					change_number_notified_message_row_id = cl.change_number_notified_message_row_id,
					created_timestamp = cl.created_timestamp,
					display_message_row_id = cl.display_message_row_id,
					ephemeral_expiration = cl.ephemeral_expiration,
					ephemeral_setting_timestamp = cl.ephemeral_setting_timestamp,
					gen = cl.gen,
					hidden = cl.hidden,
					jid_row_id = cl.jid_row_id,
					last_important_message_row_id = cl.last_important_message_row_id,
					last_message_row_id = cl.last_message_row_id,
					last_read_ephemeral_message_row_id = cl.last_read_ephemeral_message_row_id,
					last_read_message_row_id = cl.last_read_message_row_id,
					last_read_receipt_sent_message_row_id = cl.last_read_receipt_sent_message_row_id,
					mod_tag = cl.mod_tag,
					plaintext_disabled = cl.plaintext_disabled,
					show_group_description = cl.show_group_description,
					sort_timestamp = cl.sort_timestamp,
					spam_detection = cl.spam_detection,
					subject = cl.subject,
					unseen_earliest_message_received_time = cl.unseen_earliest_message_received_time,
					unseen_important_message_count = cl.unseen_important_message_count,
					unseen_message_count = cl.unseen_message_count,
					unseen_missed_calls_count = cl.unseen_missed_calls_count,
					unseen_row_count = cl.unseen_row_count,
					vcard_ui_dismissed = cl.vcard_ui_dismissed,
					_id = cl._id
				}).ToList();
		}

		/// <summary>
		/// Upserts by jid_row_id. When a chat for that jid exists, the incoming object is written
		/// over the row with the existing _id and that _id is returned. Otherwise the row is
		/// inserted and its new identity is returned.
		/// </summary>
		public long InsertChat_List(chat chat)
		{
			var exist_chat = Db.Queryable<chat>().Where(i => i.jid_row_id == chat.jid_row_id).First();
			if (exist_chat != null)
			{
				Db.Updateable(chat).Where(j => j._id == exist_chat._id).ExecuteCommand();
				return exist_chat._id;
			}
			return Db.Insertable(chat).IgnoreColumns(i => i._id).ExecuteReturnIdentity();
		}

		/// <summary>
		/// Loads the table list before asking whether a message_media table exists. Callers can use
		/// the answer before querying message_media through GetMessage_Medias or GetMessageMedia.
		/// </summary>
		public bool ExistMessage_Media()
		{
			Db.DbMaintenance.GetTableInfoList(true);
			return Db.DbMaintenance.IsAnyTable("message_media", true);
		}

		public List<message_media> GetMessage_Medias()
		{
			return Db.Queryable<message_media>().ToList();
		}

		public List<call_log> GetCall_Log()
		{
			return Db.Queryable<call_log>().ToList();
		}

		/// <summary>
		/// Returns every call_log row with no session filter, the same result as GetCall_Log.
		/// </summary>
		public List<call_log> Get_Session_Call_Log()
		{
			return Db.Queryable<call_log>().ToList();
		}

		/// <summary>
		/// The column list is written as raw SQL so that thumb_image is read through CAST(... AS
		/// BLOB). Only messages whose key_remote_jid equals the argument are kept.
		/// </summary>
		public List<messages> GetMessages(string key_remote_jid)
		{
			return Db.Queryable<messages>()
				.Select(@" _id    , key_remote_jid    , key_from_me    , key_id    , status    , needs_push    , data    , timestamp    , media_url    , media_mime_type    , media_wa_type     , media_size     , media_name     , media_caption     , media_hash     , media_duration     , origin     , latitude     , longitude     ,CAST(thumb_image AS BLOB) AS thumb_image    , remote_resource     , received_timestamp     , send_timestamp     , receipt_server_timestamp     , receipt_device_timestamp     , read_device_timestamp     , played_device_timestamp     , raw_data     , recipient_count     , participant_hash     , starred     , quoted_row_id     , mentioned_jids     , multicast_id     , edit_version     , media_enc_hash     , payment_transaction_id     , forwarded     , preview_type     , send_count")
				.Where(p => p.key_remote_jid == key_remote_jid)
				.ToList();
		}

		/// <summary>
		/// Same explicit projection as the filtered overload, over every message row.
		/// </summary>
		public List<messages> GetMessages()
		{
			return Db.Queryable<messages>()
				.Select(@" _id    , key_remote_jid    , key_from_me    , key_id    , status    , needs_push    , data    , timestamp    , media_url    , media_mime_type    , media_wa_type     , media_size     , media_name     , media_caption     , media_hash     , media_duration     , origin     , latitude     , longitude     ,CAST(thumb_image AS BLOB) AS thumb_image    , remote_resource     , received_timestamp     , send_timestamp     , receipt_server_timestamp     , receipt_device_timestamp     , read_device_timestamp     , played_device_timestamp     , raw_data     , recipient_count     , participant_hash     , starred     , quoted_row_id     , mentioned_jids     , multicast_id     , edit_version     , media_enc_hash     , payment_transaction_id     , forwarded     , preview_type     , send_count").ToList();
		}

		public List<labeled_messages> GetLabeledMessages()
		{
			return Db.Queryable<labeled_messages>().ToList();
		}

		public List<labels> GetLabels()
		{
			return Db.Queryable<labels>().ToList();
		}

		public List<jid> GetJid()
		{
			return Db.Queryable<jid>().ToList();
		}

		/// <summary>
		/// The list holds the jid with this _id, or is empty when there is none.
		/// </summary>
		public List<jid> GetJid(long jid)
		{
			return Db.Queryable<jid>().Where(i => i._id == jid).ToList();
		}

		public List<chat> GetChat()
		{
			return Db.Queryable<chat>().ToList();
		}

		/// <summary>
		/// Matches on jid_row_id, not on the chat's own _id.
		/// </summary>
		public List<chat> GetChat(long id)
		{
			return Db.Queryable<chat>().Where(i => i.jid_row_id == id).ToList();
		}

		/// <summary>
		/// Deduplicates on key_id. If a message already has it, that row's _id is returned and the
		/// incoming message is not written. The lookup reuses the full column list with the
		/// thumb_image cast.
		/// </summary>
		public long InsertMessage(messages message)
		{
			var q = Db.Queryable<messages>().Select(@" _id    , key_remote_jid    , key_from_me    , key_id    , status    , needs_push    , data    , timestamp    , media_url    , media_mime_type    , media_wa_type     , media_size     , media_name     , media_caption     , media_hash     , media_duration     , origin     , latitude     , longitude     ,CAST(thumb_image AS BLOB) AS thumb_image    , remote_resource     , received_timestamp     , send_timestamp     , receipt_server_timestamp     , receipt_device_timestamp     , read_device_timestamp     , played_device_timestamp     , raw_data     , recipient_count     , participant_hash     , starred     , quoted_row_id     , mentioned_jids     , multicast_id     , edit_version     , media_enc_hash     , payment_transaction_id     , forwarded     , preview_type     , send_count").Where(i => i.key_id == message.key_id).First();
			if (q != null)
			{
				return q._id;
			}
			return Db.Insertable(message).IgnoreColumns(i => i._id).ExecuteReturnIdentity();
		}

		/// <summary>
		/// Left-joins call_log to jid to build WACall records. Null timestamp, duration and
		/// call_result become 0, and a null video_call becomes false. IsIncoming is true unless
		/// from_me is true, so a null from_me counts as incoming. Example: from_me null, video_call
		/// null, duration 12 gives IsIncoming true, IsVideo false, Duration 12.0.
		/// </summary>
		public List<WACall> GetCalls()
		{
			return Db.Queryable<call_log, jid>((cl, j) => new JoinQueryInfos(JoinType.Left, cl.jid_row_id == j._id))
				.Select((cl, j) => new Model.WACall()
				{
					CallDate = SqlFunc.ToDouble(cl.timestamp ?? 0),
					Duration = SqlFunc.ToDouble(cl.duration ?? 0),
					CallResult = cl.call_result ?? 0,
					IsVideo = cl.video_call ?? false,
					IsIncoming = cl.from_me != true,
					JidString = j.raw_string,
					PhoneNumber = j.user,
					call_id = cl.call_id
				}).ToList();
		}

		/// <summary>
		/// raw_string is the deduplication key. The returned _id is the value chat and call_log
		/// rows hold in jid_row_id, as the joins in this class use it.
		/// </summary>
		public long InsertJid(jid androidJid)
		{
			var q = Db.Queryable<jid>().Where(i => i.raw_string == androidJid.raw_string).First();
			if (q != null)
			{
				return q._id;
			}
			return Db.Insertable(androidJid).IgnoreColumns(i => i._id).ExecuteReturnIdentity();
		}

		public List<AndroidEntity.group_participants> GetGroup_Participants(string key_remote_jid)
		{
			return Db.Queryable<AndroidEntity.group_participants>().Where(p => p.gjid == key_remote_jid).ToList();
		}

		/// <summary>
		/// A participant is treated as unique per pair of group jid and member jid.
		/// </summary>
		public long InsertGroup_Participant(group_participants group_Participants)
		{
			var q = Db.Queryable<group_participants>().Where(i => i.gjid == group_Participants.gjid && i.jid == group_Participants.jid).First();
			if (q != null)
			{
				return q._id;
			}
			return Db.Insertable(group_Participants).IgnoreColumns(i => i._id).ExecuteReturnIdentity();
		}

		public List<AndroidEntity.receipts> GetReceipts()
		{
			return Db.Queryable<receipts>().ToList();
		}

		public List<AndroidEntity.receipts> GetReceipts(string key_id)
		{
			return Db.Queryable<receipts>().Where(p => p.key_id == key_id).ToList();
		}

		/// <summary>
		/// Deduplicates on key_id alone. Once one receipt for a message is stored, later receipts
		/// with the same key_id return the first row's _id and are not inserted.
		/// </summary>
		public long InsertReceipt(receipts receipt)
		{
			var q = Db.Queryable<receipts>().Where(i => i.key_id == receipt.key_id).First();
			if (q != null)
			{
				return q._id;
			}
			return Db.Insertable(receipt).IgnoreColumns(i => i._id).ExecuteReturnIdentity();
		}

		/// <summary>
		/// Sets all seven message pointer columns of the chat with this _id to the same message id.
		/// Returns the affected row count, which is 0 when no chat has that _id.
		/// </summary>
		public int UpdateChatList(long chat_id, long messageid)
		{
			return Db.Updateable<chat>()
				.SetColumns(i => new chat()
				{
					display_message_row_id = messageid,
					last_message_row_id = messageid,
					last_read_message_row_id = messageid,
					last_read_receipt_sent_message_row_id = messageid,
					change_number_notified_message_row_id = messageid,
					last_important_message_row_id = messageid,
					last_read_ephemeral_message_row_id = messageid

				})
				.Where(i => i._id == chat_id)
				.ExecuteCommand();
		}

		/// <summary>
		/// Works like InsertChat_List, but the overwrite is matched by jid_row_id instead of the
		/// existing _id. The existing _id is still returned.
		/// </summary>
		public long InsertChat(chat androidChat)
		{
			var exist_chat = Db.Queryable<chat>().Where(i => i.jid_row_id == androidChat.jid_row_id).First();
			if (exist_chat != null)
			{
				Db.Updateable(androidChat).Where(J => J.jid_row_id == exist_chat.jid_row_id).ExecuteCommand();
				return exist_chat._id;
			}
			return Db.Insertable(androidChat).IgnoreColumns(i => i._id).ExecuteReturnIdentity();
		}

		/// <summary>
		/// A call counts as a duplicate only when both call_id and timestamp match. The same
		/// call_id at another timestamp is inserted as a new row.
		/// </summary>
		public long InsertCall(call_log androidcall)
		{
			var q = Db.Queryable<call_log>().Where(i => i.call_id == androidcall.call_id && i.timestamp == androidcall.timestamp).First();
			if (q != null)
			{
				return q._id;
			}
			return Db.Insertable(androidcall).IgnoreColumns(i => i._id).ExecuteReturnIdentity();
		}

		/// <summary>
		/// Keyed by message_row_id. An existing row returns its message_row_id, not a row id. The
		/// insert ignores no column, so message_row_id is stored as given, and the method returns
		/// the identity the insert reports.
		/// </summary>
		public long InsertMessageMedia(message_media message_Media)
		{
			var q = Db.Queryable<message_media>().Where(i => i.message_row_id == message_Media.message_row_id).First();
			if (q != null)
			{
				return q.message_row_id;
			}
			return Db.Insertable(message_Media).ExecuteReturnIdentity();
		}

		/// <summary>
		/// Returns null when no media row has this message_row_id.
		/// </summary>
		public message_media GetMessageMedia(long id)
		{
			return Db.Queryable<message_media>().Where(i => i.message_row_id == id).First();
		}

		/// <summary>
		/// Sets only display_message_row_id and last_message_row_id, matched by jid_row_id, so
		/// every chat row for that jid is updated. Returns the affected row count.
		/// </summary>
		public long UpdateChat(long messageid, long jid_id)
		{
			return Db.Updateable<chat>()
				.SetColumns(i => new chat()
				{
					display_message_row_id = messageid,
					last_message_row_id = messageid
				})
				.Where(i => i.jid_row_id == jid_id)
				.ExecuteCommand();
		}
	}

	public class iOSWhatsAppContactDb : DbContext
	{
		public iOSWhatsAppContactDb(string dbPath) : base(dbPath, true)
		{
		}
		public void GetCallDetails(List<WACallModel> calls)
		{
			// Collects the distinct JidContact values of the calls and loads, in one IN query, the
			// address-book contacts whose ZWHATSAPPID is among them. Example: calls with jids A,
			// A, B give the key array {A, B}.
			var nums = Db.Queryable<Entity.Contact.ZWAADDRESSBOOKCONTACT>().In(it => it.ZWHATSAPPID, calls.GroupBy(p => p.JidContact).ToList().Select(p => p.Key).ToArray()).ToList();
			nums.ForEach(p =>
			{
				// All calls for the same WhatsApp id get the same name and phone number, matched
				// with case-sensitive Equals; a call with a null JidContact is skipped here.
				var itm = calls.FindAll(q => string.Equals(q.JidContact, p.ZWHATSAPPID));
				if (itm != null && itm.Any())
				{
					itm.ForEach(q =>
					{
						// If two contacts share a ZWHATSAPPID, the later one in nums overwrites
						// the name and number set by the earlier one.
						q.FullName = p.ZFULLNAME;
						q.PhoneNumber = p.ZPHONENUMBER;
					});
				}
			});
		}
	}
}
