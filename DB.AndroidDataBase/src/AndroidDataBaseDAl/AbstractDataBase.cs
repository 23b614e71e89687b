/*
 * Reads rows from an SQLite file for subclasses through the shared dbConnection field. OpenDBCon
 * and CloseDBCon create and drop that connection. CheckTableExist, QueryTableColumnIndex and
 * CreateCareColumn need it already open, while QueryTableColumnNames and Query<T> open it from a
 * path and close it in a finally block. Query<T> gets the table's lowercased columns from
 * QueryTableColumnNames and keeps the PropertyMapping names found among them. It then selects
 * those columns and copies each non-NULL value into a new T per row. IsSuspend and autoReset let a
 * worker pause in CheckSuspendThread until ResetThread signals it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using DB.AndroidDataBase.Model;

namespace DB.AndroidDataBase.AndroidDataBaseDAl
{
    public abstract class AbstractDataBase
    {
        /// <summary>
        /// OpenDBCon, QueryTableColumnNames and Query&lt;T&gt; each take their own dbPath
        /// parameter, which hides this field inside them.
        /// </summary>
        protected string dbPath = "";

        protected string journalPath = "";

        /// <summary>
        /// Read by CreateCareColumn; the other methods take a tableName parameter instead.
        /// </summary>
        protected string tableName = "";

        protected PropertyInfo[] properties;

        /// <summary>
        /// Shared by every method here. OpenDBCon assigns it, and CloseDBCon sets it to null, which
        /// QueryTableColumnNames and Query&lt;T&gt; do on their way out. CheckTableExist,
        /// QueryTableColumnIndex and CreateCareColumn only read it and do nothing useful when it is
        /// null.
        /// </summary>
        protected SQLiteConnection dbConnection;

        /// <summary>
        /// Holds the cid positions of the columns named to CreateCareColumn, in table order. After
        /// a successful call careLen equals its length, and both fields keep their old values when
        /// that call returns false.
        /// </summary>
        protected int[] careColumnArray;

        protected int careLen;
        protected List<TableModel> tableDelModels;

        private bool _isSkip = false;
        public bool IsSkip {
            get { return _isSkip; }
            set { _isSkip = value; }
        }

        /// <summary>
        /// While true, CheckSuspendThread blocks its caller. ResetThread does not clear it, so a
        /// thread that checks again while it is still true waits again.
        /// </summary>
        public bool IsSuspend = false;
        /// <summary>
        /// Starts unsignaled. An AutoResetEvent releases one waiter per Set and then resets itself;
        /// a Set made while no thread waits stays pending, so the next WaitOne returns at once.
        /// </summary>
        public AutoResetEvent autoReset = new AutoResetEvent(false);

        public void ResetThread()
        {
            if (autoReset != null)
            {
                autoReset.Set();
            }
        }
        /// <summary>
        /// Returns immediately when IsSuspend is false; otherwise it waits with no timeout until
        /// ResetThread signals.
        /// </summary>
        public void CheckSuspendThread() {
            if (IsSuspend && autoReset != null)
            {
                autoReset.WaitOne();
            }
        }

        public abstract bool QueryCareTableModel();

        /// <summary>
        /// Wraps the name in double quotes and doubles any quote inside it, so my"t becomes "my""t"
        /// and is read as one identifier. A null name becomes just two quote marks.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Returns false without touching dbConnection when the path is empty or the file does not
        /// exist.
        /// </summary>
        protected bool OpenDBCon(string dbPath, bool isCurrent = true)
        {
            bool isOpen = false;
            if (string.IsNullOrEmpty(dbPath))
            {
                return false;
            }
            if (!File.Exists(dbPath))
            {
                return false;
            }
            try
            {
                //1 : Open Database
                dbConnection = new SQLiteConnection(@"Data Source=" + dbPath + ";Version=3;");
                // Anything thrown while building or opening the connection lands in the catch,
                // which logs the path, disposes and nulls the field, and reports false.
                dbConnection.Open();
                isOpen = true;
            }
            catch
            {
                System.Diagnostics.Trace.TraceWarning("Open Database Is Error.DataBase Path:" + dbPath);
                dbConnection.Dispose();
                dbConnection = null;
                isOpen = false;
            }
            return isOpen;
        }

        /// <summary>
        /// Does nothing when no connection is held; an error while closing is only traced, never
        /// rethrown.
        /// </summary>
        protected void CloseDBCon(bool isCurrent = true)
        {
            try
            {
                if (dbConnection != null)
                {
                    dbConnection.Close();
                    dbConnection.Dispose();
                    dbConnection = null;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning(string.Format("Close database failed.isCurrent:{0},Message{1},Stack:{2}", isCurrent, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Does not open a connection itself; returns false when none is held or the query throws.
        /// </summary>
        protected bool CheckTableExist(string tableName)
        {
            if (dbConnection == null)
            {
                return false;
            }
            bool flag = false;
            try
            {
                // LIKE with % on both sides matches any table whose name contains the argument,
                // and SQLite's LIKE ignores ASCII case. Asking for "sms" therefore also succeeds
                // for a table named "SMS_backup", and an underscore in the argument matches any
                // single character.
                StringBuilder sbTabbleExist = new StringBuilder("SELECT tbl_name FROM sqlite_master WHERE type='table' and tbl_name like @tableName");
                using (SQLiteCommand qCommand = new SQLiteCommand(sbTabbleExist.ToString(), dbConnection))
                {
                    qCommand.Parameters.AddWithValue("@tableName", "%" + tableName + "%");
                    // ExecuteScalar yields null when no row matches, so any one matching table
                    // counts as existing.
                    if (qCommand.ExecuteScalar() != null)
                    {
                        flag = true;
                    }
                    else
                    {
                        System.Diagnostics.Trace.TraceWarning(string.Format("Check {0} Table Exist:{1}", tableName, flag));
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning(tableName + "table error!Message:" + ex.ToString());

            }
            return flag;
        }

        /// <summary>
        /// Uses the connection already held. It returns null for a null or empty name list, but an
        /// empty list when nothing matches, no connection is held, or reading fails.
        /// </summary>
        protected List<TableModel> QueryTableColumnIndex(List<string> ColumnNames, string tableName)
        {
            if (ColumnNames == null || ColumnNames.Count == 0)
            {
                return null;
            }
            List<TableModel> tableModels = new List<TableModel>();
            string commandText = "PRAGMA table_info (" + QuoteIdentifier(tableName) + ")";
            try
            {
                if (dbConnection != null)
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(commandText, dbConnection))
                    {
                        using (SQLiteDataReader sqReader = cmd.ExecuteReader())
                        {
                            while (sqReader.Read())
                            {
                                //Column name
                                string cname = sqReader["name"] != DBNull.Value ? sqReader["name"].ToString().ToLower() : "";
                                // Both sides are lowercased, so asking for "Body" keeps the table
                                // column "body" with its cid. Results follow table order, not list
                                // order, and a name given twice still adds its column once. A null
                                // entry in ColumnNames can throw inside the lambda, which ends the
                                // read in the catch with only the columns collected so far.
                                if (!string.IsNullOrEmpty(cname) && !string.IsNullOrEmpty(ColumnNames.Find(c => c.ToLower() == cname)))
                                {
                                    TableModel tbModel = new TableModel();
                                    //Column id
                                    tbModel.Cid = sqReader["cid"] != DBNull.Value ? Convert.ToInt32(sqReader["cid"]) : 0;
                                    //Column name
                                    tbModel.Name = cname;
                                    //Column type
                                    tbModel.Type = sqReader["type"] != DBNull.Value ? sqReader["type"].ToString() : "";
                                    tableModels.Add(tbModel);
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning("Get" + tableName + " table info failed.Message:" + ex.ToString());

            }
            return tableModels;
        }

        /// <summary>
        /// Opens its own connection from dbPath and closes it in finally, so dbConnection is closed
        /// and null on return whatever it held before. The result holds every column name
        /// lowercased, or is empty when the file cannot be opened or reading fails.
        /// </summary>
        protected List<string> QueryTableColumnNames(string dbPath, string tableName)
        {
            List<string> cidNames = new List<string>();
            string commandText = "PRAGMA table_info (" + QuoteIdentifier(tableName) + ")";
            try
            {
                OpenDBCon(dbPath);
                if (dbConnection != null)
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(commandText, dbConnection))
                    {
                        using (SQLiteDataReader sqReader = cmd.ExecuteReader())
                        {
                            while (sqReader.Read())
                            {
                                string name = sqReader["name"] != DBNull.Value ? sqReader["name"].ToString().ToLower() : "";
                                if (!string.IsNullOrEmpty(name))
                                {
                                    cidNames.Add(name);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning("Get" + tableName + " table info failed.Message:" + ex.ToString());

            }
            finally {
                CloseDBCon();
            }
            return cidNames;
        }

        /// <summary>
        /// Only public instance properties whose first PropertyMapping attribute has a non-empty
        /// MatchName take part, and only when that MatchName equals a column name exactly. Because
        /// column names arrive lowercased, a MatchName with capitals or a comma-separated list does
        /// not match an ordinary column, and that property keeps its default.
        /// </summary>
        internal List<T> Query<T>(string dbPath, string tableName) where T : new()
        {
            List<T> resultModels = new List<T>();
            PropertyInfo[] pInfos = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            List<string> dbColumns = new List<string>();

            // This call opens and then closes the connection, which is why the connection is
            // opened again below before the SELECT.
            List<string> queryColumnNames = this.QueryTableColumnNames(dbPath, tableName);

            Dictionary<PropertyInfo, string> dicPropertys = new Dictionary<PropertyInfo, string>();

            foreach (var info in pInfos)
            {
                PropertyMappingAttribute[] cAttributes = (PropertyMappingAttribute[])info.GetCustomAttributes(typeof(PropertyMappingAttribute), true);
                if (cAttributes != null && cAttributes.Count() != 0 && !string.IsNullOrEmpty(cAttributes[0].MatchName))
                {
                    dbColumns.Add(cAttributes[0].MatchName);
                    dicPropertys.Add(info, cAttributes[0].MatchName);
                }
            }
            List<string> resultColumnNames = new List<string>();
            foreach (string dbName in dbColumns)
            {
                foreach (var qName in queryColumnNames)
                {
                    // Mapped names form the outer loop, so the SELECT lists columns in property
                    // order. Example: mappings address, type and msg_id against columns _id,
                    // address and type give SELECT address,type FROM "table".
                    if (dbName.Equals(qName))
                    {
                        resultColumnNames.Add(dbName);
                    }
                }
            }
            // With no matching columns this string is empty, the statement fails, and the silent
            // outer catch leaves the result list empty.
            string fileds = string.Join(",", resultColumnNames);
            string commandText = string.Format("SELECT {0} FROM {1}", fileds, QuoteIdentifier(tableName));
            try
            {
                OpenDBCon(dbPath);
                if (dbConnection != null)
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(commandText, dbConnection))
                    {
                        using (SQLiteDataReader sqReader = cmd.ExecuteReader())
                        {
                            while (sqReader.Read())
                            {
                                T model = new T();
                                try
                                {
                                    //0 : Found Column In Model
                                    foreach (var pItem in dicPropertys)
                                    {
                                        if (!resultColumnNames.Contains(pItem.Value))
                                        {
                                            continue;
                                        }
                                        //1 : Get Value From DB
                                        var value = sqReader[pItem.Value];
                                        if (value != DBNull.Value)
                                        {
                                            // SetValue does no conversion, so the reader's value
                                            // type must match the property type; a long property
                                            // takes an Int64 value. A mismatch throws, and the
                                            // inner catch swallows it. The row is still added,
                                            // holding only the values set before the failure. NULL
                                            // columns leave the property at its default.
                                            pItem.Key.SetValue(model, value, null);
                                        }
                                    }
                                }
                                catch (Exception)
                                {

                                }
                                //0 : Add DataModel To List
                                resultModels.Add(model);
                            }
                        }
                    }
                }
            }

            catch (Exception)
            {
            }
            finally {
                CloseDBCon();
            }
            return resultModels;
        }

        /// <summary>
        /// Needs the connection open and tableName set. It turns column names into cid positions:
        /// names "date" and "body" on a table with columns _id, body and date give careColumnArray
        /// [1, 2] and careLen 2. It returns false, leaving both fields unchanged, for an empty list
        /// or when no column matches.
        /// </summary>
        protected bool CreateCareColumn(List<string> careColumn)
        {
            if (careColumn == null || careColumn.Count == 0)
            {
                return false;
            }
            List<TableModel> tbModels = QueryTableColumnIndex(careColumn, tableName);
            if (tbModels == null || tbModels.Count == 0)
            {
                return false;
            }
            List<int> tbIndex = new List<int>();
            foreach (var cdModel in tbModels)
            {
                tbIndex.Add(cdModel.Cid);
            }
            careColumnArray = tbIndex.ToArray();
            careLen = tbIndex.Count;
            return true;
        }

    }
}
