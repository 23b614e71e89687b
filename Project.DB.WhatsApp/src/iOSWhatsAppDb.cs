/*
 * Reads and writes chat tables laid out like iOS WhatsApp storage (sessions, messages, media
 * items, group info, members and member changes) through SqlSugar's Db from DbContext.
 * GetChatSessionList builds a nested export tree: it loads sessions, then queries each session's
 * group data and messages, then each message's media item. The Get methods return raw rows
 * filtered by one key. Each Insert method first looks for an existing row by a natural key and
 * returns its Z_PK, or else inserts and returns the new identity. The Update methods write those
 * returned keys into link columns such as ZMEDIAITEM and ZLASTMESSAGE.
 */
using Project.DB.DataAccessBase.Database;
using Project.DB.WhatsApp.Entity;
using Project.DB.WhatsApp.Model;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Project.DB.WhatsApp
{
    /// <summary>
    /// 提取iOS WhatsApp相关数据库
    /// </summary>
    public class iOSWhatsAppDb : DbContext
    {
        public iOSWhatsAppDb(string dbPath)
            : base(dbPath, true)
        {

        }

        /// <summary>
        /// 获取导出WhatsApp聊天记录列表
        /// </summary>
        public List<ChatSessionModel> GetChatSessionList()
        {
            // The left join keeps sessions with no matching push-name row, though no push-name
            // column is projected. A session whose ZCONTACTJID matches several push-name rows
            // would appear once per match. Null nullable columns are mapped to 0 so the model
            // fields stay non-null.
            List<ChatSessionModel> chatSessionList = Db.Queryable<ZWACHATSESSION, ZWAPROFILEPUSHNAME>((wc, wp) => new JoinQueryInfos(
                JoinType.Left, wp.ZJID == wc.ZCONTACTJID))
                .Where((wc, wp) => wc.ZSESSIONTYPE != 2)
                .Select((wc, wp) => new ChatSessionModel
                {
                    ZPK = wc.Z_PK,
                    ChatName = wc.ZPARTNERNAME,
                    GroupInfo = wc.ZGROUPINFO == null ? 0 : wc.ZGROUPINFO.Value,
                    LastMsgId = wc.ZLASTMESSAGE == null ? 0 : wc.ZLASTMESSAGE.Value,
                    SessionType = wc.ZSESSIONTYPE == null ? 0 : wc.ZSESSIONTYPE.Value,
                    UnReadCount = wc.ZUNREADCOUNT == null ? 0 : wc.ZUNREADCOUNT.Value,
                    LastMessageDate = Convert.ToDecimal(wc.ZLASTMESSAGEDATE),
                    ContactJid = wc.ZCONTACTJID
                }).ToList();
            // This runs after ToList has materialized the sessions, so every nested lookup below
            // is its own query. That is one query per session for messages and one per
            // media-bearing message, plus two per group session.
            chatSessionList.ForEach(p =>
                {
                    if (p.SessionType != 2)
                    {
                        // Only type-1 sessions get members and group info loaded; for other types
                        // those two properties are left as the model sets them.
                        if (p.SessionType == 1)
                        {
                            p.GroupmemberlList = Db.Queryable<ZWAGROUPMEMBER>().Where(it => it.ZCHATSESSION == p.ZPK).Select(wg =>
                               new GroupMemberModel
                               {
                                   ZPK = wg.Z_PK,
                                   MemberJid = wg.ZMEMBERJID,
                                   IsAdmin = wg.ZISADMIN == null ? 0 : wg.ZISADMIN.Value,
                                   ContactName = wg.ZCONTACTNAME,
                                   ChatSession = wg.ZCHATSESSION == null ? 0 : wg.ZCHATSESSION.Value

                               }).ToList();

                            // Groupinfo is looked up by Z_PK equal to the session's GroupInfo key,
                            // which is 0 when ZGROUPINFO was null. First yields null when no row
                            // matches, which the Insert methods below also rely on.
                            p.Groupinfo = Db.Queryable<ZWAGROUPINFO>().Where(it => it.Z_PK == p.GroupInfo).Select(wg =>
                              new GroupInfoModel
                              {
                                  ChatSession = wg.ZCHATSESSION == null ? 0 : wg.ZCHATSESSION.Value,
                                  PictureId = wg.ZPICTUREID,
                                  PicturePath = wg.ZPICTUREPATH,
                                  CreateGroupDate = Convert.ToDecimal(wg.ZCREATIONDATE),
                                  CreateGroupJid = wg.ZCREATORJID
                              }).First();


                        }


                        //线程消息记录
                        p.MsgModelList = Db.Queryable<ZWAMESSAGE>().Where(it => it.ZCHATSESSION == p.ZPK).Select(wm =>
                            new WAMessageModel
                            {
                                ZPK = wm.Z_PK,
                                ToJID = wm.ZTOJID,
                                MsgText = wm.ZTEXT,
                                FromJID = wm.ZFROMJID,
                                PushName = wm.ZPUSHNAME,
                                StanzaID = wm.ZSTANZAID,
                                IsFromMe = wm.ZISFROMME == null ? 0 : wm.ZISFROMME.Value,
                                GroupMemberID = wm.ZGROUPMEMBER == null ? -1 : wm.ZGROUPMEMBER.Value,
                                MsgType = wm.ZMESSAGETYPE == null ? 0 : wm.ZMESSAGETYPE.Value,
                                MsgStatus = wm.ZMESSAGESTATUS == null ? 0 : wm.ZMESSAGESTATUS.Value,
                                ChatSession = wm.ZCHATSESSION == null ? 0 : wm.ZCHATSESSION.Value,
                                AttachmentItem = wm.ZMEDIAITEM == null ? 0 : wm.ZMEDIAITEM.Value,
                                GroupEventType = wm.ZGROUPEVENTTYPE == null ? 0 : wm.ZGROUPEVENTTYPE.Value,
                                MsgDate = wm.ZSENTDATE ?? wm.ZMESSAGEDATE ?? 0d
                            }).ToList();

                        // In the message projection above, MsgDate prefers ZSENTDATE, falls back
                        // to ZMESSAGEDATE, and ends at 0. A null group member maps to -1, unlike
                        // the other nullable fields, which map to 0.
                        if (p.MsgModelList.Any())
                        {
                            p.MsgModelList.ForEach(q =>
                            {
                                // A null ZMEDIAITEM was mapped to 0, so only messages that point
                                // at a media row trigger a lookup.
                                if (q.AttachmentItem > 0)
                                {
                                    // AttachType is taken from the owning message's MsgType, not
                                    // from the media row itself.
                                    q.MsgAttachMedia = Db.Queryable<ZWAMEDIAITEM>().Where(it => it.Z_PK == q.AttachmentItem).Select(wa =>
                                     new WAmessageAttachModel
                                     {
                                         AttachZpk = wa.Z_PK,
                                         AttachType = q.MsgType,
                                         AttachUrl = wa.ZMEDIAURL,
                                         AttachRemark = wa.ZTITLE,
                                         AttachMsgId = wa.ZMESSAGE == null ? 0 : wa.ZMESSAGE.Value,
                                         AttachVcardName = wa.ZVCARDNAME,
                                         Duration = wa.ZMOVIEDURATION == null ? 0 : wa.ZMOVIEDURATION.Value,
                                         AttachFileSize = wa.ZFILESIZE == null ? 0 : wa.ZFILESIZE.Value,
                                         AttachLatitude = wa.ZLATITUDE == null ? 0 : wa.ZLATITUDE.Value,
                                         AttachLongitude = wa.ZLONGITUDE == null ? 0 : wa.ZLONGITUDE.Value,
                                         AttachVcardString = wa.ZVCARDSTRING,
                                         AttachDevicePath = wa.ZMEDIALOCALPATH,
                                         AttachThumbDevicePath = wa.ZXMPPTHUMBPATH,
                                     }).First();
                                }

                            });
                        }
                    }

                });
            // Each session carries its members, group info, messages and attachments filled in
            // place. Non-group sessions have only messages.
            return chatSessionList;

        }

        /// <summary>
        /// 获取WhatsApp聊天记录列表
        /// </summary>
        public List<ZWACHATSESSION> GetZWACHATSESSIONs()
        {
            // Returns every session row, with no filter and no joins.
            return Db.Queryable<ZWACHATSESSION>().ToList();
        }
        /// <summary>
        /// 获取WhatsApp文件
        /// </summary>
        public List<ZWAMEDIAITEM> GetZWAMEDIAITEMs(long? MediaitemId)
        {
            // A null id returns an empty list without touching the database.
            if (MediaitemId == null)
            {
                return new List<ZWAMEDIAITEM>();
            }
            else
            {
                // Matches on the media key, so the list holds the matching row or is empty.
                return Db.Queryable<ZWAMEDIAITEM>().Where(p => p.Z_PK == MediaitemId).ToList();
            }
        }
        /// <summary>
        /// 获取WhatsApp群组信息
        /// </summary>
        public List<ZWAGROUPINFO> GetZWAGROUPINFOs(long ZCHATSESSION)
        {
            // Filters group info by owning session key, not by its own Z_PK as GetChatSessionList
            // does.
            return Db.Queryable<ZWAGROUPINFO>().Where(p => p.ZCHATSESSION == ZCHATSESSION).ToList();
        }
        /// <summary>
        /// 获取WhatsApp群消息信息
        /// </summary>
        public List<ZWAMESSAGE> GetZWAMESSAGEs(long ZCHATSESSION)
        {
            // Returns every message row of the session unmapped, unlike the projected list built
            // in GetChatSessionList.
            return Db.Queryable<ZWAMESSAGE>().Where(p => p.ZCHATSESSION == ZCHATSESSION).ToList();
        }
        /// <summary>
        /// 获取WhatsApp成员信息
        /// </summary>
        public List<ZWAGROUPMEMBER> GetZWAGROUPMEMBERs(long ZCHATSESSION)
        {
            return Db.Queryable<ZWAGROUPMEMBER>().Where(p => p.ZCHATSESSION == ZCHATSESSION).ToList();
        }
        /// <summary>
        /// 获取WhatsApp群成员信息
        /// </summary>
        public List<ZWAGROUPMEMBERSCHANGE> GetZWAGROUPMEMBERSCHANGEs(string ZGROUPJID)
        {
            // Matches on the group JID string exactly.
            return Db.Queryable<ZWAGROUPMEMBERSCHANGE>().Where(p => p.ZGROUPJID == ZGROUPJID).ToList();
        }
        /// <summary>
        /// 插入WhatsApp通信信息
        /// </summary>
        public int InsertWACHATSESSION(ZWACHATSESSION wACHATSESSION)
        {
            // Deduplicates by contact JID. When a session exists, its key is returned and the
            // passed object is neither written nor updated.
            ZWACHATSESSION zWACHATSESSIONs = Db.Queryable<ZWACHATSESSION>().Where(i => i.ZCONTACTJID == wACHATSESSION.ZCONTACTJID).First();
            if (zWACHATSESSIONs != null)
            {
                return zWACHATSESSIONs.Z_PK;
            }
            // Z_PK is excluded so the database assigns it; ExecuteReturnIdentity returns that new
            // key as an int.
            return Db.Insertable(wACHATSESSION).IgnoreColumns(i => i.Z_PK).ExecuteReturnIdentity();
        }
        /// <summary>
        /// 插入WhatsApp群成员信息
        /// </summary>
        public int InsertWAGROUPMEMBER(ZWAGROUPMEMBER wAGROUPMEMBER)
        {
            // A member counts as existing only when both its JID and its session key match. The
            // same JID in two sessions gives two rows.
            ZWAGROUPMEMBER zWAGROUPMEMBER = Db.Queryable<ZWAGROUPMEMBER>().Where(i => i.ZMEMBERJID == wAGROUPMEMBER.ZMEMBERJID && i.ZCHATSESSION == wAGROUPMEMBER.ZCHATSESSION).First();
            if (zWAGROUPMEMBER != null)
            {
                return zWAGROUPMEMBER.Z_PK;
            }
            return Db.Insertable(wAGROUPMEMBER).IgnoreColumns(i => i.Z_PK).ExecuteReturnIdentity();
        }
        /// <summary>
        /// 插入WhatsApp群信息
        /// </summary>
        public int InsertWAGROUPINFO(ZWAGROUPINFO wAGROUPINFO)
        {
            // Group info is deduplicated by creator JID together with session key.
            ZWAGROUPINFO zWAGROUPINFO = Db.Queryable<ZWAGROUPINFO>().Where(i => i.ZCREATORJID == wAGROUPINFO.ZCREATORJID && i.ZCHATSESSION == wAGROUPINFO.ZCHATSESSION).First();
            if (zWAGROUPINFO != null)
            {
                return zWAGROUPINFO.Z_PK;
            }
            return Db.Insertable(wAGROUPINFO).IgnoreColumns(i => i.Z_PK).ExecuteReturnIdentity();
        }
        /// <summary>
        /// 插入WhatsApp群成员更改信息
        /// </summary>
        public int InsertWAGROUPMEMBERSCHANGE(ZWAGROUPMEMBERSCHANGE wAGROUPMEMBERSCHANGE)
        {
            // A change row matches only when the group JID and the whole ZMEMBERJIDS string are
            // equal. The same members listed in a different order would be inserted again.
            ZWAGROUPMEMBERSCHANGE zWAGROUPMEMBERSCHANGE = Db.Queryable<ZWAGROUPMEMBERSCHANGE>().Where(i => i.ZGROUPJID == wAGROUPMEMBERSCHANGE.ZGROUPJID && i.ZMEMBERJIDS == wAGROUPMEMBERSCHANGE.ZMEMBERJIDS).First();
            if (zWAGROUPMEMBERSCHANGE != null)
            {
                return zWAGROUPMEMBERSCHANGE.Z_PK;
            }
            return Db.Insertable(wAGROUPMEMBERSCHANGE).IgnoreColumns(i => i.Z_PK).ExecuteReturnIdentity();
        }
        /// <summary>
        /// 插入WhatsApp消息
        /// </summary>
        public int InsertWAMESSAGE(ZWAMESSAGE wAMESSAGE)
        {
            // Messages are deduplicated by stanza id alone, regardless of session.
            ZWAMESSAGE zWAMESSAGEs = Db.Queryable<ZWAMESSAGE>().Where(i => i.ZSTANZAID == wAMESSAGE.ZSTANZAID).First();
            if (zWAMESSAGEs != null)
            {
                return zWAMESSAGEs.Z_PK;
            }
            return Db.Insertable(wAMESSAGE).IgnoreColumns(i => i.Z_PK).ExecuteReturnIdentity();
        }
        /// <summary>
        /// 插入WhatsApp文件
        /// </summary>
        public int InsertWAMEDIAITEM(ZWAMEDIAITEM wAMEDIAITEM)
        {
            // Deduplicates by owning message key, so at most one media item is inserted per
            // message.
            ZWAMEDIAITEM zWAMEDIAITEMs = Db.Queryable<ZWAMEDIAITEM>().Where(i => i.ZMESSAGE == wAMEDIAITEM.ZMESSAGE).First();
            if (zWAMEDIAITEMs != null)
            {
                return zWAMEDIAITEMs.Z_PK;
            }
            return Db.Insertable(wAMEDIAITEM).IgnoreColumns(i => i.Z_PK).ExecuteReturnIdentity();
        }
        /// <summary>
        /// 更新WhatsApp通信信息
        /// </summary>
        public int UpdateWAMESSAGE(int mediaitemZPK, long messageZPK)
        {
            // Links a message to its media item by setting ZMEDIAITEM. Returns the affected row
            // count, which is 0 when no message has that key.
            return Db.Updateable<ZWAMESSAGE>().SetColumns(i => new ZWAMESSAGE { ZMEDIAITEM = mediaitemZPK }).Where(i => i.Z_PK == messageZPK).ExecuteCommand();
        }
        /// <summary>
        /// 更新WhatsApp通信信息
        /// </summary>
        public int UpdateWACHATSESSION(int chatsessionZPK, int messageZPK, int groupInfoZPK)
        {
            // Sets both the last-message and group-info links of one session, for example keys
            // returned by InsertWAMESSAGE and InsertWAGROUPINFO.
            return Db.Updateable<ZWACHATSESSION>().SetColumns(i => new ZWACHATSESSION { ZLASTMESSAGE = messageZPK, ZGROUPINFO = groupInfoZPK }).Where(i => i.Z_PK == chatsessionZPK).ExecuteCommand();
        }
        /// <summary>
        /// 更新WhatsApp通信信息
        /// </summary>
        public int UpdateWACHATSESSION(int chatsessionZPK, int messageZPK)
        {
            // Sets only ZLASTMESSAGE, leaving ZGROUPINFO as stored.
            return Db.Updateable<ZWACHATSESSION>().SetColumns(i => new ZWACHATSESSION { ZLASTMESSAGE = messageZPK }).Where(i => i.Z_PK == chatsessionZPK).ExecuteCommand();
        }
    }
}
