/*
 * Recovers deleted call log entries from an Android backup, reading calllog.db or, when that file
 * is absent, contacts2.db. InitNormalDataBase picks the file. QueryDataBaseDelData then has
 * QueryCareTableModel resolve column indexes of the calls table into careColumnArray, careLen and
 * tableDelModels, and hands them to DelDataSingleStand.QueryDelData with GetResultJson as the
 * callback. GetResultJson turns each recovered row into a CallHistoryDALModel by attribute-name
 * mapping, derives its CallingType from Type, and collects it in CallHistoryDelItemList.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using DB.AndroidDataBase;
using DB.AndroidDataBase.InterfaceBase;
using DB.AndroidDataBase.Model.InfomationModel;
using DB.AndroidDataBase.Utility;

namespace DB.AndroidDataBase.AndroidDataBaseDAl
{
    using DB.AndroidDataBase.Model;

    public class CallHistoryDBDAL : AbstractDataBase, IDataBase
    {
        /// <summary>
        /// Appended to by GetResultJson; created on the first callback and never cleared here.
        /// </summary>
        public List<CallHistoryDALModel> CallHistoryDelItemList;
        /// <summary>
        /// Set when InitNormalDataBase falls back to contacts2.db; it stays true on later calls.
        /// </summary>
        private bool isGoogleVersion;
        
        /// <summary>
        /// Returns false when neither calllog.db nor contacts2.db exists under backupPath.
        /// </summary>
        public bool InitNormalDataBase(string backupPath)
        {
            this.dbPath = System.IO.Path.Combine(backupPath, "calllog.db");
            if (!File.Exists(this.dbPath))
            {
                isGoogleVersion = true;
                this.dbPath = System.IO.Path.Combine(backupPath, "contacts2.db");
            }
            if (string.IsNullOrEmpty(this.dbPath) || !File.Exists(this.dbPath))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The result is QueryDelData's own return value, or false when the column lookup fails.
        /// </summary>
        public bool QueryDataBaseDelData()
        {
            Trace.TraceInformation("QueryDataBaseDelData method.start query call deleted datas.");
            bool flag = false;
            if (this.QueryCareTableModel())
            {
                flag = DelDataSingleStand.CreateInstence().QueryDelData(this.dbPath, this.tableName, GetResultJson, this.careColumnArray,this.careLen, true);
            }
            return flag;
        }

        /// <summary>
        /// Uses date and type as the search columns and eight call columns for mapping. Returns
        /// false when the connection cannot be opened or either lookup finds no columns. An
        /// exception is traced and leaves flag at whatever value it had. Once opened, the
        /// connection is closed in every case.
        /// </summary>
        public override bool QueryCareTableModel()
        {
            List<string> careList;
            List<int> list2;
            bool flag = true;

            if (!OpenDBCon(dbPath, true))
            {
                return false;
            }

            try
            {
                careList = new List<string>();
                careList.Add("date");
                careList.Add("type");

                this.tableName = "calls";
                List<TableModel> careModels = QueryTableColumnIndex(careList, tableName);
                if (careModels == null || careModels.Count == 0)
                {
                    flag = false;
                }
                if (flag)
                {
                    list2 = new List<int>();
                    foreach (TableModel model in careModels)
                    {
                        list2.Add(model.Cid);
                    }

                    this.careColumnArray = list2.ToArray();
                    this.careLen = list2.Count;

                    careList = new List<string>();
                    careList.Add("number");
                    careList.Add("date");
                    careList.Add("duration");
                    careList.Add("type");
                    careList.Add("name");
                    careList.Add("city_id");
                    careList.Add("countryiso");
                    careList.Add("geocoded_location");

                    tableDelModels = QueryTableColumnIndex(careList, tableName);
                    if (tableDelModels == null || tableDelModels.Count == 0)
                    {
                        flag = false;
                    }

                }
            }
            catch (Exception exception)
            {
                Trace.TraceWarning("query call log failed:" + exception.ToString());
            }

            CloseDBCon(true);

            return flag;
        }

        /// <summary>
        /// Each non-empty row in the JSON becomes one CallHistoryDALModel. A row whose processing
        /// throws is traced and skipped without stopping the others.
        /// </summary>
        internal void GetResultJson(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString))
            {
                return;
            }

            var productList = new Dictionary<string, List<Column>>();
            productList = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);

            if (productList == null)
            {
                return;
            }

            if (this.CallHistoryDelItemList == null)
            {
                this.CallHistoryDelItemList = new List<CallHistoryDALModel>();
            }

            var queryStandObj = DelDataSingleStand.CreateInstence();
            foreach (string key in productList.Keys)
            {
                List<Column> list = productList[key];
                if (list == null || list.Count == 0)
                {
                    continue;
                }

                //check suspend flag
                CheckSuspendThread();
                if (IsSkip)
                {
                    // A skip request returns at once, keeping the rows added so far.
                    return;
                }
                try
                {
                    var obj = new CallHistoryDALModel();

                    foreach (TableModel column in tableDelModels)
                    {
                        Column singleColumn = list.Find(t => t.columnIndex == column.Cid);

                        if (singleColumn != null)
                        {
                            var objValue = queryStandObj.ConvertColumnHexTextToObject(singleColumn);
                            if (objValue == null)
                            {
                                continue;
                            }

                            //check suspend flag
                            CheckSuspendThread();
                            if (IsSkip)
                            {
                                // A skip request here leaves only the column loop, so the partly
                                // filled object is still flagged and added.
                                break;
                            }

                            properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                            foreach (PropertyInfo p in properties)
                            {
                                object[] os = p.GetCustomAttributes(typeof(PropertyMappingAttribute), true);

                                if (os != null && os.Count() != 0)
                                {
                                    // The first property whose MatchName contains the column name,
                                    // ignoring case, gets the value. Because this is a substring
                                    // test, "date" matches any MatchName containing it. The search
                                    // stops there even if the type check or SetValue fails.
                                    if (!string.IsNullOrEmpty((os[0] as PropertyMappingAttribute).MatchName)
                                                                                    && (os[0] as PropertyMappingAttribute).MatchName.ToLower().Contains(column.Name.ToLower()))
                                    {
                                        try
                                        {
                                            //check property type is equal Column's type
                                            if (queryStandObj.CheckPropertyTypeIsEqual(p, objValue))
                                            {
                                                if (p.PropertyType.Name.ToLower() == "string")
                                                {
                                                    objValue = CommonTool.FilterTextContent(objValue.ToString());
                                                }
                                                p.SetValue(obj, objValue, null);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        break;
                                    }
                                }
                            }

                        }
                    }

                    // Runs after mapping because it reads the Type property filled above.
                    GetCallingHistroyFlags(obj);

                    if (string.IsNullOrEmpty(obj.Name))
                    {
                        // With no name recovered, the Address value is used as the name so the
                        // entry still has a label.
                        obj.Name = obj.Address;
                    }

                    this.CallHistoryDelItemList.Add(obj);
                }
                catch (Exception exception)
                {
                    Trace.TraceWarning("Get contact object failed.Message:" + exception.ToString());
                }
                

            }
        }

        /// <summary>
        /// Maps Type values 1 to 6 onto CallingFlags; for example, Type 3 becomes MissedCall. Any
        /// other value, including 0, leaves CallingType unchanged.
        /// </summary>
        private void GetCallingHistroyFlags(CallHistoryDALModel callItem)
        {
            switch ((int)callItem.Type)
            {
                case 1:
                    callItem.CallingType = CallingFlags.IncomingCall;
                    break;
                case 2:
                    callItem.CallingType = CallingFlags.OutgoingCall;
                    break;
                case 3:
                    callItem.CallingType = CallingFlags.MissedCall;
                    break;
                case 4:
                    callItem.CallingType = CallingFlags.VoiceCall;
                    break;
                case 5:
                    callItem.CallingType = CallingFlags.CanceledCall;
                    break;
                case 6:
                    callItem.CallingType = CallingFlags.CallBlock;
                    break;
            }
        }

    }

}
