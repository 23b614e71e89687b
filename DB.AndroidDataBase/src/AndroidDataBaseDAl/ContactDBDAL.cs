/*
 * Recovers contact records from an Android contacts2.db backup by merging rows from a deleted-data
 * scan with rows read from the current "data" table into one ContactDALModel per raw contact id.
 * InitNormalDataBase must run first to set dbPath. QueryDataBaseDelData then calls
 * QueryCareTableModel, which loads the mimetypes lookup and resolves column indexes, and hands
 * GetResultJson to DelDataSingleStand.QueryDelData as the callback for scanned rows.
 * GetContactValueType folds each parsed row, and each row from ContactDBExist, into the model with
 * the same RawContactId according to its mimetype. GroupExist then fills any blank ContactName
 * from the contact's phone, email or IM values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using DB.AndroidDataBase.Model;
using DB.AndroidDataBase.Model.InfomationModel;
using System.Diagnostics;
using DB.AndroidDataBase.Utility;

namespace DB.AndroidDataBase.AndroidDataBaseDAl
{
    /// <summary>
    /// Inherited fields (dbPath, tableName, careColumnArray, careLen, tableDelModels, properties)
    /// carry state between calls. QueryCareTableModel fills them and QueryDataBaseDelData and
    /// GetResultJson read them, so the order of calls matters.
    /// </summary>
    public class ContactDBDAL : AbstractDataBase, InterfaceBase.IDataBase
    {
        /// <summary>
        /// Created lazily by GetResultJson the first time non-empty JSON arrives. This class adds
        /// at most one entry per RawContactId; later rows with the same id are merged into that
        /// entry.
        /// </summary>
        public List<ContactDALModel> ContactDelItemList;
        public delegate void DeleteDataModelHandler(ContactDALModel contactModel);
        public event DeleteDataModelHandler DeleteDataModelEvent;
        /// <summary>
        /// Pairs of mimetypes._id and mimetype string, rebuilt during QueryCareTableModel. While it
        /// is null, GetContactValueType adds nothing to any model.
        /// </summary>
        private List<ContactMimeTypeModel> mimeTypeList;
        /// <summary>
        /// 初始化联系人数据库路径
        /// </summary>
        /// <param name="backupPath"></param>
        /// <returns></returns>
        public bool InitNormalDataBase(string backupPath)
        {
            // dbPath is assigned before the existence check, so it keeps the combined path even
            // when false is returned. A null backupPath makes Path.Combine throw instead of
            // returning false.
            dbPath = Path.Combine(backupPath, "contacts2.db");
            if (string.IsNullOrEmpty(dbPath) || !File.Exists(dbPath))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// query has deleted data 
        /// </summary>
        /// <returns>query operate result</returns>
        public bool QueryDataBaseDelData()
        {
            Trace.TraceInformation("QueryDataBaseDelData method.start query Contact deleted datas.");
            bool result = false;//result

            // QueryCareTableModel sets tableName, careColumnArray, careLen and tableDelModels,
            // which the scan and GetResultJson read. If it fails, neither the scan nor the
            // current-table read runs and false is returned.
            if (QueryCareTableModel())
            {
                //query database data
                result = DelDataSingleStand.CreateInstence().QueryDelData(dbPath, tableName, new DelDataSingleStand.GetJson(GetResultJson), careColumnArray, careLen, true);

                //query contact_exit data
                ContactDBExist contactExit = new ContactDBExist();
                // The current table is read after the scan. Models built by GetResultJson are
                // therefore already in ContactDelItemList, and the current rows either merge into
                // them or append new raw contact ids.
                List<ContactDALModel> contactExist = contactExit.QueryContactDelBySQL(dbPath, true);
                //group contact_exit data to delete data
                GroupExist(contactExist);
            }
            // Only the outcome of the deleted-data scan is returned; the current-table read and
            // the grouping do not change it.
            return result;
        }

        /// <summary>
        /// 聚合联系人数据表查询出的联系人数据
        /// </summary>
        /// <param name="contactExist"></param>
        private void GroupExist(List<ContactDALModel> contactExist)
        {
            // If no scanned record created ContactDelItemList, the current rows are not added and
            // no names are filled in.
            if (ContactDelItemList != null)
            {
                if (contactExist != null)
                {
                    foreach (var item in contactExist)
                    {
                        // A row whose RawContactId is not yet in the list becomes the model
                        // itself. Passing it as both arguments folds its own value into its
                        // collections, for example putting its phone value into its own
                        // PhoneNumber list.
                        var delModel = ContactDelItemList.Find((delM) => { return delM.RawContactId == item.RawContactId; });
                        if (delModel == null)
                        {
                            //set account and type for the item
                            GetContactValueType(item, item);
                            ContactDelItemList.Add(item);
                        }
                        else
                        {
                            GetContactValueType(delModel, item);
                        }
                    }
                }
                //if name is null then  setting a value to the Name propetry
                foreach (var item in ContactDelItemList)
                {
                    // Fallback order is the first phone, then the first email, then the first IM
                    // value, else the model's own ContactValue. For example, a contact with no
                    // name row and phones "123" then "456" gets ContactName "123". ContactValue
                    // may itself be empty.
                    if (string.IsNullOrEmpty(item.ContactName))
                    {
                        if (item.PhoneNumber != null && item.PhoneNumber.Count > 0)
                        {
                            item.ContactName = item.PhoneNumber[0].Value;
                            continue;
                        }
                        if (item.EmailAddress != null && item.EmailAddress.Count > 0)
                        {
                            item.ContactName = item.EmailAddress[0].Value;
                            continue;
                        }
                        if (item.ImAddress != null && item.ImAddress.Count > 0)
                        {
                            item.ContactName = item.ImAddress[0].Value;
                            continue;
                        }
                        item.ContactName = item.ContactValue;
                    }
                }
            }
        }

        /// <summary>
        /// 查询关联表
        /// </summary>
        /// <returns></returns>
        public override bool QueryCareTableModel()
        {
            // Only a failed column lookup sets result to false. If an exception is thrown inside
            // the try, it is logged and result keeps the value it had at that point.
            bool result = true;//操作结果

            // When the connection cannot be opened, false is returned without calling CloseDBCon.
            if (OpenDBCon(dbPath, true))//open database
            {
                try
                {
                    //获取mimeType类型数据
                    GetMineTypeTableObject();

                    // The mimetype lookup is loaded first, while the connection is open, because
                    // GetMineTypeTableObject runs its query on dbConnection.
                    List<string> colNamesLst = new List<string>();
                    colNamesLst.Add("raw_contact_id");
                    colNamesLst.Add("data1");
                    tableName = "data";
                    // Each returned TableModel's Cid is used as a column position. Here it goes
                    // into careColumnArray for the scan, and GetResultJson matches it against
                    // Column.columnIndex.
                    List<TableModel> queryTableModelList = QueryTableColumnIndex(colNamesLst, tableName);
                    if (queryTableModelList == null || queryTableModelList.Count == 0)
                    {
                        result = false;
                    }

                    if (result)
                    {
                        List<int> careColumnLst = new List<int>();
                        foreach (var item in queryTableModelList)
                        {
                            careColumnLst.Add(item.Cid);
                        }
                        careColumnArray = careColumnLst.ToArray();
                        // careLen always equals the array length; for example, if both
                        // raw_contact_id and data1 are found, careLen is 2.
                        careLen = careColumnLst.Count;

                        // This wider column set drives the parsing in GetResultJson, where each
                        // TableModel's Name is compared with the PropertyMapping names on
                        // ContactDALModel.
                        List<string> delColNamesLst = new List<string>();
                        delColNamesLst.Add("mimetype_id");
                        delColNamesLst.Add("raw_contact_id");
                        delColNamesLst.Add("data1");
                        delColNamesLst.Add("data2");
                        delColNamesLst.Add("data3");
                        delColNamesLst.Add("data7");
                        delColNamesLst.Add("data8");
                        delColNamesLst.Add("data9");
                        delColNamesLst.Add("data10");

                        // tableDelModels is replaced on every call, so GetResultJson always parses
                        // with the columns resolved most recently.
                        tableDelModels = QueryTableColumnIndex(delColNamesLst, tableName);
                        if (tableDelModels == null || tableDelModels.Count == 0)
                        {
                            result = false;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Trace.TraceWarning("query contact failed:" + e.ToString());
                }
                // The catch does not rethrow, so the connection is closed after both success and a
                // logged exception.
                CloseDBCon(true);//关闭数据库
                return result;
            }
            return false;
        }

        /// <summary>
        /// 查询删除数据中转站，把获取到的解析定义好的json数据转换为子对象数据
        /// </summary>
        /// <param name="jsonString">获取到的列数据</param>
        internal void GetResultJson(string jsonString)
        {
            // The JSON is parsed as a dictionary whose values are lists of Column. Each key yields
            // one ContactDALModel, which is then merged into ContactDelItemList by RawContactId.
            // Null or empty input, or a failed parse that gives null, leaves the list untouched.
            if (String.IsNullOrEmpty(jsonString))
            {
                return;
            }

            Dictionary<string, List<Column>> dicColumnData = null;
            dicColumnData = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);

            if (dicColumnData == null)
            {
                return;
            }

            //现阶段默认为是联系人删除表数据
            if (ContactDelItemList == null)
            {
                ContactDelItemList = new List<ContactDALModel>();
            }

            DelDataSingleStand delSingle = DelDataSingleStand.CreateInstence();

            foreach (var itemKey in dicColumnData.Keys)
            {
                List<Column> columns = dicColumnData[itemKey];
                if (columns == null || columns.Count == 0)
                {
                    continue;
                }
                // Suspension and skip are checked once per record. When IsSkip is set, the method
                // returns, leaves the remaining keys unprocessed and keeps the models already
                // added.
                CheckSuspendThread();//check suspend thread

                if (IsSkip)
                {
                    return;
                }

                try
                {
                    // Properties not matched by any column keep the defaults of a new
                    // ContactDALModel.
                    ContactDALModel modelObj = new ContactDALModel();
                    //解析数据为model
                    foreach (TableModel itemTable in tableDelModels)
                    {
                        // Columns are matched by position. A column this record does not carry, or
                        // one whose value converts to null, leaves the related property unset.
                        Column findColumn = columns.Find((t) => { return t.columnIndex == itemTable.Cid; });
                        if (findColumn == null)
                        {
                            continue;
                        }
                        object fileValue = delSingle.ConvertColumnHexTextToObject(findColumn);
                        if (fileValue == null)
                        {
                            continue;
                        }
                        CheckSuspendThread();//check suspend thread

                        if (IsSkip)
                        {
                            // This break only leaves the column loop. The partly filled model
                            // still goes through the merge step below.
                            break;
                        }
                        // The public instance properties are read again for every column and kept
                        // in the inherited properties field.
                        this.properties = modelObj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

                        foreach (PropertyInfo itemPropertyInfo in properties)
                        {
                            PropertyMappingAttribute[] matchs = (PropertyMappingAttribute[])itemPropertyInfo.GetCustomAttributes(typeof(PropertyMappingAttribute), true);
                            // The match is a case-insensitive substring test: a property qualifies
                            // when its MatchName contains the column name. For example, column
                            // "data1" also matches a MatchName of "data10". Only the first
                            // qualifying property is tried, because of the breaks below.
                            if (matchs == null || matchs.Count() == 0 || string.IsNullOrEmpty(matchs[0].MatchName) || !matchs[0].MatchName.ToLower().Contains(itemTable.Name.ToLower()))
                            {
                                continue;
                            }

                            //数据转换，对那些不对应数据表的字段数据做相应处理
                            try
                            {
                                // Whether or not the types agree, the loop breaks after the first
                                // qualifying property, so a column never falls through to a later
                                // property.
                                if (delSingle.CheckPropertyTypeIsEqual(itemPropertyInfo, fileValue))
                                {
                                    if (itemPropertyInfo.PropertyType.Name.ToLower() == "string")
                                    {
                                        // String values go through CommonTool.FilterTextContent
                                        // before they are assigned.
                                        fileValue = CommonTool.FilterTextContent(fileValue.ToString());
                                    }
                                    itemPropertyInfo.SetValue(modelObj, fileValue);
                                }
                                break;
                            }
                            catch
                            {
                                // A failed assignment is swallowed and the column is skipped; the
                                // rest of the record is still parsed.
                                break;
                            }
                        }
                    }

                    // Merging uses the same rule as GroupExist: a new RawContactId adds the model,
                    // and a known one folds this row into the existing model.
                    var delModel = ContactDelItemList.Find((delM) => { return delM.RawContactId == modelObj.RawContactId; });
                    if (delModel == null)
                    {
                        //set account and type for the item
                        GetContactValueType(modelObj, modelObj);
                        ContactDelItemList.Add(modelObj);
                    }
                    else
                    {
                        GetContactValueType(delModel, modelObj);
                    }
                }
                catch (Exception e)
                {
                    // A failure in one record is logged, and the loop moves on to the next key.
                    Trace.TraceWarning("Get contact object failed.Message:" + e.ToString());
                }
            }
        }

        /// <summary>
        /// 继续赋值model
        /// </summary>
        /// <param name="model"></param>
        /// <param name="currentModel"></param>
        private void GetContactValueType(ContactDALModel model, ContactDALModel currentModel)
        {
            // model is the target and currentModel is one data row. The row's MimetypeId is looked
            // up in mimeTypeList to get the mimetype string, and the switch copies the row's
            // ContactValue (data1) and related fields into the matching member of model. Unknown
            // ids and unlisted mimetypes add nothing.
            string basetype = "";//基数类型
            if (mimeTypeList != null)
            {
                var findtype = mimeTypeList.Find((type) => { return type.Id == currentModel.MimetypeId; });

                if (findtype != null)
                {
                    basetype = findtype.Mimetype;
                }

                if (!String.IsNullOrEmpty(basetype))
                {
                    switch (basetype)
                    {
                        case "vnd.android.cursor.item/email_v2":
                            // Email values are de-duplicated by Value. Data3 is stored as the
                            // label.
                            ContactValueModel emailModel = model.EmailAddress.Find((ContactValueModel email) => { return email.Value == currentModel.ContactValue; });
                            if (emailModel != null)
                            {
                                break;
                            }
                            emailModel = new ContactValueModel();
                            emailModel.MineType = currentModel.MimetypeId.ToString();
                            emailModel.Lable = currentModel.Data3;
                            emailModel.Value = currentModel.ContactValue;
                            if (model.EmailAddress.Find((ContactValueModel email) => { return email.Value == emailModel.Value; }) != null)
                            {
                                break;
                            }
                            model.EmailAddress.Add(emailModel);
                            break;
                        case "vnd.android.cursor.item/im":
                            ContactValueModel imModel = model.ImAddress.Find((ContactValueModel data) => { return data.Value == currentModel.ContactValue; });
                            if (imModel != null)
                            {
                                break;
                            }
                            imModel = new ContactValueModel();
                            imModel.MineType = currentModel.MimetypeId.ToString();
                            imModel.Value = currentModel.ContactValue;
                            if (model.ImAddress.Find((ContactValueModel im) => { return im.Value == imModel.Value; }) != null)
                            {
                                break;
                            }
                            model.ImAddress.Add(imModel);
                            break;
                        case "vnd.android.cursor.item/nickname":
                            // NickName keeps the first non-empty value. Organization, Sip_address
                            // and Identity below are overwritten, so the last row processed wins
                            // for them.
                            if (!String.IsNullOrEmpty(model.NickName))
                            {
                                break;
                            }
                            model.NickName = currentModel.ContactValue;
                            break;
                        case "vnd.android.cursor.item/organization":
                            model.Organization = currentModel.ContactValue;
                            break;
                        case "vnd.android.cursor.item/phone_v2":
                            // Phone entries are de-duplicated by Value, and no label is stored for
                            // them.
                            ContactValueModel phoneModel = model.PhoneNumber.Find((ContactValueModel number) => { return number.Value == currentModel.ContactValue; });
                            if (phoneModel != null)
                            {
                                break;
                            }
                            phoneModel = new ContactValueModel();
                            phoneModel.MineType = currentModel.MimetypeId.ToString();
                            phoneModel.Value = currentModel.ContactValue;
                            if (model.PhoneNumber.Find((ContactValueModel number) => { return number.Value == phoneModel.Value; }) != null)
                            {
                                break;
                            }
                            model.PhoneNumber.Add(phoneModel);
                            break;
                        case "vnd.android.cursor.item/sip_address":
                            model.Sip_address = currentModel.ContactValue;
                            break;
                        case "vnd.android.cursor.item/name":
                            // Data3 and Data2 are preferred, with FirstName and LastName as
                            // fallbacks. Rows from ContactDBExist never set Data2 or Data3, so for
                            // them the values come from FirstName (data3) and LastName (data2) as
                            // mapped in ContactsModel.
                            string firstName = String.IsNullOrEmpty(currentModel.Data3) ? currentModel.FirstName : currentModel.Data3;
                            string lastName = String.IsNullOrEmpty(currentModel.Data2) ? currentModel.LastName : currentModel.Data2;
                            if (!String.IsNullOrEmpty(firstName))
                            {
                                model.FirstName = firstName;
                            }
                            if (!String.IsNullOrEmpty(lastName))
                            {
                                model.LastName = lastName;
                            }
                            if (!String.IsNullOrEmpty(model.ContactName))
                            {
                                break;
                            }
                            // The name field can hold control characters between its parts. They
                            // are removed so the display name is one clean line; FirstName and
                            // LastName are updated whenever a row carries them, while
                            // ContactName is only set once.
                            model.ContactName = currentModel.ContactValue.Replace("\u001C", "").Replace("\u000C", "").Replace("\n", "").Replace("\r", "");
                            break;
                        case "vnd.android.cursor.item/postal-address_v2":
                            // This is the only collection here that is created on demand before
                            // use.
                            if (model.Postal_address == null)
                            {
                                model.Postal_address = new List<ContactPostalAddress>();
                            }
                            // Addresses are de-duplicated by Street, which holds the row's data1
                            // value. Country, Province, City and PostCode come from the same row.
                            ContactPostalAddress postAdress = model.Postal_address.Find((ContactPostalAddress address) => { return address.Street == currentModel.ContactValue; });
                            if (postAdress != null)
                            {
                                break;
                            }
                            postAdress = new ContactPostalAddress();
                            postAdress.MineType = currentModel.MimetypeId.ToString();
                            postAdress.Country = currentModel.Country;
                            postAdress.Province = currentModel.Province;
                            postAdress.City = currentModel.City;
                            postAdress.Street = currentModel.ContactValue;
                            postAdress.PotalCode = currentModel.PostCode;
                            model.Postal_address.Add(postAdress);
                            break;
                        case "vnd.android.cursor.item/identity":
                            model.Identity = currentModel.ContactValue;
                            break;
                        case "vnd.android.cursor.item/website":
                            // Websites and relations are de-duplicated by Value only, and no label
                            // is stored for them.
                            ContactValueModel webit = model.WebSites.Find((ContactValueModel number) => { return number.Value == currentModel.ContactValue; });
                            if (webit != null)
                            {
                                break;
                            }
                            webit = new ContactValueModel();
                            webit.MineType = currentModel.MimetypeId.ToString();
                            webit.Value = currentModel.ContactValue;
                            model.WebSites.Add(webit);
                            break;
                        case "vnd.android.cursor.item/relation":
                            ContactValueModel relationModel = model.RelationsDatas.Find((ContactValueModel number) => { return number.Value == currentModel.ContactValue; });
                            if (relationModel != null)
                            {
                                break;
                            }
                            relationModel = new ContactValueModel();
                            relationModel.MineType = currentModel.MimetypeId.ToString();
                            relationModel.Value = currentModel.ContactValue;
                            model.RelationsDatas.Add(relationModel);
                            break;
                        case "vnd.android.cursor.item/contact_event":
                            ContactValueModel eventModel = model.EventDatas.Find((ContactValueModel data) => { return data.Value == currentModel.ContactValue; });
                            if (eventModel != null)
                            {
                                break;
                            }
                            eventModel = new ContactValueModel();
                            eventModel.MineType = currentModel.MimetypeId.ToString();
                            // Events keep Data3 as the label, as emails do.
                            eventModel.Lable = currentModel.Data3;
                            eventModel.Value = currentModel.ContactValue;
                            if (model.EventDatas.Find((ContactValueModel ev) => { return ev.Value == eventModel.Value; }) != null)
                            {
                                break;
                            }
                            model.EventDatas.Add(eventModel);
                            break;
                        case "vnd.android.cursor.item/note":
                            // Note keeps the first non-empty value seen for the contact.
                            if (String.IsNullOrEmpty(model.Note))
                            {
                                model.Note = currentModel.ContactValue;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 获取mimetype表对应的个对象数据
        /// </summary>
        private void GetMineTypeTableObject()
        {
            // If the mimetypes table is missing, mimeTypeList is left as it was, including any
            // list built by an earlier call.
            if (CheckTableExist(@"mimetypes"))
            {
                if (mimeTypeList != null && mimeTypeList.Count > 0)
                {
                    mimeTypeList.Clear();
                    mimeTypeList = null;
                }
                mimeTypeList = new List<ContactMimeTypeModel>();

                using (SQLiteCommand cmd = new SQLiteCommand(this.dbConnection))
                {
                    string commandText = "select _id,mimetype from mimetypes";
                    cmd.CommandText = commandText;
                    using (SQLiteDataReader sqlitereader5 = cmd.ExecuteReader())
                    {
                        while (sqlitereader5.Read())
                        {
                            ContactMimeTypeModel model = new ContactMimeTypeModel();

                            // _id is read by position 0 and mimetype by column name; both come
                            // from the select in commandText.
                            model.Id = sqlitereader5.GetInt32(0);
                            model.Mimetype = sqlitereader5["mimetype"].ToString();
                            mimeTypeList.Add(model);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the rows now present in the "data" table and returns them as ContactDALModel objects
    /// for merging.
    /// </summary>
    public class ContactDBExist : AbstractDataBase
    {
        public List<ContactDALModel> QueryContactDelBySQL(string dbPath, bool isCurrent = true)
        {
            // A list is always returned. It is empty when Query yields null or no rows.
            List<ContactDALModel> contactExist = new List<ContactDALModel>();

            string tableName = "data";
            List<ContactsModel> results = Query<ContactsModel>(dbPath, tableName);

            if (results != null)
            {
                foreach (var item in results)
                {
                    ContactDALModel model = new ContactDALModel();
                    // Data2 and Data3 are not copied, so GetContactValueType falls back to
                    // FirstName and LastName for these rows.
                    model.RawContactId = item.RawContactId;
                    model.MimetypeId = item.MimetypeId;
                    model.ContactValue = item.ContactValue;
                    model.LastName = item.LastName;
                    model.FirstName = item.FirstName;
                    model.Country = item.Country;
                    model.City = item.City;
                    model.Province = item.Province;
                    model.PostCode = item.PostCode;
                    contactExist.Add(model);
                }
            }
            return contactExist;
        }

        /// <summary>
        /// query table model
        /// </summary>
        /// <returns></returns>
        public override bool QueryCareTableModel()
        {
            // QueryDataBaseDelData does not call this on ContactDBExist; QueryContactDelBySQL
            // reads its rows without it.
            return false;
        }

        /// <summary>
        /// Row shape passed as the type argument to Query. Each PropertyMapping MatchName is a
        /// data-table column name, and the string fields start as empty strings.
        /// </summary>
        private class ContactsModel
        {
            private long _mimetypeId;
            [PropertyMapping(MatchName = "mimetype_id")]
            public long MimetypeId
            {
                get { return this._mimetypeId; }
                set { this._mimetypeId = value; }
            }
            private long _rawContactId;
            [PropertyMapping(MatchName = "raw_contact_id")]
            public long RawContactId
            {
                get { return this._rawContactId; }
                set { this._rawContactId = value; }
            }
            private string _contactValue = "";
            [PropertyMapping(MatchName = "data1")]
            public string ContactValue
            {
                get { return this._contactValue; }
                set { this._contactValue = value; }
            }
            private string _lastName = "";
            /// <summary>
            /// The data2 column maps to LastName and data3 to FirstName. GetContactValueType relies
            /// on this pairing when Data2 and Data3 are empty.
            /// </summary>
            [PropertyMapping(MatchName = "data2")]
            public string LastName
            {
                get { return this._lastName; }
                set { this._lastName = value; }
            }

            private string _firstName = "";
            [PropertyMapping(MatchName = "data3")]
            public string FirstName
            {
                get { return this._firstName; }
                set { this._firstName = value; }
            }

            private string _country = "";
            /// <summary>
            /// data7 to data10 carry the city, province, postcode and country that
            /// GetContactValueType copies into a postal address.
            /// </summary>
            [PropertyMapping(MatchName = "data10")]
            public string Country
            {
                get { return this._country; }
                set { this._country = value; }
            }

            private string _province = "";
            [PropertyMapping(MatchName = "data8")]
            public string Province
            {
                get { return this._province; }
                set { this._province = value; }
            }

            private string _city = "";
            [PropertyMapping(MatchName = "data7")]
            public string City
            {
                get { return this._city; }
                set { this._city = value; }
            }

            private string _postCode = "";
            [PropertyMapping(MatchName = "data9")]
            public string PostCode
            {
                get { return this._postCode; }
                set { this._postCode = value; }
            }
        }
    }
}
