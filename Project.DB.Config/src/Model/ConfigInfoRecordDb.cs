/*
 * Reads and writes the MainConfigInfo, CommitDevice and ProductConifginfo tables through SqlSugar,
 * on the database opened from the path given to the DbContext base. CreateTable has to run with
 * the model types before the other calls, since they query the tables it creates. Main records are
 * matched on their id field rather than the Primaryid key, and commit rows on deviceNumber,
 * OrderID and Email. An order is cleared with RemoveOrderInfo for its main rows and
 * DeleteProductTable for its product rows.
 */
using Project.DB.DataAccessBase.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Project.DB.Config.Model
{
    public class ConfigInfoRecordDb : DbContext
    {
        public ConfigInfoRecordDb(string dbPath) : base(dbPath, false)
        {
        }

        public void CreateTable(bool Backup = false, int StringDefaultLength = 50, params Type[] types)
        {
            // Set before InitTables so string columns created now get this length, 50 by default.
            DbCreate.CodeFirst.SetStringDefaultLength(StringDefaultLength);
            DbCreate.DbMaintenance.CreateDatabase();
            if (Backup)
            {
                // BackupTable copies existing rows, up to int.MaxValue of them, before InitTables
                // changes the schema.
                DbCreate.CodeFirst.BackupTable(int.MaxValue).InitTables(types);
            }
            else
            {
                DbCreate.CodeFirst.InitTables(types);
            }
        }

        /// <summary>
        /// A null filter becomes i =&gt; true, so the call returns every row.
        /// </summary>
        public List<MainConfigInfo> GetConfigInfo(Expression<Func<MainConfigInfo, bool>> joinExpression = null)
        {
            List<MainConfigInfo> config = new List<MainConfigInfo>();
            //根据条件查询订单信息
            return Db.Queryable<MainConfigInfo>()
                .Where(joinExpression ?? (i => true))
                .ToList();
        }

        /// <summary>
        /// 检查当前表是否存在
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool CheckTable(Type type)
        {
            // Looks the table up by class name, which matches because these models set no other
            // table name; false skips the cached table list so a table just made by CreateTable is
            // seen.
            return Db.DbMaintenance.IsAnyTable(type.Name, false);
        }
        /// <summary>
        /// 新增订单信息
        /// </summary>
        /// <param name="mainConfigInfo"></param>
        /// <returns></returns>
        public int InsertOrderInfo(MainConfigInfo mainConfigInfo)
        {
            //先查询是否存在
            bool anyresult = Db.Queryable<MainConfigInfo>().Any(j => j.id == mainConfigInfo.id);
            // A match on id, not Primaryid, turns the insert into an update, so the return is then
            // an affected-row count instead of a new key.
            if (anyresult)
            {
                return UpdateOrderColumeInfo(mainConfigInfo);
            }
            return Db.Insertable<MainConfigInfo>(mainConfigInfo).IgnoreColumns(p => p.Primaryid).ExecuteReturnIdentity();
        }

        /// <summary>
        /// 根据主键ID修改
        /// </summary>
        /// <param name="mainConfig"></param>
        /// <returns></returns>
        public int UpdateOrderColumeInfo(MainConfigInfo mainConfig)
        {
            // First throws InvalidOperationException when no row has this id; the loaded row keeps
            // its stored Primaryid for Updateable to match on, and Email, Order_Id, plan_type,
            // created_at, updated_at and register_info keep their stored values because they are
            // not copied below.
            var orderRecordList = GetConfigInfo(j => j.id == mainConfig.id).First();
            orderRecordList.expiration_at = mainConfig.expiration_at;
            orderRecordList.feature = mainConfig.feature;
            orderRecordList.feature_id = mainConfig.feature_id;
            orderRecordList.register_id = mainConfig.register_id;
            orderRecordList.max_bind = mainConfig.max_bind;
            orderRecordList.max_used = mainConfig.max_used;
            orderRecordList.status = mainConfig.status;
            orderRecordList.feature = mainConfig.feature;
            orderRecordList.alreadyBindCount = mainConfig.alreadyBindCount;
            orderRecordList.hasBindCode = mainConfig.hasBindCode;
            orderRecordList.used_device = mainConfig.used_device;
            orderRecordList.error = mainConfig.error;
            orderRecordList.limitFeature = mainConfig.limitFeature;
            Db.Updateable<MainConfigInfo>(orderRecordList).ExecuteCommand();

            return Db.Updateable<MainConfigInfo>(orderRecordList).ExecuteCommand();
        }
        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="mainConfigInfo"></param>
        /// <returns></returns>
        public int updateOrderTable(MainConfigInfo mainConfigInfo)
        {
            // Writes all columns of the row with the argument's Primaryid, so the argument should
            // start from a loaded row or unset columns are overwritten with defaults.
            return Db.Updateable<MainConfigInfo>(mainConfigInfo).ExecuteCommand();
        }

        /// <summary>
        /// 移出当前选中的权限
        /// </summary>
        /// <returns></returns>
        public int RemoveOrderInfo(string OrderID)
        {
            // Removes every main row with this Order_Id and returns how many were deleted.
            return Db.Deleteable<MainConfigInfo>().Where(j => j.Order_Id == OrderID).ExecuteCommand();
        }

        /// <summary>
        /// 删除当前订单的所有子类
        /// </summary>
        /// <param name="orderid"></param>
        /// <returns></returns>
        public int DeleteProductTable(string orderid)
        {
            return Db.Deleteable<ProductConifginfo>().Where(j => j.OrderID == orderid).ExecuteCommand();
        }

        /// <summary>
        /// 查询已提交的设备ID
        /// </summary>
        /// <returns></returns>
        public List<CommitDevice> GetCommitDevices(Expression<Func<CommitDevice, bool>> joinExpression = null)
        {
            List<CommitDevice> commitdevices = new List<CommitDevice>();
            //根据条件查询订单信息
            return Db.Queryable<CommitDevice>()
                .Where(joinExpression ?? (i => true))
                .ToList();

        }

        /// <summary>
        /// 提交信息 成功则写入数据库，记录提交信息
        /// </summary>
        /// <param name="commitDevice"></param>
        /// <returns></returns>
        public int InsertCommitTable(CommitDevice commitDevice)
        {
            //是否已存在数据库中，存在则不添加，返回1
            bool anyresult = Db.Queryable<CommitDevice>().Any(j => j.deviceNumber == commitDevice.deviceNumber && j.OrderID == commitDevice.OrderID && j.Email == commitDevice.Email);
            // registerID is not part of the match, so a repeat submit with a new registerID leaves
            // the stored row as it was.
            if (anyresult)
            {
                return 1;
            }
            // Returns the generated id of the new row.
            return Db.Insertable<CommitDevice>(commitDevice).IgnoreColumns(p => p.id).ExecuteReturnIdentity();
        }
        /// <summary>
        /// 删除已提交的设备
        /// </summary>
        /// <param name="commitDevice"></param>
        /// <returns></returns>
        public int RemoveCommitTable(CommitDevice commitDevice)
        {
            // Matches the same three fields as InsertCommitTable; returns 0 when nothing matched.
            return Db.Deleteable<CommitDevice>().Where(j => j.deviceNumber == commitDevice.deviceNumber && j.OrderID == commitDevice.OrderID && j.Email == commitDevice.Email).ExecuteCommand();

        }

    }
}
