using System;
using System.IO;
using System.Linq;
using Project.BackupRecord.Model;
using Project.DB.Config;
using Project.DB.Config.Model;
using Service.Google.Record;
using Utilities.AppTool;
using Xunit;

namespace Project.Tests.Databases
{
    public class ConfigDbTests
    {
        private static string NewPath() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "Record");

        /// <summary>A backup record whose version cannot be read is listed without one, and the records stay.</summary>
        [Fact]
        public void BackupRecordWithAnUnreadableVersionIsListed()
        {
            string path = Path.Combine(ApplicationTool.GetAPPDATAPath(), "Backup", "BackupInfoRecord"), readable = Guid.NewGuid().ToString(), unreadable = Guid.NewGuid().ToString();
            BackupRecordService.Instance.InsertBackupRecord(new BackupInfoModel { Version = new Version(16, 2), DeviceName = readable });
            TestDb.Insert(path, "BackupInfo", new { VERSION = "16.x", SOURCEDEVICEDISPLAYNAME = unreadable });

            var records = BackupRecordService.Instance.GetBackupRecords();

            Assert.Equal(new Version(16, 2), records.Single(p => p.DeviceName == readable).Version);
            Assert.Null(records.Single(p => p.DeviceName == unreadable).Version);
            Assert.True(File.Exists(path));
        }

        [Fact]
        public void ProductConfigIsWrittenAndReadBack()
        {
            var db = new ProductConifgDb(NewPath());
            Assert.False(db.CheckTable(typeof(ProductConifginfo)));
            db.CreateTable(false, 50, typeof(ProductConifginfo));
            Assert.True(db.CheckTable(typeof(ProductConifginfo)));

            Assert.True(db.InsertOrderInfo(new ProductConifginfo { CurrentFeatrue = "35-001", productID = 7, OrderID = "A", Limit = "1", iSexistOther = true }));
            Assert.True(db.InsertOrderInfo(new ProductConifginfo { CurrentFeatrue = "35-002", productID = 8, OrderID = "A", Limit = "" }));
            // The same feature again overwrites its row, keeping the ID; a null Limit is stored as "".
            Assert.True(db.InsertOrderInfo(new ProductConifginfo { CurrentFeatrue = "35-001", productID = 9, OrderID = "B" }));

            var rows = db.GetConfigInfo();
            Assert.Equal(new[] { "35-001", "35-002" }, rows.Select(r => r.CurrentFeatrue));
            var first = Assert.Single(db.GetConfigInfo(j => j.CurrentFeatrue == "35-001"));
            Assert.Equal((rows[0].ID, 9, "B", "", false), (first.ID, first.productID, first.OrderID, first.Limit, first.iSexistOther));

            Assert.Equal(0, db.UpdateOrderInfo(new ProductConifginfo { CurrentFeatrue = "35-404" }));
            Assert.Equal(1, db.DeleteProduct(9));
            Assert.Empty(db.GetConfigInfo(j => j.productID == 9));
        }

        /// <summary>Orders are keyed by their server id: a known id updates, an unknown one is inserted; commits are deduplicated.</summary>
        [Fact]
        public void OrdersAndCommitsFollowTheirKeys()
        {
            var db = new ConfigInfoRecordDb(NewPath());
            db.CreateTable(false, 0, typeof(MainConfigInfo), typeof(CommitDevice));
            var identity = db.InsertOrderInfo(new MainConfigInfo { id = 3, Order_Id = "o", Email = "e", register_info = "r", status = "active" });
            Assert.Equal(1, db.InsertOrderInfo(new MainConfigInfo { id = 3, Order_Id = "o", status = "expire" }));
            Assert.Equal((identity, "expire", "e"), db.GetConfigInfo().Select(o => (o.Primaryid, o.status, o.Email)).Single());

            var device = new CommitDevice { deviceNumber = "d1", OrderID = "o", Email = "e", registerID = "r" };
            Assert.Equal(1, db.InsertCommitTable(device));
            Assert.Equal(1, db.InsertCommitTable(device));
            Assert.Single(db.GetCommitDevices());
            Assert.Equal(1, db.RemoveCommitTable(device));
            Assert.Empty(db.GetCommitDevices());
        }
    }
}
