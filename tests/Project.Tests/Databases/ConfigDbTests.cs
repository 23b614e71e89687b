using System;
using System.IO;
using System.Linq;
using Project.DB.Config;
using Project.DB.Config.Model;
using Xunit;

namespace Project.Tests.Databases
{
    public class ConfigDbTests
    {
        private static string NewPath() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "Record");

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
