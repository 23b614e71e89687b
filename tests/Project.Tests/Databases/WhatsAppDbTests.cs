using System;
using System.IO;
using System.Linq;
using Project.DB.WhatsApp;
using Project.DB.WhatsApp.AndroidEntity;
using Project.DB.WhatsApp.Entity;
using Xunit;

namespace Project.Tests.Databases
{
    public class WhatsAppDbTests
    {
        [Fact]
        public void AndroidMsgstoreIsReadIntoChatsAndMessages()
        {
            var path = TestDb.Create(typeof(jid), typeof(chat), typeof(messages));
            TestDb.Insert(path, "jid", new { _id = 1, user = "4915", raw_string = "4915@s.whatsapp.net" });
            TestDb.Insert(path, "jid", new { _id = 2, user = "g1", raw_string = "g1@g.us" });
            TestDb.Insert(path, "chat", new { _id = 10, jid_row_id = 1, hidden = 0 });
            TestDb.Insert(path, "chat", new { _id = 11, jid_row_id = 2, hidden = 1 });
            TestDb.Insert(path, "messages", new { key_remote_jid = "4915@s.whatsapp.net", key_from_me = 1, key_id = "k1", data = "hello", timestamp = 1000, thumb_image = new byte[] { 1, 2 } });
            TestDb.Insert(path, "messages", new { key_remote_jid = "4915@s.whatsapp.net", key_from_me = 0, key_id = "k2", data = "hi back", timestamp = 2000 });
            TestDb.Insert(path, "messages", new { key_remote_jid = "g1@g.us", key_from_me = 0, key_id = "k3", data = "group", timestamp = 3000 });

            using (var db = new AndroidWhatsAppDb(path))
            {
                Assert.Equal(10, Assert.Single(db.GetChat_Sessions("4915@s.whatsapp.net"))._id);
                Assert.Empty(db.GetChat_Sessions("g1@g.us"));
                var messages = db.GetMessages("4915@s.whatsapp.net");
                Assert.Equal(new[] { "hello", "hi back" }, messages.Select(m => m.data));
                Assert.Equal(new[] { true, false }, messages.Select(m => m.key_from_me));
                Assert.Equal(new byte[] { 1, 2 }, messages[0].thumb_image);
            }
        }

        [Fact]
        public void IosChatStorageIsReadIntoSessionsWithMessagesMembersAndMedia()
        {
            var path = TestDb.Create(typeof(ZWACHATSESSION), typeof(ZWAPROFILEPUSHNAME), typeof(ZWAGROUPMEMBER), typeof(ZWAGROUPINFO), typeof(ZWAMESSAGE), typeof(ZWAMEDIAITEM));
            TestDb.Insert(path, "ZWACHATSESSION", new { Z_PK = 1, ZSESSIONTYPE = 0, ZCONTACTJID = "4915@s.whatsapp.net", ZPARTNERNAME = "Anna", ZLASTMESSAGEDATE = 700000000.5 });
            TestDb.Insert(path, "ZWACHATSESSION", new { Z_PK = 2, ZSESSIONTYPE = 1, ZGROUPINFO = 5, ZCONTACTJID = "g1@g.us", ZPARTNERNAME = "Team" });
            TestDb.Insert(path, "ZWACHATSESSION", new { Z_PK = 3, ZSESSIONTYPE = 2, ZCONTACTJID = "status@broadcast" });
            TestDb.Insert(path, "ZWAGROUPINFO", new { Z_PK = 5, ZCHATSESSION = 2, ZCREATORJID = "4915@s.whatsapp.net" });
            TestDb.Insert(path, "ZWAGROUPMEMBER", new { Z_PK = 7, ZCHATSESSION = 2, ZMEMBERJID = "4915@s.whatsapp.net", ZISADMIN = 1 });
            TestDb.Insert(path, "ZWAMESSAGE", new { Z_PK = 20, ZCHATSESSION = 1, ZISFROMME = 1, ZTEXT = "hi", ZMESSAGEDATE = 700000000.0 });
            TestDb.Insert(path, "ZWAMESSAGE", new { Z_PK = 21, ZCHATSESSION = 1, ZMESSAGETYPE = 1, ZMEDIAITEM = 30, ZMESSAGEDATE = 700000001.0 });
            TestDb.Insert(path, "ZWAMEDIAITEM", new { Z_PK = 30, ZMESSAGE = 21, ZTITLE = "photo", ZMEDIALOCALPATH = "Media/a.jpg" });

            using (var db = new iOSWhatsAppDb(path))
            {
                var sessions = db.GetChatSessionList();
                Assert.Equal(new[] { "Anna", "Team" }, sessions.Select(s => s.ChatName));
                var anna = sessions[0];
                Assert.Equal(700000000.5m, anna.LastMessageDate);
                Assert.Equal(new[] { "hi", null }, anna.MsgModelList.Select(m => m.MsgText));
                Assert.Equal("Media/a.jpg", anna.MsgModelList[1].MsgAttachMedia.AttachDevicePath);
                Assert.Null(anna.MsgModelList[0].MsgAttachMedia);
                var team = sessions[1];
                Assert.Equal(1, Assert.Single(team.GroupmemberlList).IsAdmin);
                Assert.Equal("4915@s.whatsapp.net", team.Groupinfo.CreateGroupJid);
            }
        }

        /// <summary>A query on a table the file lacks fails; ExistMessage_Media tells first.</summary>
        [Fact]
        public void MissingFileOrTableIsReported()
        {
            var path = TestDb.Create(typeof(chat));
            using (var db = new AndroidWhatsAppDb(path))
            {
                Assert.False(db.ExistMessage_Media());
                Assert.ThrowsAny<Exception>(() => db.GetMessage_Medias());
            }
            using (var db = new AndroidWhatsAppDb(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db")))
            {
                Assert.ThrowsAny<Exception>(() => db.GetChats());
            }
        }

        /// <summary>An empty lookup inserts the row; a second insert with the same key returns the first row's id.</summary>
        [Fact]
        public void InsertsAreDeduplicatedByTheirKey()
        {
            var path = TestDb.Create(typeof(jid), typeof(messages));
            using (var db = new AndroidWhatsAppDb(path))
            {
                Assert.Empty(db.GetJid());
                var first = db.InsertJid(new jid { raw_string = "4915@s.whatsapp.net", user = "4915" });
                Assert.Equal(first, db.InsertJid(new jid { raw_string = "4915@s.whatsapp.net" }));
                Assert.NotEqual(first, db.InsertJid(new jid { raw_string = "4916@s.whatsapp.net" }));
                var message = db.InsertMessage(new messages { key_id = "k1", key_remote_jid = "4915@s.whatsapp.net", data = "x" });
                Assert.Equal(message, db.InsertMessage(new messages { key_id = "k1", data = "other" }));
                Assert.Equal("x", Assert.Single(db.GetMessages()).data);
            }
        }
    }
}
