/*
 * Stores ProductConifginfo rows in the SqlSugar database opened from the given path, one row per
 * CurrentFeatrue value. CreateTable builds the tables and CheckTable tests for one by class name.
 * InsertOrderInfo inserts a product or, if its CurrentFeatrue is already stored, rewrites that row
 * through UpdateOrderInfo, reporting failure as false instead of throwing. DeleteProduct removes
 * rows by productID.
 */
using Project.DB.Config.Model;
using Project.DB.DataAccessBase.Database;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;

namespace Project.DB.Config
{
    public class ProductConifgDb : Project.DB.DataAccessBase.Database.DbContext
    {


        public ProductConifgDb(string dbPath) : base(dbPath, false)
        {
        }

        /// <summary>
        /// 创建表
        /// </summary>
        /// <param name="backup">是否备份</param>
        /// <param name="stringDefaultLength"></param>
        /// <param name="types"></param>
        public void CreateTable(bool backup = false, int stringDefaultLength = 50, params Type[] types)
        {
            // Set first so the tables InitTables creates use this string length.
            DbCreate.CodeFirst.SetStringDefaultLength(stringDefaultLength);
            DbCreate.DbMaintenance.CreateDatabase();
            if (backup)
            {
                DbCreate.CodeFirst.BackupTable(int.MaxValue).InitTables(types);
            }
            else
            {
                DbCreate.CodeFirst.InitTables(types);
            }
        }

        /// <summary>
        /// 检查当前表是否存在
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool CheckTable(Type type)
        {
            return Db.DbMaintenance.IsAnyTable(type.Name, false);
        }

        /// <summary>
        /// 查询所有权限订单
        /// </summary>
        /// <returns></returns>
        public List<ProductConifginfo> GetConfigInfo(Expression<Func<ProductConifginfo, bool>> joinExpression = null)
        {
            //根据条件查询订单信息
            return Db.Queryable<ProductConifginfo>()
                .Where(joinExpression ?? (i => true))
                .ToList();
        }

        /// <summary>
        /// 新增订单信息
        /// </summary>
        /// <param name="product"></param>
        /// <returns>是否成功</returns>
        public bool InsertOrderInfo(ProductConifginfo product)
        {
            bool sucessInsert = false;

            try
            {
                //先查询是否存在
                bool anyresult = Db.Queryable<ProductConifginfo>().Any(j => j.CurrentFeatrue == product.CurrentFeatrue);
                // The match is on CurrentFeatrue, not ID, so storing the same feature name for
                // another order overwrites the earlier row's productID, OrderID, Limit and
                // ExpriedTime.
                if (anyresult)
                {
                    UpdateOrderInfo(product);
                }
                else
                {
                    // ID is left to the database; the returned identity is not used.
                    Db.Insertable<ProductConifginfo>(product).IgnoreColumns(p => p.ID).ExecuteReturnIdentity();
                }
                // Set even when UpdateOrderInfo changed no rows, so true means no exception rather
                // than a written row.
                sucessInsert = true;


            }
            catch (Exception ex)
            {
                // Any exception from the query, update or insert ends here: it is logged through
                // Trace and reported as false.
                sucessInsert = false;
                Trace.TraceError("Insert ProductConifginfo DB Is Error: " + ex.Message);
            }
            return sucessInsert;
        }

        /// <summary>
        /// 更新订单信息
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public int UpdateOrderInfo(ProductConifginfo product)
        {
            ProductConifginfo orderinfo = new ProductConifginfo();
            // Reads the whole table and filters in memory; if several rows share the name, the
            // first one returned is updated.
            var orderRecordList = GetConfigInfo().Where(j => j.CurrentFeatrue == product.CurrentFeatrue).FirstOrDefault();
            if (orderRecordList == null)
            {
                // 0 means no row had this CurrentFeatrue.
                return 0;
            }
            orderRecordList.CurrentFeatrue = product.CurrentFeatrue;
            orderRecordList.productID = product.productID;
            orderRecordList.OrderID = product.OrderID;
            // A null Limit is stored as an empty string.
            orderRecordList.Limit = string.IsNullOrEmpty(product.Limit) ? "" : product.Limit;
            orderRecordList.ExpriedTime = product.ExpriedTime;
            orderRecordList.iSexistOther = product.iSexistOther;
            // Updateable matches on the loaded row's ID, so the stored key is kept.
            return Db.Updateable<ProductConifginfo>(orderRecordList).ExecuteCommand();
        }
        public int DeleteProduct(int productiID)
        {
            // Deletes every row with this productID across all orders and returns the count.
            return Db.Deleteable<ProductConifginfo>().Where(j => j.productID == productiID).ExecuteCommand();
        }

    }
}
