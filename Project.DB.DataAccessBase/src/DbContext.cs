/*
 * Wraps a SQLite database opened through SqlSugar, with one client for queries and, when not
 * read-only, a second client configured from entity attributes. ClearTrigger reads each trigger's
 * name and SQL from sqlite_master into _triggerDic and drops it. CreateTrigger replays the stored
 * SQL and empties the dictionary, so it only restores what an earlier ClearTrigger saved.
 * Transaction methods forward to Db, and Dispose closes and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using SqlSugar;

namespace Project.DB.DataAccessBase.Database
{
    public class DbContext : IDisposable
    {
        /// <summary>
        /// Main client, built with InitKeyType.SystemTable, so key information is read from the
        /// database schema.
        /// </summary>
        public SqlSugarClient Db;

        /// <summary>
        /// 创建库的对象
        /// </summary>
        public SqlSugarClient DbCreate;

        /// <summary>
        /// 当前数据库文件的路径
        /// </summary>
        public string DbPath;

        /// <summary>
        /// 前面是否清除过了
        /// </summary>
        private bool isClearTrigger;

        /// <summary>
        /// 附件
        /// </summary>
        public List<string> AttachmentFiles;

        /// <summary>
        /// 触发器表
        /// </summary>
        protected Dictionary<string, string> _triggerDic = new Dictionary<string, string>();

        /// <summary>
        /// Exceptions while building the clients are only traced, so Db or DbCreate can remain null
        /// after construction.
        /// </summary>
        public DbContext(string dbPath, bool isReadOnly = true)
        {
            try
            {
                DbPath = dbPath;
                // The parameter is reused as the connection string while DbPath keeps the raw
                // path, e.g. "a.db" becomes "DataSource=a.db".
                dbPath = "DataSource=" + dbPath;
                Db = new SqlSugarClient(new ConnectionConfig
                {
                    ConnectionString = dbPath,
                    DbType = DbType.Sqlite,
                    IsAutoCloseConnection = true,
                    InitKeyType = InitKeyType.SystemTable,
                    AopEvents = new AopEvents
                    {
                        OnLogExecuting = (sql, p) =>
                        {
                            // Empty hook, so executed SQL is not logged.
                            return;
                        },
                    },
                });
                // DbCreate is built only when isReadOnly is false and stays null otherwise.
                if (!isReadOnly)
                {
                    DbCreate = new SqlSugarClient(new ConnectionConfig
                    {
                        ConnectionString = dbPath,
                        DbType = DbType.Sqlite,
                        IsAutoCloseConnection = true,
                        InitKeyType = InitKeyType.Attribute,
                        AopEvents = new AopEvents
                        {
                            OnLogExecuting = (sql, p) =>
                            {
                                return;
                            },
                        },
                    });
                }
               
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }
        }

        public void ClearTable()
        {
        }

        public void ClearTrigger()
        {
            // Returns early until CreateTrigger resets the flag, so repeated calls neither re-read
            // nor re-drop anything.
            if (isClearTrigger)
            {
                return;
            }
            isClearTrigger = true;
            using (var reader = Db.Ado.GetDataReader("SELECT name,sql FROM sqlite_master where type = 'trigger'"))
            {
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // Indexer assignment, so a repeated name overwrites the earlier entry
                        // instead of throwing.
                        _triggerDic[reader["name"].ToString()] = reader["sql"].ToString();
                    }
                }
            }
            if (_triggerDic.Count > 0)
            {
                foreach (var key in _triggerDic.Keys)
                {
                    try
                    {
                        // Double quotes inside the name are doubled to keep the quoted identifier
                        // valid; a failed drop is traced and the loop moves on.
                        Db.Ado.GetInt("DROP TRIGGER \"" + key.Replace("\"", "\"\"") + "\"");
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceInformation(ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Inserts items one at a time inside one transaction and returns the sum of affected-row
        /// counts; if an insert throws, this method neither commits nor rolls back.
        /// </summary>
        protected int CycleInsert<T>(List<T> list) where T : class, new()
        {
            Db.BeginTran();
            var n = 0;
            foreach (var item in list)
            {
                n += Db.Insertable(item).ExecuteCommand();
            }
            Db.CommitTran();
            return n;
        }

        public void CheckPoint()
        {
            // Asks SQLite to checkpoint the write-ahead log into the main database file.
            Db.Ado.GetScalar("pragma wal_checkpoint ");
        }

        public void BeginTran()
        {
            Db?.BeginTran();
        }

        public void CreateTrigger()
        {
            // The flag is reset first, so ClearTrigger can run again even if some CREATE
            // statements fail.
            isClearTrigger = false;
            if (_triggerDic.Count > 0)
            {
                foreach (var sql in _triggerDic.Values)
                {
                    try
                    {
                        Db.Ado.GetInt(sql);
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceInformation(ex.ToString());
                    }
                }
                // Emptied even when some statements failed, so those triggers are not retried.
                _triggerDic.Clear();
            }
        }

        public void CommitTran()
        {
            Db?.CommitTran();
        }

        public void RollBackTrans()
        {
            Db?.RollbackTran();
        }

        public void Dispose()
        {
            // Null-conditional because the constructor may leave Db null.
            Db?.Close();
            Db?.Dispose();
        }
    }
}
