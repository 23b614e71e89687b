/*
 * Recovers calendar events from an Android calendar.db backup and merges them with the events
 * still present in its Events table. InitNormalDataBase must run first to set dbPath.
 * QueryDataBaseDelData then calls QueryCareTableModel, which opens the database, loads the
 * Calendars table into calendarList, and resolves Events column indexes into careColumnArray,
 * careLen and tableDelModels. Those values go to the shared DelDataSingleStand search, which calls
 * GetResultJson back with recovered rows as JSON; each row is mapped onto a CalendarDALModel by
 * attribute name. QueryCalendarData then adds live Events rows that are not already in
 * CalendarDelItemList, so the list holds both kinds.
 */
namespace DB.AndroidDataBase.AndroidDataBaseDAl
{
    using DB.AndroidDataBase;
    using DB.AndroidDataBase.InterfaceBase;
    using DB.AndroidDataBase.Model;
    using DB.AndroidDataBase.Model.InfomationModel;
    using DB.AndroidDataBase.Utility;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public class CalendarDBDAL : AbstractDataBase, IDataBase
    {
        /// <summary>
        /// Filled by GetResultJson and QueryCalendarData. It is null until the first row arrives
        /// and is never cleared here, so repeated queries keep adding to it.
        /// </summary>
        public List<CalendarDALModel> CalendarDelItemList;
        /// <summary>
        /// Calendars rows loaded by GetCalendarTableObject. GetResultJson uses them to attach each
        /// item's calendar by matching Id.
        /// </summary>
        private List<Calendars> calendarList;

        /// <summary>
        /// Only records the path and checks that the file exists; it does not open the database.
        /// Returns false when calendar.db is missing under backupPath.
        /// </summary>
        public bool InitNormalDataBase(string backupPath)
        {
            this.dbPath = System.IO.Path.Combine(backupPath, "calendar.db");
            if (string.IsNullOrEmpty(this.dbPath) || !File.Exists(this.dbPath))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The result depends only on CalendarDelItemList being non-empty after both steps. Live
        /// Events rows alone are enough to return true, even when the column lookup fails or
        /// nothing is recovered.
        /// </summary>
        public bool QueryDataBaseDelData()
        {
            Trace.TraceInformation("QueryDataBaseDelData method.start query calendar deleted datas.");
            if (this.QueryCareTableModel())
            {
                // GetResultJson is passed as the callback that receives recovered rows;
                // careColumnArray and careLen come from the QueryCareTableModel call just made.
                DelDataSingleStand.CreateInstence().QueryDelData(this.dbPath, this.tableName, GetResultJson, this.careColumnArray, this.careLen, true);
            }

            // Runs whether or not the column lookup succeeded.
            this.QueryCalendarData();
            if (this.CalendarDelItemList != null && this.CalendarDelItemList.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads every row of Events and adds it to CalendarDelItemList unless an entry with the
        /// same Summary and StartTime is already there. NULL text becomes an empty string and NULL
        /// numbers become 0. Any exception, including a dtstart or dtend that long.Parse rejects,
        /// is only traced, and rows already added stay in place.
        /// </summary>
        private void QueryCalendarData()
        {
            try
            {
                CalendarDALModel tempModel;
                var sql = "select title,description,calendar_id,dtstart,dtend from Events";

                if (OpenDBCon(dbPath, true))
                {
                    using (var cmd = new SQLiteCommand(sql, dbConnection))
                    {
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var title = reader["title"] != DBNull.Value ? reader["title"].ToString() : "";
                                var desc = reader["description"] != DBNull.Value ? reader["description"].ToString() : "";
                                var calendarID = reader["calendar_id"] != DBNull.Value ? Convert.ToInt32(reader["calendar_id"]) : 0;
                                var dtstart = reader["dtstart"] != DBNull.Value ? long.Parse(reader["dtstart"].ToString()) : 0;
                                var dtend = reader["dtend"] != DBNull.Value ? long.Parse(reader["dtend"].ToString()) : 0;

                                // Example: if a recovered entry has Summary "Lunch" and StartTime
                                // 1000, a live row with title "Lunch" and dtstart 1000 is skipped,
                                // while one with dtstart 2000 is added.
                                if (CalendarDelItemList != null && CalendarDelItemList.Count > 0)
                                {
                                    if (this.CalendarDelItemList.Find(c => c.Summary == title && c.StartTime == dtstart) == null)
                                    {
                                        tempModel = new CalendarDALModel();
                                        tempModel.Summary = title;
                                        tempModel.Description = desc;
                                        tempModel.CalendarId = calendarID;
                                        tempModel.StartTime = dtstart;
                                        tempModel.EndTime = dtend;

                                        this.CalendarDelItemList.Add(tempModel);
                                    }
                                }else
                                {
                                    // A null or empty list is replaced and the row is added
                                    // without the duplicate check, since there is nothing to
                                    // compare against yet.
                                    CalendarDelItemList = new List<CalendarDALModel>();
                                    tempModel = new CalendarDALModel();
                                    tempModel.Summary = title;
                                    tempModel.Description = desc;
                                    tempModel.CalendarId = calendarID;
                                    tempModel.StartTime = dtstart;
                                    tempModel.EndTime = dtend;

                                    this.CalendarDelItemList.Add(tempModel);
                                }

                                
                            }
                        }
                    }
                    base.CloseDBCon(true);
                }
                
            }
            catch (Exception exc)
            {
                Trace.TraceWarning("Query calendar data exception:" + exc.Message);
            }
            
        }

        /// <summary>
        /// Resolves two sets of Events column indexes. calendar_id and dtstart go into
        /// careColumnArray and careLen for the deleted-data search; the six mapped columns go into
        /// tableDelModels for GetResultJson. Returns true only when the connection opens and both
        /// lookups return columns. An exception is traced and leaves flag at the value it had when
        /// thrown.
        /// </summary>
        public override bool QueryCareTableModel()
        {
            List<string> careList;
            List<int> list2;
            bool flag = true;
            if (OpenDBCon(dbPath, true))
            {
                // Runs while the connection opened above is live; GetCalendarTableObject uses
                // dbConnection and does not open it itself.
                this.GetCalendarTableObject();
                try
                {
                    careList = new List<string>();
                    careList.Add("calendar_id");
                    careList.Add("dtstart");

                    // tableName is shared state that QueryDataBaseDelData later passes on to
                    // QueryDelData.
                    this.tableName = "Events";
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
                            // Cid is the column's index in the table, which GetResultJson also
                            // compares against each recovered Column's columnIndex.
                            list2.Add(model.Cid);
                        }

                        this.careColumnArray = list2.ToArray();
                        this.careLen = list2.Count;

                        careList = new List<string>();
                        careList.Add("title");
                        careList.Add("description");
                        careList.Add("calendar_id");
                        careList.Add("allDay");
                        careList.Add("dtstart");
                        careList.Add("dtend");

                        tableDelModels = QueryTableColumnIndex(careList, tableName);
                        if (tableDelModels == null || tableDelModels.Count == 0)
                        {
                            flag = false;
                        }

                    }

                    
                }
                catch (Exception exception)
                {
                    Trace.TraceWarning("query calendar failed:" + exception.ToString());
                }
                // Closed whether or not the lookups succeeded, before the flag is returned.
                base.CloseDBCon(true);
                return flag;
            }
            return false;
        }

        /// <summary>
        /// Callback for DelDataSingleStand.QueryDelData. The JSON maps a row key to that row's
        /// recovered columns, each carrying a column index, a kind and data decoded by
        /// ConvertColumnHexTextToObject. Every non-empty row becomes one CalendarDALModel in
        /// CalendarDelItemList; columns that cannot be decoded leave their properties at their
        /// defaults.
        /// </summary>
        internal void GetResultJson(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString))
            {
                return;
            }

            var productList = new Dictionary<string, List<Column>>();
            DelDataSingleStand queryStandObj = DelDataSingleStand.CreateInstence();
            productList = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);

            if (productList == null)
            {
                return;
            }

            if (this.CalendarDelItemList == null)
            {
                this.CalendarDelItemList = new List<CalendarDALModel>();
            }

            string skipColumnName = "calendar_id";
            // tableDelModels must already have been set by QueryCareTableModel, which runs before
            // the search that calls back here.
            TableModel tempModel = tableDelModels.Find(t => t.Name.ToLower() == skipColumnName);

            int skipColumnIndex = -1;
            if (tempModel != null)
            {
                skipColumnIndex = tempModel.Cid;
            }

            foreach (string key in productList.Keys)
            {
                var list = productList[key];
                if (list == null || list.Count == 0)
                {
                    continue;
                }
                var obj = new CalendarDALModel();

                //check suspend flag
                CheckSuspendThread();
                // When the base class reports a skip request, the loop stops. Rows already added
                // stay in the list, and the trace at the end still runs.
                if (IsSkip)
                {
                    break;
                }

                if (skipColumnIndex >= 0)
                {
                    Column skipColumn = list.Find(t => t.columnIndex == skipColumnIndex);

                    if (skipColumn != null && skipColumn.vKind == VKIND.VINT)
                    {
                        Convert.ToInt32(skipColumn.data, 16);
                    }
                }
                
                // For each wanted column, the row's matching Column is decoded and written to the
                // first public property whose PropertyMappingAttribute.MatchName contains the
                // column name, ignoring case. For instance, a MatchName containing "dtstart"
                // receives the dtstart value. Because this is a substring test, a short column
                // name can match a longer MatchName.
                foreach (TableModel column in tableDelModels)
                {
                    Column singleColumn = list.Find(t => t.columnIndex == column.Cid);

                    if (singleColumn != null)
                    {
                        var objValue = queryStandObj.ConvertColumnHexTextToObject(singleColumn);
                        if (objValue == null)
                        {
                            // A value that cannot be decoded is skipped, leaving that property at
                            // its default.
                            continue;
                        }

                        properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                        foreach (PropertyInfo p in properties)
                        {
                            object[] os = p.GetCustomAttributes(typeof(PropertyMappingAttribute), true);

                            if (os != null && os.Count() != 0)
                            {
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
                                                // String values pass through
                                                // CommonTool.FilterTextContent before being stored.
                                                objValue = CommonTool.FilterTextContent(objValue.ToString());
                                            }
                                            p.SetValue(obj, objValue, null);
                                        }
                                    }
                                    catch
                                    {
                                        
                                    }
                                    // The search stops at the first matching property even when
                                    // the type check fails or SetValue throws, and the value is
                                    // then dropped.
                                    break;
                                }
                            }
                        }

                    }
                }

                //set calendar type
                if (calendarList != null && calendarList.Count > 0)
                {
                    // CalendarId was filled through the mapping above; when no calendar has that
                    // Id, CalendarType stays unset.
                    Calendars tempCalendar = this.calendarList.Find(c => c.Id == obj.CalendarId);

                    if (tempCalendar != null)
                    {
                        obj.CalendarType = tempCalendar;
                    }
                }

                // The row is added even if none of its columns mapped.
                this.CalendarDelItemList.Add(obj);
                
            }

            Trace.TraceInformation("Get deleted calendar data end. count:" + this.CalendarDelItemList.Count);
        }

        /// <summary>
        /// Rebuilds calendarList from the Calendars table using the already-open dbConnection. If
        /// the table does not exist, the list from an earlier call is left as it was. Schemas
        /// without calendar_displayName are read with only _id and name, leaving the display and
        /// account fields unset.
        /// </summary>
        private void GetCalendarTableObject()
        {
            if (base.CheckTableExist("Calendars"))
            {
                if (this.calendarList != null && this.calendarList.Count > 0)
                {
                    this.calendarList.Clear();
                    this.calendarList = null;
                }
                this.calendarList = new List<Calendars>();
                using (SQLiteCommand cmd = new SQLiteCommand(this.dbConnection))
                {
                    string sql;
                    bool flag = false;
                    if (CheckColumExist(cmd, "Calendars", "calendar_displayName"))
                    {
                        flag = true;
                        sql = "select _id,calendar_displayName,account_name,account_type,name from Calendars";
                    }else
                    {
                        sql = "select _id,name from Calendars";
                    }

                    // Set after CheckColumExist because that call overwrites the shared command's
                    // text.
                    cmd.CommandText = sql;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Calendars calender = new Calendars();
                            // Column 0 is _id in both queries.
                            calender.Id = reader.GetInt32(0);
                            if (flag)
                            {
                                calender.CalendarDisplayName = reader["calendar_displayName"].ToString();
                                calender.AccountName = reader["account_name"].ToString();
                                calender.AccountType = reader["account_type"].ToString();
                            }
                            
                            calender.Name = reader["name"].ToString();

                            this.calendarList.Add(calender);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Reports whether the CREATE statement stored in sqlite_master for tableName contains
        /// columName anywhere in its text. It uses SQLite's LIKE, which ignores ASCII case by
        /// default. The passed command's CommandText is replaced, so callers must set their own
        /// text afterwards.
        /// </summary>
        private bool CheckColumExist(SQLiteCommand sourceCmd, string tableName, string columName)
        {
            string sql = string.Format("select name from sqlite_master where name = '{0}' and sql like '%{1}%'", tableName, columName);

            sourceCmd.CommandText = sql;

            if (sourceCmd.ExecuteScalar() == null)
            {
                return false;
            }

            return true;
        }
    }

}
