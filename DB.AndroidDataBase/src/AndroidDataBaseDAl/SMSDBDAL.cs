/*
 * Recovers deleted SMS and MMS records from an Android messaging SQLite database and merges them
 * into conversations held in SMSDelItemList. InitNormalDataBase chooses between the mmssms.db
 * layout and the bugle_db layout. QueryDataBaseDelData then handles each table in two steps: a
 * Query...CareTableModel method sets the shared tableName and tableDelModels fields, and
 * DelDataSingleStand scans that table and passes the deleted rows to a Get...ResultJson callback.
 * The callbacks map columns onto model properties through PropertyMappingAttribute. Address lists
 * and pdu rows built early in a run are read by the later part and threads callbacks, so the call
 * order must be kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;

using DB.AndroidDataBase.InterfaceBase;
using DB.AndroidDataBase.Model;
using DB.AndroidDataBase.Model.InfomationModel;
using DB.AndroidDataBase.Utility;

namespace DB.AndroidDataBase.AndroidDataBaseDAl
{
    /// <summary>
    /// 短信恢复数据库操作类
    /// </summary>
    public class SMSDBDAL : AbstractDataBase, IDataBase
    {
        /// <summary>
        /// 已删除的短信列表
        /// </summary>
        public List<SMSChatDALModel> SMSDelItemList;
        /// <summary>
        /// pdu表中已删除的彩信列表
        /// </summary>
        private List<SMSChatDALModel> pduDALList;

        /// <summary>
        /// Selects the branch taken in QueryDataBaseDelData. Only InitNormalDataBase sets it, and
        /// it is set to true when mmssms.db is absent; nothing in this class sets it back to false.
        /// </summary>
        private bool isGoogleDevcie = false;

        /// <summary>
        /// Incremented once for every deleted row with text that GetGoolgleResultJson or
        /// GetResultJson accepts, including rows whose message was already present; this class
        /// never resets it.
        /// </summary>
        private int index;

        /// <summary>
        /// Address records keyed by MsgId. GetSMSAttachAddressTableObject first fills it from the
        /// live addr table, and GetAddressResultJson then extends it with deleted addr rows.
        /// GetPartResultJson and GetThreadsResultJson search it, so it must be complete before
        /// those tables are scanned.
        /// </summary>
        private List<AddressDALModel> smsAddressList;

        #region 初始化数据库
        /// <summary>
        /// 初始化数据库
        /// </summary>
        /// <param name="backupPath">包路径</param>
        /// <returns>返回初始化结果</returns>
        public bool InitNormalDataBase(string backupPath)
        {
            //获取日志文件路径
            journalPath = Path.Combine(backupPath, "mmssms.db-journal");
            // The journal falls back to bugle_db-journal whenever mmssms.db-journal is missing,
            // without checking that the fallback exists. Only the mmssms.db branch of
            // QueryDataBaseDelData reads the journal.
            if (!File.Exists(journalPath)) { journalPath = Path.Combine(backupPath, "bugle_db-journal"); }
            //获取数据库路径
            dbPath = Path.Combine(backupPath, "mmssms.db");
            // A missing mmssms.db is treated as the bugle_db layout. The flag stays true even when
            // bugle_db is also missing and the method returns false.
            if (!File.Exists(dbPath))
            {
                isGoogleDevcie = true;
                dbPath = Path.Combine(backupPath, "bugle_db");
            }
            //判断数据库文件是否存在
            if (string.IsNullOrEmpty(dbPath) || !File.Exists(dbPath)) { return false; }
            // True only means dbPath names an existing file; the journal file is not required.
            return true;
        }
        #endregion

        #region 查询数据库中被删除的数据
        /// <summary>
        /// 查询被删除的数据【多线程操作需要注意】
        /// </summary>
        /// <returns>返回查询结果</returns>
        public bool QueryDataBaseDelData()
        {
            Trace.TraceInformation("QueryDataBaseDelData method.start query sms deleted datas.");
            //打开数据库是否成功
            bool flag = false;
            // The shared DelDataSingleStand instance does the scanning. Each QueryDelData call
            // uses the tableName, careColumnArray and careLen current at that moment, and its
            // GetJson callback receives the JSON that the handlers below parse.
            DelDataSingleStand delData = DelDataSingleStand.CreateInstence();
            // The list is created once and never cleared here, so calling this method again
            // appends to the conversations recovered by the earlier call.
            if (this.SMSDelItemList == null) { this.SMSDelItemList = new List<SMSChatDALModel>(); }
            //打开数据库
            if (OpenDBCon(this.dbPath, true))
            {
                // The Google steps must keep this order. The parts scan creates conversations and
                // messages, the messages scan then changes MessageType on messages already
                // present, and the conversations table last supplies ThreadId. If the steps run in
                // another order, the later ones find nothing to update.
                if (isGoogleDevcie)
                {
                    #region Google Pixel
                    //parts表
                    if (this.QueryGoolgleCareTableModel())
                    {
                        //查询被删除的数据
                        flag = delData.QueryDelData(this.dbPath, this.tableName, new DelDataSingleStand.GetJson(this.GetGoolgleResultJson),
                            this.careColumnArray, this.careLen, true);
                    }
                    //messages表
                    if (this.QueryGoolgleMessagesCareTableModel())
                    {
                        //查询被删除的数据
                        flag = delData.QueryDelData(this.dbPath, this.tableName, new DelDataSingleStand.GetJson(this.GetGoolgleMessagesResultJson),
                            this.careColumnArray, this.careLen, true);
                    }
                    //conversations表
                    this.GetConversationTableObject();
                    #endregion
                }
                else
                {
                    //sms_attach表
                    this.GetSMSAttachAddressTableObject();
                    #region sms
                    #region SMS
                    //查询短信表
                    if (this.QueryCareTableModel())
                    {
                        //查询被删除的数据
                        flag = delData.QueryDelData(this.dbPath, this.tableName, new DelDataSingleStand.GetJson(this.GetResultJson),
                            this.careColumnArray, this.careLen, true);
                    }
                    #endregion

                    #region sms-log
                    // Sets up the sms fields again and scans the database a second time, this pass
                    // also reading deleted sms rows from the journal file. GetResultJson skips a
                    // message whose text and date already exist in the matched conversation, so
                    // rows found by both passes are not doubled. The exception is rows whose
                    // conversation has no address and can never be matched.
                    if (this.QueryCareTableModel())
                    {
                        //查询被删除的数据
                        flag = delData.QueryDelData(this.dbPath, this.tableName, new DelDataSingleStand.GetJson(this.GetResultJson),
                            this.careColumnArray, this.careLen, true);
                        // The journal scan's result is not stored in flag, so it never affects the
                        // return value.
                        delData.QueryDelDataFromJournal(this.dbPath, this.journalPath, this.tableName, new DelDataSingleStand.GetJson(this.GetResultJson),
                            this.careColumnArray, this.careLen, true);
                    }
                    #endregion
                    #endregion

                    #region address表
                    // Merges deleted addr rows into smsAddressList, which
                    // GetSMSAttachAddressTableObject filled from the live addr table at the start
                    // of this branch. Both must finish before the part and threads scans look up
                    // addresses.
                    if (this.QueryAddrCareTableModel())
                    {
                        //查询被删除的数据
                        flag = delData.QueryDelData(this.dbPath, this.tableName, new DelDataSingleStand.GetJson(this.GetAddressResultJson),
                            this.careColumnArray, this.careLen, true);
                    }
                    #endregion

                    #region pdu表
                    // pduDALList is replaced only when the pdu model is ready. Otherwise it keeps
                    // its earlier value, which is null on a first run, and the part and threads
                    // handlers check for that before using it.
                    if (this.QueryPDUCareTableModel())
                    {
                        // A fresh list per run: GetPDUResultJson appends to it in scan order, and
                        // the part and threads handlers rely on that order for their positional
                        // fallback.
                        pduDALList = new List<SMSChatDALModel>();
                        //查询被删除的数据
                        flag = delData.QueryDelData(this.dbPath, this.tableName, new DelDataSingleStand.GetJson(this.GetPDUResultJson),
                            this.careColumnArray, this.careLen, true);
                    }
                    #endregion

                    #region part表
                    // Text parts become messages with SmsType 1, merged into the same
                    // conversations as the sms rows found above.
                    if (this.QueryPartCareTableModel())
                    {
                        //查询被删除的数据
                        flag = delData.QueryDelData(this.dbPath, this.tableName, new DelDataSingleStand.GetJson(this.GetPartResultJson),
                            this.careColumnArray, this.careLen, true);
                    }
                    #endregion

                    #region thread表
                    // Threads are scanned last. A thread row can add a conversation that has no
                    // message when the row gives no text.
                    if (this.QueryThreadsCareTableModel())
                    {
                        flag = delData.QueryDelData(this.dbPath, this.tableName, new DelDataSingleStand.GetJson(this.GetThreadsResultJson),
                            this.careColumnArray, this.careLen, true);
                    }
                    #endregion
                }
                //关闭数据库
                CloseDBCon(true);
            }
            else { return false; }
            // The result is whatever the last QueryDelData call that ran returned, because each
            // call overwrites flag. If no table model was ready, it stays false.
            return flag;
        }
        #endregion

        #region 短信表
        /// <summary>
        /// 获取短信表模式对应信息
        /// </summary>
        /// <returns>返回获取结果</returns>
        public override bool QueryCareTableModel()
        {
            // The result is false only when the column index lookup comes back null or empty.
            bool queryFlag = true;
            List<string> careColumns = new List<string>();
            // CreateCareColumn receives seen, read and body. Of these, seen is not among the
            // columns looked up below.
            careColumns.Add("seen"); careColumns.Add("read");
            careColumns.Add("body");

            // tableName is shared state. QueryDelData and the handler read whatever this method
            // leaves here, so no other model method may run between it and its QueryDelData call.
            this.tableName = "sms";
            if (CreateCareColumn(careColumns))
            {
                List<string> columnNames = new List<string>();
                columnNames.Add("thread_id"); columnNames.Add("address");
                columnNames.Add("date"); columnNames.Add("read");
                columnNames.Add("type"); columnNames.Add("body");
                // tableDelModels holds the Name and Cid pairs the handler walks. Only columns
                // listed in columnNames can ever reach a model property.
                this.tableDelModels = this.QueryTableColumnIndex(columnNames, this.tableName);
                //查询修改列的列标
                if (this.tableDelModels == null || this.tableDelModels.Count == 0) { queryFlag = false; }
            }
            return queryFlag;
        }
        #endregion

        #region threads表
        /// <summary>
        /// 获取threads表模式对应信息
        /// </summary>
        /// <returns>返回获取结果</returns>
        public bool QueryThreadsCareTableModel()
        {
            // Same pattern as QueryCareTableModel. The care columns snippet and read are both
            // among the seven columns looked up.
            bool queryFlag = true;
            List<string> careColumns = new List<string>();
            careColumns.Add("snippet"); careColumns.Add("read");

            // Overwrites the shared tableName, and below the shared tableDelModels, that the
            // previous table's scan used.
            this.tableName = "threads";
            if (CreateCareColumn(careColumns))
            {
                List<string> columnNames = new List<string>();
                columnNames.Add("date"); columnNames.Add("recipient_ids");
                columnNames.Add("recipient_address"); columnNames.Add("name");
                columnNames.Add("snippet"); columnNames.Add("read");
                columnNames.Add("type");
                // The threads handler maps these columns. Address and CanonicalAddressId drive its
                // address lookup, and a contact name can be copied into an existing conversation.
                this.tableDelModels = this.QueryTableColumnIndex(columnNames, this.tableName);
                //查询修改列的列标
                if (this.tableDelModels == null || this.tableDelModels.Count == 0) { queryFlag = false; }
            }
            return queryFlag;
        }
        #endregion

        #region pdu表
        /// <summary>
        /// 获取pdu表模式对应信息
        /// </summary>
        /// <returns>返回获取结果</returns>
        public bool QueryPDUCareTableModel()
        {
            // Same pattern. These pdu columns feed the pduDALList entries that part and thread
            // rows use for type, date and thread id when no address record exists.
            bool queryFlag = true;
            List<string> careColumns = new List<string>();
            careColumns.Add("date"); careColumns.Add("read");

            this.tableName = "pdu";
            if (CreateCareColumn(careColumns))
            {
                List<string> columnNames = new List<string>();
                columnNames.Add("thread_id"); columnNames.Add("date");
                columnNames.Add("read"); columnNames.Add("msg_box");
                columnNames.Add("smilext");
                this.tableDelModels = this.QueryTableColumnIndex(columnNames, this.tableName);
                //查询修改列的列标
                if (this.tableDelModels == null || this.tableDelModels.Count == 0) { queryFlag = false; }
            }
            return queryFlag;
        }
        #endregion

        #region addr表
        /// <summary>
        /// 获取addr表模式对应信息
        /// </summary>
        /// <returns>返回获取结果</returns>
        public bool QueryAddrCareTableModel()
        {
            // Same pattern. msg_id, address and type are the three columns
            // GetSMSAttachAddressTableObject reads from the live table, so deleted and live rows
            // pass through the same type rules.
            bool queryFlag = true;
            List<string> careColumns = new List<string>();
            careColumns.Add("address"); careColumns.Add("type");

            this.tableName = "addr";
            if (CreateCareColumn(careColumns))
            {
                List<string> columnNames = new List<string>();
                columnNames.Add("msg_id"); columnNames.Add("address");
                columnNames.Add("type");
                this.tableDelModels = this.QueryTableColumnIndex(columnNames, this.tableName);
                //查询修改列的列标
                if (this.tableDelModels == null || this.tableDelModels.Count == 0) { queryFlag = false; }
            }
            return queryFlag;
        }
        #endregion

        #region part表
        /// <summary>
        /// 获取part表模式对应信息
        /// </summary>
        /// <returns>返回获取结果</returns>
        public bool QueryPartCareTableModel()
        {
            // Same pattern. The part handler keeps only rows whose CT is text/plain, and links
            // each part to address records through PartMId.
            bool queryFlag = true;
            List<string> careColumns = new List<string>();
            careColumns.Add("ct"); careColumns.Add("text");

            this.tableName = "part";
            if (CreateCareColumn(careColumns))
            {
                List<string> columnNames = new List<string>();
                columnNames.Add("mid"); columnNames.Add("ct");
                columnNames.Add("text");
                this.tableDelModels = this.QueryTableColumnIndex(columnNames, this.tableName);
                //查询修改列的列标
                if (this.tableDelModels == null || this.tableDelModels.Count == 0) { queryFlag = false; }
            }
            return queryFlag;
        }
        #endregion

        #region Google parts表
        /// <summary>
        /// 获取Google parts表模式对应信息
        /// </summary>
        /// <returns>返回获取结果</returns>
        public bool QueryGoolgleCareTableModel()
        {
            // Same pattern for the parts table of the bugle_db layout. GetGoolgleResultJson groups
            // these rows by ConversationId.
            bool queryFlag = true;
            List<string> careColumns = new List<string>();
            careColumns.Add("text"); careColumns.Add("timestamp");

            this.tableName = "parts";
            if (CreateCareColumn(careColumns))
            {
                List<string> columnNames = new List<string>();
                columnNames.Add("conversation_id"); columnNames.Add("timestamp");
                columnNames.Add("content_type"); columnNames.Add("text");
                this.tableDelModels = this.QueryTableColumnIndex(columnNames, this.tableName);
                //查询修改列的列标
                if (this.tableDelModels == null || this.tableDelModels.Count == 0) { queryFlag = false; }
            }
            return queryFlag;
        }
        #endregion

        #region Google messages表
        /// <summary>
        /// 获取Google messages表模式对应信息
        /// </summary>
        /// <returns>返回获取结果</returns>
        public bool QueryGoolgleMessagesCareTableModel()
        {
            // Same pattern for the messages table. GetGoolgleMessagesResultJson only adjusts
            // MessageType on messages the parts scan already recovered.
            bool queryFlag = true;
            List<string> careColumns = new List<string>();
            careColumns.Add("received_timestamp"); careColumns.Add("message_status");

            this.tableName = "messages";
            if (CreateCareColumn(careColumns))
            {
                List<string> columnNames = new List<string>();
                columnNames.Add("conversation_id"); columnNames.Add("received_timestamp");
                columnNames.Add("message_status");
                this.tableDelModels = this.QueryTableColumnIndex(columnNames, this.tableName);
                //查询修改列的列标
                if (this.tableDelModels == null || this.tableDelModels.Count == 0) { queryFlag = false; }
            }
            return queryFlag;
        }
        #endregion

        #region get sms data
        /// <summary>
        /// 获取查询到的被删除的数据【Google Pixel】
        /// </summary>
        /// <param name="jsonString">数据库中已删除的数据</param>
        internal void GetGoolgleResultJson(string jsonString)
        {
            // An empty string means the scan returned nothing, and the method exits without
            // logging.
            if (string.IsNullOrEmpty(jsonString)) { return; };
            DelDataSingleStand delData = DelDataSingleStand.CreateInstence();
            // Each key is one deleted row, and its value holds the recovered columns with the
            // columnIndex used below. A null parse result goes straight to the log line.
            Dictionary<string, List<Column>> delRowDict = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);
            if (delRowDict != null)
            {
                //循环获取删除的数据
                foreach (string recordDateString in delRowDict.Keys)
                {
                    List<Column> columnList = delRowDict[recordDateString];
                    if (columnList != null && columnList.Count > 0)
                    {
                        // Called before every non-empty row. Once IsSkip is set, the remaining
                        // rows of this table are dropped, but rows merged so far stay in
                        // SMSDelItemList.
                        CheckSuspendThread();
                        if (this.IsSkip) { break; }
                        SMSChatDALModel chatModel = new SMSChatDALModel();
                        #region get flv data
                        // Walks the columns chosen by QueryGoolgleCareTableModel. A column that is
                        // absent from the row, or that converts to null, leaves its property at
                        // the model's default.
                        foreach (TableModel tableModel in this.tableDelModels)
                        {
                            // Columns are paired by position, the row's columnIndex against the
                            // schema's Cid, not by name.
                            Column column = columnList.Find((Column t) => { return t.columnIndex == tableModel.Cid; });
                            if (column != null)
                            {
                                object value = null;
                                value = delData.ConvertColumnHexTextToObject(column);
                                if (value != null)
                                {
                                    // The public instance properties are fetched again for every
                                    // column of every row and stored in the shared properties
                                    // field.
                                    this.properties = chatModel.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                                    foreach (PropertyInfo property in this.properties)
                                    {
                                        PropertyMappingAttribute[] propmMappingArray = (PropertyMappingAttribute[])
                                            property.GetCustomAttributes(typeof(PropertyMappingAttribute), true);
                                        // A property can receive a value only when its first
                                        // PropertyMappingAttribute has a non-empty MatchName.
                                        if (propmMappingArray != null && propmMappingArray.Count() != 0
                                            && !string.IsNullOrEmpty(propmMappingArray[0].MatchName))
                                        {
                                            string propertyMatchName = !string.IsNullOrEmpty(propmMappingArray[0].MatchName)
                                                        ? propmMappingArray[0].MatchName.ToLower() : "";
                                            bool isCorrect = false;
                                            // A MatchName containing a comma is a list and is
                                            // tested by substring. For example,
                                            // thread_id,conversation_id would accept a column
                                            // named conversation_id, and also one named id. A
                                            // MatchName without a comma must equal the lowercased
                                            // column name exactly.
                                            if (propertyMatchName.Contains(","))
                                            {
                                                if (propertyMatchName.Contains(tableModel.Name.ToLower()))
                                                { isCorrect = true; }
                                            }
                                            else { if (propertyMatchName.Equals(tableModel.Name.ToLower())) { isCorrect = true; } }
                                            if (isCorrect)
                                            {
                                                try
                                                {
                                                    // The value is stored only when
                                                    // CheckPropertyTypeIsEqual accepts it for the
                                                    // property. String values pass through
                                                    // CommonTool.FilterTextContent first.
                                                    if (delData.CheckPropertyTypeIsEqual(property, value))
                                                    {
                                                        if (property.PropertyType.Name.ToLower() == "string")
                                                        {
                                                            value = CommonTool.FilterTextContent(value.ToString());
                                                        }
                                                        property.SetValue(chatModel, value, null);
                                                    }
                                                    // The first property whose name matches ends the
                                                    // search, whether or not the value was stored. An
                                                    // exception ends it too, so each column feeds at
                                                    // most one property, the first in reflection order.
                                                    break;
                                                }
                                                catch { break; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        // Rows without text are dropped. The rest are grouped by ConversationId:
                        // the first row of a conversation creates it, and later rows only add
                        // messages.
                        if (!string.IsNullOrEmpty(chatModel.SmsText))
                        {
                            // Only the first conversation in SMSDelItemList with this
                            // ConversationId is considered.
                            SMSChatDALModel dalModel = this.SMSDelItemList.Find((SMSChatDALModel chat) =>
                                { return chat.ConversationId == chatModel.ConversationId; });
                            if (dalModel == null)
                            {
                                // A new conversation starts its AddressList with its own address
                                // when it has one. Messages from this table get SmsType 0.
                                if (!string.IsNullOrEmpty(chatModel.Address)) { chatModel.AddressList.Add(chatModel.Address); }
                                SMSMessageDALModel messageModel = new SMSMessageDALModel();
                                messageModel.SmsText = chatModel.SmsText;
                                messageModel.Date = chatModel.Date;
                                messageModel.IsRead = chatModel.IsRead;
                                messageModel.MessageType = chatModel.MessageType;
                                messageModel.SmsType = 0;
                                messageModel.Address = chatModel.Address;
                                if (!string.IsNullOrEmpty(chatModel.SmsText)) { chatModel.MessageList.Add(messageModel); }
                                this.SMSDelItemList.Add(chatModel);
                            }
                            else
                            {
                                // A message with the same SmsText and the same Date as one already
                                // in the conversation is not added again.
                                SMSMessageDALModel msgModel = dalModel.MessageList.Find((SMSMessageDALModel smsModel) =>
                                { return smsModel.SmsText == chatModel.SmsText && smsModel.Date == chatModel.Date; });
                                if (msgModel == null)
                                {
                                    SMSMessageDALModel messageModel = new SMSMessageDALModel();
                                    messageModel.SmsText = chatModel.SmsText;
                                    messageModel.Date = chatModel.Date;
                                    messageModel.IsRead = chatModel.IsRead;
                                    messageModel.MessageType = chatModel.MessageType;
                                    messageModel.SmsType = 0;
                                    messageModel.Address = chatModel.Address;
                                    if (!string.IsNullOrEmpty(chatModel.SmsText)) { dalModel.MessageList.Add(messageModel); }
                                }
                            }
                            // Counts every accepted text row, including those whose message was a
                            // duplicate.
                            this.index++;
                        }
                    }
                }
            }
            // The logged figure is the number of conversations, not messages.
            Trace.TraceInformation("Get deleted SMS data count:" + this.SMSDelItemList.Count);
        }
        /// <summary>
        /// 获取查询到的被删除的数据【Google Pixel-message表】
        /// </summary>
        /// <param name="jsonString">数据库中已删除的数据</param>
        internal void GetGoolgleMessagesResultJson(string jsonString)
        {
            // Same empty-input exit and row parsing as GetGoolgleResultJson.
            if (string.IsNullOrEmpty(jsonString)) { return; };
            DelDataSingleStand delData = DelDataSingleStand.CreateInstence();
            Dictionary<string, List<Column>> delRowDict = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);
            if (delRowDict != null)
            {
                //循环获取删除的数据
                foreach (string recordDateString in delRowDict.Keys)
                {
                    List<Column> columnList = delRowDict[recordDateString];
                    if (columnList != null && columnList.Count > 0)
                    {
                        CheckSuspendThread();
                        if (this.IsSkip) { break; }
                        // Rows fill a GoogleMessages model that is used only to update existing
                        // messages. Nothing is added to SMSDelItemList here.
                        GoogleMessages chatModel = new GoogleMessages();
                        #region get flv data
                        // Same column-to-property mapping as in GetGoolgleResultJson, with the
                        // same comma rule.
                        foreach (TableModel tableModel in this.tableDelModels)
                        {
                            Column column = columnList.Find((Column t) => { return t.columnIndex == tableModel.Cid; });
                            if (column != null)
                            {
                                object value = null;
                                value = delData.ConvertColumnHexTextToObject(column);
                                if (value != null)
                                {
                                    this.properties = chatModel.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                                    foreach (PropertyInfo property in this.properties)
                                    {
                                        PropertyMappingAttribute[] propmMappingArray = (PropertyMappingAttribute[])
                                            property.GetCustomAttributes(typeof(PropertyMappingAttribute), true);
                                        if (propmMappingArray != null && propmMappingArray.Count() != 0
                                            && !string.IsNullOrEmpty(propmMappingArray[0].MatchName))
                                        {
                                            string propertyMatchName = !string.IsNullOrEmpty(propmMappingArray[0].MatchName)
                                                        ? propmMappingArray[0].MatchName.ToLower() : "";
                                            bool isCorrect = false;
                                            if (propertyMatchName.Contains(","))
                                            {
                                                if (propertyMatchName.Contains(tableModel.Name.ToLower()))
                                                { isCorrect = true; }
                                            }
                                            else { if (propertyMatchName.Equals(tableModel.Name.ToLower())) { isCorrect = true; } }
                                            if (isCorrect)
                                            {
                                                try
                                                {
                                                    if (delData.CheckPropertyTypeIsEqual(property, value))
                                                    {
                                                        if (property.PropertyType.Name.ToLower() == "string")
                                                        {
                                                            value = CommonTool.FilterTextContent(value.ToString());
                                                        }
                                                        property.SetValue(chatModel, value, null);
                                                    }
                                                    break;
                                                }
                                                catch { break; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        // A row with ThreadId -1 is ignored. Otherwise it is tied to the
                        // conversation whose ConversationId equals its ThreadId, and then to the
                        // first message in it with exactly the same Date.
                        if (chatModel.ThreadId != -1)
                        {
                            SMSChatDALModel dalModel = this.SMSDelItemList.Find((SMSChatDALModel chat) =>
                                { return chat.ConversationId == chatModel.ThreadId; });
                            if (dalModel != null)
                            {
                                SMSMessageDALModel model = dalModel.MessageList.Find((SMSMessageDALModel smsModel) => { return smsModel.Date == chatModel.Date; });
                                if (model != null)
                                {
                                    // Status 100 becomes MessageType 1; 1 and every other value
                                    // become 2. For example 100 gives 1, while 1 or 5 give 2.
                                    if (chatModel.MessageType == 1) { model.MessageType = 2; }
                                    else if (chatModel.MessageType == 100) { model.MessageType = 1; }
                                    else { model.MessageType = 2; }
                                }
                            }
                        }
                    }
                }
            }
            // The logged count does not change here, because this handler adds nothing.
            Trace.TraceInformation("Get deleted SMS data count:" + this.SMSDelItemList.Count);
        }
        /// <summary>
        /// 获取查询到的被删除的数据
        /// </summary>
        /// <param name="jsonString">数据库中已删除的数据</param>
        internal void GetResultJson(string jsonString)
        {
            // Same empty-input exit and row parsing as GetGoolgleResultJson.
            if (string.IsNullOrEmpty(jsonString)) { return; };
            DelDataSingleStand delData = DelDataSingleStand.CreateInstence();
            Dictionary<string, List<Column>> delRowDict = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);
            if (delRowDict != null)
            {
                //循环获取删除的数据
                foreach (string recordDateString in delRowDict.Keys)
                {
                    List<Column> columnList = delRowDict[recordDateString];
                    if (columnList != null && columnList.Count > 0)
                    {
                        CheckSuspendThread();
                        if (this.IsSkip) { break; }
                        // Each sms row is mapped into a fresh SMSChatDALModel with the same
                        // comma-aware matching as GetGoolgleResultJson.
                        SMSChatDALModel chatModel = new SMSChatDALModel();
                        #region get flv data
                        foreach (TableModel tableModel in this.tableDelModels)
                        {
                            Column column = columnList.Find((Column t) => { return t.columnIndex == tableModel.Cid; });
                            if (column != null)
                            {
                                object value = null;
                                value = delData.ConvertColumnHexTextToObject(column);
                                if (value != null)
                                {
                                    this.properties = chatModel.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                                    foreach (PropertyInfo property in this.properties)
                                    {
                                        PropertyMappingAttribute[] propmMappingArray = (PropertyMappingAttribute[])
                                            property.GetCustomAttributes(typeof(PropertyMappingAttribute), true);
                                        if (propmMappingArray != null && propmMappingArray.Count() != 0
                                            && !string.IsNullOrEmpty(propmMappingArray[0].MatchName))
                                        {
                                            string propertyMatchName = !string.IsNullOrEmpty(propmMappingArray[0].MatchName)
                                                        ? propmMappingArray[0].MatchName.ToLower() : "";
                                            bool isCorrect = false;
                                            if (propertyMatchName.Contains(","))
                                            {
                                                if (propertyMatchName.Contains(tableModel.Name.ToLower()))
                                                { isCorrect = true; }
                                            }
                                            else { if (propertyMatchName.Equals(tableModel.Name.ToLower())) { isCorrect = true; } }
                                            if (isCorrect)
                                            {
                                                try
                                                {
                                                    if (delData.CheckPropertyTypeIsEqual(property, value))
                                                    {
                                                        if (property.PropertyType.Name.ToLower() == "string")
                                                        {
                                                            value = CommonTool.FilterTextContent(value.ToString());
                                                        }
                                                        property.SetValue(chatModel, value, null);
                                                    }
                                                    break;
                                                }
                                                catch { break; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        // Only rows with text go on. The address matching below picks the first
                        // conversation in SMSDelItemList whose addresses fit.
                        if (!string.IsNullOrEmpty(chatModel.SmsText))
                        {
                            //查询是否有已存在的了
                            SMSChatDALModel dalModel = null;
                            foreach (SMSChatDALModel dal in this.SMSDelItemList)
                            {
                                // A conversation with no addresses is passed over, and the scan
                                // goes on with the conversations after it.
                                if (dal.AddressList.Count == 0) { continue; }
                                // With one address, the conversation's Address field is compared.
                                // Addresses of five characters or fewer match only exactly and
                                // never match longer ones. Two addresses longer than 13 must be
                                // equal. Otherwise the last four characters decide. For example,
                                // 5550001234 and +15550001234 both end in 1234 and match, while
                                // 12345 never matches 5550012345.
                                if (dal.AddressList.Count == 1)
                                {
                                    if (chatModel.Address.Length <= 5 && dal.Address.Length <= 5)
                                    {
                                        if (dal.Address != chatModel.Address) { continue; }
                                        dalModel = dal;
                                        break;
                                    }
                                    else if ((chatModel.Address.Length > 5 && dal.Address.Length <= 5) ||
                                             (chatModel.Address.Length <= 5 && dal.Address.Length > 5))
                                    { continue; }
                                    else
                                    {
                                        // Here both addresses are longer than five, so the last
                                        // four characters are always present. Only when both
                                        // exceed 13 characters is full equality required.
                                        if (chatModel.Address.Length > 13 && dal.Address.Length > 13)
                                        {
                                            if (dal.Address != chatModel.Address) { continue; }
                                            dalModel = dal;
                                            break;
                                        }
                                        else
                                        {
                                            string sendStr = chatModel.Address.Substring(chatModel.Address.Length - 4, 4);
                                            string lastStr = dal.Address.Substring(dal.Address.Length - 4, 4);
                                            if (sendStr != lastStr) { continue; }
                                            dalModel = dal;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // With several addresses, a short address must appear in
                                    // AddressList exactly. A longer one matches if any entry
                                    // longer than five ends in the same four characters.
                                    if (chatModel.Address.Length <= 5)
                                    {
                                        if (!dal.AddressList.Contains(chatModel.Address)) { continue; }
                                        dalModel = dal;
                                        break;
                                    }
                                    else
                                    {
                                        bool isCorrect = false;
                                        foreach (string dalAddress in dal.AddressList)
                                        {
                                            if (dalAddress.Length > 5)
                                            {
                                                string sendStr = chatModel.Address.Substring(chatModel.Address.Length - 4, 4);
                                                string lastStr = dalAddress.Substring(dalAddress.Length - 4, 4);
                                                if (sendStr == lastStr)
                                                {
                                                    isCorrect = true;
                                                    dalModel = dal;
                                                    break;
                                                }
                                            }
                                        }
                                        if (isCorrect) { break; }
                                    }
                                }
                            }
                            // No match creates a new conversation, with its address if non-empty
                            // and a message of SmsType 0. A conversation created with an empty
                            // address has an empty AddressList, so later rows never match it and
                            // each such row starts its own conversation.
                            if (dalModel == null)
                            {
                                if (!string.IsNullOrEmpty(chatModel.Address)) { chatModel.AddressList.Add(chatModel.Address); }
                                SMSMessageDALModel messageModel = new SMSMessageDALModel();
                                messageModel.SmsText = chatModel.SmsText;
                                messageModel.Date = chatModel.Date;
                                messageModel.IsRead = chatModel.IsRead;
                                messageModel.MessageType = chatModel.MessageType;
                                messageModel.SmsType = 0;
                                messageModel.Address = chatModel.Address;
                                if (!string.IsNullOrEmpty(chatModel.SmsText)) { chatModel.MessageList.Add(messageModel); }
                                this.SMSDelItemList.Add(chatModel);
                            }
                            else
                            {
                                // The address joins an existing conversation only if no entry
                                // contains it or is contained in it. So 5550001234 is not added
                                // beside +15550001234, while a different number ending in the same
                                // four digits is added.
                                string findStr = dalModel.AddressList.Find((string address) =>
                                    { return address.Contains(chatModel.Address) || chatModel.Address.Contains(address); });
                                if (string.IsNullOrEmpty(findStr) && !string.IsNullOrEmpty(chatModel.Address))
                                {
                                    if (!dalModel.AddressList.Contains(chatModel.Address))
                                        { dalModel.AddressList.Add(chatModel.Address); }
                                }
                                // The text and date check matters here because the sms table is
                                // scanned twice, once with the journal.
                                SMSMessageDALModel msgModel = dalModel.MessageList.Find((SMSMessageDALModel smsModel) =>
                                { return smsModel.SmsText == chatModel.SmsText && smsModel.Date == chatModel.Date; });
                                if (msgModel == null)
                                {
                                    SMSMessageDALModel messageModel = new SMSMessageDALModel();
                                    messageModel.SmsText = chatModel.SmsText;
                                    messageModel.Date = chatModel.Date;
                                    messageModel.IsRead = chatModel.IsRead;
                                    messageModel.MessageType = chatModel.MessageType;
                                    messageModel.SmsType = 0;
                                    messageModel.Address = chatModel.Address;
                                    if (!string.IsNullOrEmpty(chatModel.SmsText)) { dalModel.MessageList.Add(messageModel); }
                                }
                            }
                            // Counts accepted text rows, as in GetGoolgleResultJson.
                            this.index++;
                        }
                    }
                }
            }
            Trace.TraceInformation("Get deleted SMS data count:" + this.SMSDelItemList.Count);
        }
        /// <summary>
        /// 获取查询到的被删除的数据
        /// </summary>
        /// <param name="jsonString">数据库中已删除的数据</param>
        internal void GetPDUResultJson(string jsonString)
        {
            // Same empty-input exit and row parsing as the other handlers.
            if (string.IsNullOrEmpty(jsonString)) { return; };
            DelDataSingleStand delData = DelDataSingleStand.CreateInstence();
            Dictionary<string, List<Column>> delRowDict = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);
            if (delRowDict != null)
            {
                //循环获取删除的数据
                foreach (string recordDateString in delRowDict.Keys)
                {
                    List<Column> columnList = delRowDict[recordDateString];
                    if (columnList != null && columnList.Count > 0)
                    {
                        CheckSuspendThread();
                        if (this.IsSkip) { break; }
                        // Deleted pdu rows are only collected here, with no check on text.
                        // GetPartResultJson and GetThreadsResultJson read them later as fallback
                        // sources.
                        SMSChatDALModel chatModel = new SMSChatDALModel();
                        #region get flv data
                        foreach (TableModel tableModel in this.tableDelModels)
                        {
                            Column column = columnList.Find((Column t) => { return t.columnIndex == tableModel.Cid; });
                            if (column != null)
                            {
                                object value = null;
                                value = delData.ConvertColumnHexTextToObject(column);
                                if (value != null)
                                {
                                    this.properties = chatModel.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                                    foreach (PropertyInfo property in this.properties)
                                    {
                                        PropertyMappingAttribute[] propmMappingArray = (PropertyMappingAttribute[])
                                            property.GetCustomAttributes(typeof(PropertyMappingAttribute), true);
                                        if (propmMappingArray != null && propmMappingArray.Count() != 0
                                            && !string.IsNullOrEmpty(propmMappingArray[0].MatchName))
                                        {
                                            string propertyMatchName = !string.IsNullOrEmpty(propmMappingArray[0].MatchName)
                                                        ? propmMappingArray[0].MatchName.ToLower() : "";
                                            bool isCorrect = false;
                                            if (propertyMatchName.Contains(","))
                                            {
                                                if (propertyMatchName.Contains(tableModel.Name.ToLower()))
                                                { isCorrect = true; }
                                            }
                                            else { if (propertyMatchName.Equals(tableModel.Name.ToLower())) { isCorrect = true; } }
                                            if (isCorrect)
                                            {
                                                try
                                                {
                                                    if (delData.CheckPropertyTypeIsEqual(property, value))
                                                    {
                                                        if (property.PropertyType.Name.ToLower() == "string")
                                                        {
                                                            value = CommonTool.FilterTextContent(value.ToString());
                                                        }
                                                        property.SetValue(chatModel, value, null);
                                                    }
                                                    break;
                                                }
                                                catch { break; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        // Appends in scan order. pduDALList must already exist, which
                        // QueryDataBaseDelData ensures before this scan, and the list position is
                        // what the later positional fallback uses.
                        this.pduDALList.Add(chatModel);
                    }
                }
            }
            // The count logged is of SMSDelItemList, which this handler does not change.
            Trace.TraceInformation("Get deleted SMS data count:" + this.SMSDelItemList.Count);
        }
        /// <summary>
        /// 获取查询到的被删除的数据
        /// </summary>
        /// <param name="jsonString">数据库中已删除的数据</param>
        internal void GetPartResultJson(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString)) { return; };
            // i is the zero-based position of the current non-empty row. It advances for every
            // such row, including rows skipped for their content type or empty text, and serves as
            // an index into pduDALList when no better match exists.
            int i = 0;
            DelDataSingleStand delData = DelDataSingleStand.CreateInstence();
            Dictionary<string, List<Column>> delRowDict = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);
            if (delRowDict != null)
            {
                //循环获取删除的数据
                foreach (string recordDateString in delRowDict.Keys)
                {
                    List<Column> columnList = delRowDict[recordDateString];
                    if (columnList != null && columnList.Count > 0)
                    {
                        CheckSuspendThread();
                        if (this.IsSkip) { break; }
                        SMSChatDALModel chatModel = new SMSChatDALModel();
                        #region get flv data
                        foreach (TableModel tableModel in this.tableDelModels)
                        {
                            Column column = columnList.Find((Column t) => { return t.columnIndex == tableModel.Cid; });
                            if (column != null)
                            {
                                object value = null;
                                value = delData.ConvertColumnHexTextToObject(column);
                                if (value != null)
                                {
                                    this.properties = chatModel.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                                    foreach (PropertyInfo property in this.properties)
                                    {
                                        PropertyMappingAttribute[] propmMappingArray = (PropertyMappingAttribute[])
                                            property.GetCustomAttributes(typeof(PropertyMappingAttribute), true);
                                        if (propmMappingArray != null && propmMappingArray.Count() != 0
                                            && !string.IsNullOrEmpty(propmMappingArray[0].MatchName))
                                        {
                                            string propertyMatchName = !string.IsNullOrEmpty(propmMappingArray[0].MatchName)
                                                        ? propmMappingArray[0].MatchName.ToLower() : "";
                                            // Unlike the sms handlers, this match is always a
                                            // substring test, with or without a comma. So any
                                            // MatchName containing the column name qualifies;
                                            // smstext, for instance, would accept the text column.
                                            if (propertyMatchName.Contains(tableModel.Name.ToLower()))
                                            {
                                                try
                                                {
                                                    if (delData.CheckPropertyTypeIsEqual(property, value))
                                                    {
                                                        if (property.PropertyType.Name.ToLower() == "string")
                                                        {
                                                            value = CommonTool.FilterTextContent(value.ToString());
                                                        }
                                                        property.SetValue(chatModel, value, null);
                                                    }
                                                    break;
                                                }
                                                catch { break; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        // Only parts whose CT is exactly text/plain and whose text is non-empty
                        // become messages. Every other row still advances i.
                        if (chatModel.CT != "text/plain") { i += 1; continue; }
                        else
                        {
                            if (string.IsNullOrEmpty(chatModel.SmsText)) { i += 1; continue; }
                            else
                            {
                                // Address and type come first from smsAddressList entries whose
                                // MsgId equals PartMId. With several entries, each overwrites
                                // MessageType and Address so the last one wins, while every
                                // distinct non-empty address is collected in AddressList.
                                List<AddressDALModel> addressDALList = this.smsAddressList.FindAll((AddressDALModel address) => { return address.MsgId == chatModel.PartMId; });
                                if (addressDALList != null && addressDALList.Count > 0)
                                {
                                    foreach (AddressDALModel address in addressDALList)
                                    {
                                        chatModel.MessageType = address.MessageType;
                                        chatModel.Address = address.Address;
                                        if (!string.IsNullOrEmpty(address.Address) && !chatModel.AddressList.Contains(address.Address))
                                            { chatModel.AddressList.Add(address.Address); }
                                    }
                                }
                                else
                                {
                                    // With no address record, the first pdu whose text contains
                                    // this part's text supplies type, date and thread id. Failing
                                    // that, the pdu at position i is used, or the last pdu when i
                                    // is past the end; for example, with 3 pdu rows and i = 4,
                                    // pduDALList[2] is used. No address is assigned on this path.
                                    if (this.pduDALList != null && this.pduDALList.Count > 0)
                                    {
                                        bool isGetResult = false;
                                        foreach (SMSChatDALModel pduModel in this.pduDALList)
                                        {
                                            if (!string.IsNullOrEmpty(pduModel.SmsText) && pduModel.SmsText.Contains(chatModel.SmsText))
                                            {
                                                isGetResult = true;
                                                chatModel.MessageType = pduModel.MessageType;
                                                chatModel.Date = pduModel.Date;
                                                chatModel.ThreadId = pduModel.ThreadId;
                                                break;
                                            }
                                        }
                                        if (!isGetResult)
                                        {
                                            if (this.pduDALList.Count > i)
                                            {
                                                chatModel.MessageType = this.pduDALList[i].MessageType;
                                                chatModel.ThreadId = this.pduDALList[i].ThreadId;
                                                chatModel.Date = this.pduDALList[i].Date;
                                            }
                                            else
                                            {
                                                chatModel.MessageType = this.pduDALList[this.pduDALList.Count - 1].MessageType;
                                                chatModel.ThreadId = this.pduDALList[this.pduDALList.Count - 1].ThreadId;
                                                chatModel.Date = this.pduDALList[this.pduDALList.Count - 1].Date;
                                            }
                                        }
                                    }
                                }
                                //查询是否有已存在的了
                                SMSChatDALModel dalModel = null;
                                // Same address matching as in GetResultJson, applied to the
                                // address found above.
                                foreach (SMSChatDALModel dal in this.SMSDelItemList)
                                {
                                    if (dal.AddressList.Count == 0) { continue; }
                                    if (dal.AddressList.Count == 1)
                                    {
                                        if (chatModel.Address.Length <= 5 && dal.Address.Length <= 5)
                                        {
                                            if (dal.Address != chatModel.Address) { continue; }
                                            dalModel = dal;
                                            break;
                                        }
                                        else if ((chatModel.Address.Length > 5 && dal.Address.Length <= 5) ||
                                                 (chatModel.Address.Length <= 5 && dal.Address.Length > 5))
                                        { continue; }
                                        else
                                        {
                                            if (chatModel.Address.Length > 13 && dal.Address.Length > 13)
                                            {
                                                if (dal.Address != chatModel.Address) { continue; }
                                                dalModel = dal;
                                                break;
                                            }
                                            else
                                            {
                                                string sendStr = chatModel.Address.Substring(chatModel.Address.Length - 4, 4);
                                                string lastStr = dal.Address.Substring(dal.Address.Length - 4, 4);
                                                if (sendStr != lastStr) { continue; }
                                                dalModel = dal;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (chatModel.Address.Length <= 5)
                                        {
                                            if (!dal.AddressList.Contains(chatModel.Address)) { continue; }
                                            dalModel = dal;
                                            break;
                                        }
                                        else
                                        {
                                            bool isCorrect = false;
                                            foreach (string dalAddress in dal.AddressList)
                                            {
                                                if (dalAddress.Length > 5)
                                                {
                                                    string sendStr = chatModel.Address.Substring(chatModel.Address.Length - 4, 4);
                                                    string lastStr = dalAddress.Substring(dalAddress.Length - 4, 4);
                                                    if (sendStr == lastStr)
                                                    {
                                                        isCorrect = true;
                                                        dalModel = dal;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (isCorrect) { break; }
                                        }
                                    }
                                }
                                // A new conversation takes its address when that is not blank.
                                // Messages from part rows get SmsType 1.
                                if (dalModel == null)
                                {
                                    if (!string.IsNullOrEmpty(chatModel.Address.Trim()) && !chatModel.AddressList.Contains(chatModel.Address))
                                    { chatModel.AddressList.Add(chatModel.Address); }
                                    SMSMessageDALModel messageModel = new SMSMessageDALModel();
                                    messageModel.SmsText = chatModel.SmsText;
                                    messageModel.Date = chatModel.Date;
                                    messageModel.IsRead = chatModel.IsRead;
                                    messageModel.MessageType = chatModel.MessageType;
                                    messageModel.SmsType = 1;
                                    messageModel.Address = chatModel.Address;
                                    if (!string.IsNullOrEmpty(chatModel.SmsText)) { chatModel.MessageList.Add(messageModel); }
                                    this.SMSDelItemList.Add(chatModel);
                                }
                                else
                                {
                                    // There is no text and date check in this handler, so every
                                    // accepted part row adds a message to the matched
                                    // conversation.
                                    string findStr = dalModel.AddressList.Find((string address) =>
                                        { return address.Contains(chatModel.Address) || chatModel.Address.Contains(address); });
                                    if (string.IsNullOrEmpty(findStr) && !string.IsNullOrEmpty(chatModel.Address.Trim()) &&
                                        !dalModel.AddressList.Contains(chatModel.Address))
                                        { dalModel.AddressList.Add(chatModel.Address); }
                                    SMSMessageDALModel messageModel = new SMSMessageDALModel();
                                    messageModel.SmsText = chatModel.SmsText;
                                    messageModel.Date = chatModel.Date;
                                    messageModel.IsRead = chatModel.IsRead;
                                    messageModel.MessageType = chatModel.MessageType;
                                    messageModel.SmsType = 1;
                                    messageModel.Address = chatModel.Address;
                                    if (!string.IsNullOrEmpty(chatModel.SmsText)) { dalModel.MessageList.Add(messageModel); }
                                }
                                // Advances i only after a text row has been fully merged; the two
                                // skips above advance it on their own.
                                i += 1;
                            }
                        }
                    }
                }
            }
            Trace.TraceInformation("Get deleted SMS data count:" + this.SMSDelItemList.Count);
        }
        /// <summary>
        /// 获取查询到的被删除的数据
        /// </summary>
        /// <param name="jsonString">数据库中已删除的数据</param>
        internal void GetThreadsResultJson(string jsonString)
        {
            // Same empty-input exit and row parsing as the other handlers.
            if (string.IsNullOrEmpty(jsonString)) { return; };
            // Position of the current non-empty row, used exactly as in GetPartResultJson for the
            // pdu fallback. It advances once per row at the end.
            int i = 0;
            DelDataSingleStand delData = DelDataSingleStand.CreateInstence();
            Dictionary<string, List<Column>> delRowDict = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);
            if (delRowDict != null)
            {
                //循环获取删除的数据
                foreach (string recordDateString in delRowDict.Keys)
                {
                    List<Column> columnList = delRowDict[recordDateString];
                    if (columnList != null && columnList.Count > 0)
                    {
                        CheckSuspendThread();
                        if (this.IsSkip) { break; }
                        SMSChatDALModel chatModel = new SMSChatDALModel();
                        #region get flv data
                        foreach (TableModel tableModel in this.tableDelModels)
                        {
                            Column column = columnList.Find((Column t) => { return t.columnIndex == tableModel.Cid; });
                            if (column != null)
                            {
                                object value = null;
                                value = delData.ConvertColumnHexTextToObject(column);
                                if (value != null)
                                {
                                    this.properties = chatModel.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                                    foreach (PropertyInfo property in this.properties)
                                    {
                                        PropertyMappingAttribute[] propmMappingArray = (PropertyMappingAttribute[])
                                            property.GetCustomAttributes(typeof(PropertyMappingAttribute), true);
                                        if (propmMappingArray != null && propmMappingArray.Count() != 0
                                            && !string.IsNullOrEmpty(propmMappingArray[0].MatchName))
                                        {
                                            string propertyMatchName = !string.IsNullOrEmpty(propmMappingArray[0].MatchName)
                                                        ? propmMappingArray[0].MatchName.ToLower() : "";
                                            bool isCorrect = false;
                                            if (propertyMatchName.Contains(","))
                                            {
                                                if (propertyMatchName.Contains(tableModel.Name.ToLower()))
                                                { isCorrect = true; }
                                            }
                                            else { if (propertyMatchName.Equals(tableModel.Name.ToLower())) { isCorrect = true; } }
                                            if (isCorrect)
                                            {
                                                try
                                                {
                                                    if (delData.CheckPropertyTypeIsEqual(property, value))
                                                    {
                                                        if (property.PropertyType.Name.ToLower() == "string")
                                                        {
                                                            value = CommonTool.FilterTextContent(value.ToString());
                                                        }
                                                        property.SetValue(chatModel, value, null);
                                                    }
                                                    break;
                                                }
                                                catch { break; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        // An address mapped straight from the thread row is used as is.
                        if (!string.IsNullOrEmpty(chatModel.Address))
                        {
                            if (!chatModel.AddressList.Contains(chatModel.Address)) { chatModel.AddressList.Add(chatModel.Address); }
                        }
                        else
                        {
                            // Otherwise the smsAddressList entries whose MsgId equals
                            // CanonicalAddressId supply type and address, with the last entry
                            // winning.
                            List<AddressDALModel> addressDALList = this.smsAddressList.FindAll((AddressDALModel address) => { return address.MsgId == chatModel.CanonicalAddressId; });
                            if (addressDALList != null && addressDALList.Count > 0)
                            {
                                foreach (AddressDALModel address in addressDALList)
                                {
                                    chatModel.MessageType = address.MessageType;
                                    chatModel.Address = address.Address;
                                    if (!chatModel.AddressList.Contains(address.Address)) { chatModel.AddressList.Add(address.Address); }
                                }
                            }
                            else
                            {
                                // Without an address record, this uses the same pdu fallback as
                                // GetPartResultJson, keyed on this row's text and position i.
                                if (this.pduDALList != null && this.pduDALList.Count > 0)
                                {
                                    bool isGetResult = false;
                                    foreach (SMSChatDALModel pduModel in this.pduDALList)
                                    {
                                        if (!string.IsNullOrEmpty(pduModel.SmsText) && pduModel.SmsText.Contains(chatModel.SmsText))
                                        {
                                            isGetResult = true;
                                            chatModel.MessageType = pduModel.MessageType;
                                            chatModel.Date = pduModel.Date;
                                            chatModel.ThreadId = pduModel.ThreadId;
                                            break;
                                        }
                                    }
                                    if (!isGetResult)
                                    {
                                        if (this.pduDALList.Count > i)
                                        {
                                            chatModel.MessageType = this.pduDALList[i].MessageType;
                                            chatModel.ThreadId = this.pduDALList[i].ThreadId;
                                            chatModel.Date = this.pduDALList[i].Date;
                                        }
                                        else
                                        {
                                            chatModel.MessageType = this.pduDALList[this.pduDALList.Count - 1].MessageType;
                                            chatModel.ThreadId = this.pduDALList[this.pduDALList.Count - 1].ThreadId;
                                            chatModel.Date = this.pduDALList[this.pduDALList.Count - 1].Date;
                                        }
                                    }
                                }
                            }
                        }
                        //查询是否有已存在的了
                        SMSChatDALModel dalModel = null;
                        // Same address matching as in GetResultJson.
                        foreach (SMSChatDALModel dal in this.SMSDelItemList)
                        {
                            if (dal.AddressList.Count == 0) { continue; }
                            if (dal.AddressList.Count == 1)
                            {
                                if (chatModel.Address.Length <= 5 && dal.Address.Length <= 5)
                                {
                                    if (dal.Address != chatModel.Address) { continue; }
                                    dalModel = dal;
                                    break;
                                }
                                else if ((chatModel.Address.Length > 5 && dal.Address.Length <= 5) ||
                                         (chatModel.Address.Length <= 5 && dal.Address.Length > 5))
                                { continue; }
                                else
                                {
                                    if (chatModel.Address.Length > 13 && dal.Address.Length > 13)
                                    {
                                        if (dal.Address != chatModel.Address) { continue; }
                                        dalModel = dal;
                                        break;
                                    }
                                    else
                                    {
                                        string sendStr = chatModel.Address.Substring(chatModel.Address.Length - 4, 4);
                                        string lastStr = dal.Address.Substring(dal.Address.Length - 4, 4);
                                        if (sendStr != lastStr) { continue; }
                                        dalModel = dal;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (chatModel.Address.Length <= 5)
                                {
                                    if (!dal.AddressList.Contains(chatModel.Address)) { continue; }
                                    dalModel = dal;
                                    break;
                                }
                                else
                                {
                                    bool isCorrect = false;
                                    foreach (string dalAddress in dal.AddressList)
                                    {
                                        if (dalAddress.Length > 5)
                                        {
                                            string sendStr = chatModel.Address.Substring(chatModel.Address.Length - 4, 4);
                                            string lastStr = dalAddress.Substring(dalAddress.Length - 4, 4);
                                            if (sendStr == lastStr)
                                            {
                                                isCorrect = true;
                                                dalModel = dal;
                                                break;
                                            }
                                        }
                                    }
                                    if (isCorrect) { break; }
                                }
                            }
                        }
                        // A thread row creates a conversation even without text; only the message
                        // is skipped. Messages from thread rows get SmsType 1.
                        if (dalModel == null)
                        {
                            if (!string.IsNullOrEmpty(chatModel.Address.Trim()) && !chatModel.AddressList.Contains(chatModel.Address))
                            { chatModel.AddressList.Add(chatModel.Address); }
                            SMSMessageDALModel messageModel = new SMSMessageDALModel();
                            messageModel.SmsText = chatModel.SmsText;
                            messageModel.Date = chatModel.Date;
                            messageModel.IsRead = chatModel.IsRead;
                            messageModel.MessageType = chatModel.MessageType;
                            messageModel.SmsType = 1;
                            messageModel.Address = chatModel.Address;
                            if (!string.IsNullOrEmpty(chatModel.SmsText)) { chatModel.MessageList.Add(messageModel); }
                            this.SMSDelItemList.Add(chatModel);
                        }
                        else
                        {
                            string findStr = dalModel.AddressList.Find((string address) =>
                                { return address.Contains(chatModel.Address) || chatModel.Address.Contains(address); });
                            if (string.IsNullOrEmpty(findStr) && !string.IsNullOrEmpty(chatModel.Address.Trim()) &&
                                !dalModel.AddressList.Contains(chatModel.Address))
                            { dalModel.AddressList.Add(chatModel.Address); }
                            // An existing conversation with no contact name takes the one from
                            // this row; a name already present is kept.
                            if (string.IsNullOrEmpty(dalModel.ContactName) && !string.IsNullOrEmpty(chatModel.ContactName))
                            { dalModel.ContactName = chatModel.ContactName; }
                            SMSMessageDALModel messageModel = new SMSMessageDALModel();
                            messageModel.SmsText = chatModel.SmsText;
                            messageModel.Date = chatModel.Date;
                            messageModel.IsRead = chatModel.IsRead;
                            messageModel.MessageType = chatModel.MessageType;
                            messageModel.SmsType = 1;
                            messageModel.Address = chatModel.Address;
                            if (!string.IsNullOrEmpty(chatModel.SmsText)) { dalModel.MessageList.Add(messageModel); }
                        }
                        // Advances once for every non-empty row that got this far.
                        i += 1;
                    }
                }
            }
            Trace.TraceInformation("Get deleted SMS data count:" + this.SMSDelItemList.Count);
        }
        /// <summary>
        /// 获取查询到的被删除的数据
        /// </summary>
        /// <param name="jsonString">数据库中已删除的数据</param>
        internal void GetAddressResultJson(string jsonString)
        {
            // Same empty-input exit and row parsing as the other handlers.
            if (string.IsNullOrEmpty(jsonString)) { return; };
            DelDataSingleStand delData = DelDataSingleStand.CreateInstence();
            Dictionary<string, List<Column>> delRowDict = JsonSerializer.Parse<Dictionary<string, List<Column>>>(jsonString);
            if (delRowDict != null)
            {
                //循环获取删除的数据
                foreach (string recordDateString in delRowDict.Keys)
                {
                    List<Column> columnList = delRowDict[recordDateString];
                    if (columnList != null && columnList.Count > 0)
                    {
                        CheckSuspendThread();
                        if (this.IsSkip) { break; }
                        // Rows fill an AddressDALModel. As in GetPartResultJson, matching is a
                        // plain substring test.
                        AddressDALModel chatModel = new AddressDALModel();
                        #region get flv data
                        foreach (TableModel tableModel in this.tableDelModels)
                        {
                            Column column = columnList.Find((Column t) => { return t.columnIndex == tableModel.Cid; });
                            if (column != null)
                            {
                                object value = null;
                                value = delData.ConvertColumnHexTextToObject(column);
                                if (value != null)
                                {
                                    this.properties = chatModel.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                                    foreach (PropertyInfo property in this.properties)
                                    {
                                        PropertyMappingAttribute[] propmMappingArray = (PropertyMappingAttribute[])
                                            property.GetCustomAttributes(typeof(PropertyMappingAttribute), true);
                                        if (propmMappingArray != null && propmMappingArray.Count() != 0
                                            && !string.IsNullOrEmpty(propmMappingArray[0].MatchName))
                                        {
                                            string propertyMatchName = !string.IsNullOrEmpty(propmMappingArray[0].MatchName)
                                                        ? propmMappingArray[0].MatchName.ToLower() : "";
                                            if (propertyMatchName.Contains(tableModel.Name.ToLower()))
                                            {
                                                try
                                                {
                                                    if (delData.CheckPropertyTypeIsEqual(property, value))
                                                    {
                                                        if (property.PropertyType.Name.ToLower() == "string")
                                                        {
                                                            value = CommonTool.FilterTextContent(value.ToString());
                                                        }
                                                        property.SetValue(chatModel, value, null);
                                                    }
                                                    break;
                                                }
                                                catch { break; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        // Rows without an address change nothing.
                        if (!string.IsNullOrEmpty(chatModel.Address))
                        {
                            bool isFind = false;
                            // A deleted row merges into the entry with the same MsgId, which may
                            // have come from the live table. Otherwise a new entry is created and
                            // appended, even when no type rule below applies, in which case it
                            // keeps its default MessageType and Address.
                            AddressDALModel dalModel = this.smsAddressList.Find((AddressDALModel sms) => { return sms.MsgId == chatModel.MsgId; });
                            if (dalModel == null) { dalModel = new AddressDALModel(); dalModel.MsgId = chatModel.MsgId; isFind = true; }
                            // Type 137 with insert-address-token sets MessageType 2. Type 137 with
                            // any other address sets MessageType 1 and that address. Type 151 sets
                            // Address only if the entry is already MessageType 2. For example,
                            // rows for one message of (137, insert-address-token) then (151,
                            // 5550001234) give MessageType 2 and Address 5550001234; in the
                            // reverse order the 151 row is ignored.
                            if (chatModel.Address.Equals("insert-address-token") && chatModel.MessageType == 137) { dalModel.MessageType = 2; }
                            else if (!chatModel.Address.Equals("insert-address-token") && chatModel.MessageType == 137) { dalModel.MessageType = 1; dalModel.Address = chatModel.Address; }
                            else if (!chatModel.Address.Equals("insert-address-token") && chatModel.MessageType == 151 && dalModel.MessageType == 2)
                            { dalModel.Address = chatModel.Address; }
                            if (isFind) { this.smsAddressList.Add(dalModel); }
                        }
                    }
                }
            }
            // The logged count is of conversations, which this handler does not change.
            Trace.TraceInformation("Get deleted SMS data count:" + this.SMSDelItemList.Count);
        }
        #endregion

        #region Object Util
        /// <summary>
        /// 获取sms_attach表对象
        /// </summary>
        private void GetSMSAttachAddressTableObject()
        {
            // Reads the live addr table through the open dbConnection. Without that table,
            // smsAddressList keeps its earlier value.
            if (this.CheckTableExist("addr"))
            {
                // Any previous list is discarded, so each run rebuilds it before the deleted addr
                // rows are merged in.
                if (this.smsAddressList != null && this.smsAddressList.Count > 0)
                { this.smsAddressList.Clear(); this.smsAddressList = null; }
                this.smsAddressList = new List<AddressDALModel>();
                using (SQLiteCommand cmd = new SQLiteCommand(this.dbConnection))
                {
                    string sqlString = "select msg_id,address,type from addr"; cmd.CommandText = sqlString;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            bool isFind = false;
                            // msg_id and type are read by ordinal as integers and address by name,
                            // matching the select order above.
                            int msgIdId = reader.GetInt32(0);
                            AddressDALModel addressModel = this.smsAddressList.Find((AddressDALModel sms) => { return sms.MsgId == msgIdId; });
                            if (addressModel == null)
                            { addressModel = new AddressDALModel(); addressModel.MsgId = msgIdId; isFind = true; }
                            int messageType = reader.GetInt32(2);
                            string address = reader["address"].ToString();
                            // Rows with an empty address are skipped entirely, type included. The
                            // rules that follow are the same as in GetAddressResultJson, so row
                            // order matters here too.
                            if (!string.IsNullOrEmpty(address))
                            {
                                if (address.Equals("insert-address-token") && messageType == 137) { addressModel.MessageType = 2; }
                                else if (!address.Equals("insert-address-token") && messageType == 137) { addressModel.MessageType = 1; addressModel.Address = address; }
                                else if (!address.Equals("insert-address-token") && messageType == 151 && addressModel.MessageType == 2)
                                { addressModel.Address = address; }
                                // Only entries first seen in this read are appended. Later rows
                                // for the same msg_id update that entry in place.
                                if (isFind) { this.smsAddressList.Add(addressModel); }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取conversations表对象
        /// </summary>
        private void GetConversationTableObject()
        {
            // Runs after both Google scans and links recovered conversations to the live
            // conversations table.
            if (this.CheckTableExist("conversations"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(this.dbConnection))
                {
                    string sqlString = "select _id,sms_thread_id from conversations"; cmd.CommandText = sqlString;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int smsid = reader.GetInt32(0);
                            int threadId = reader.GetInt32(1);
                            // A live row whose _id equals a recovered ConversationId copies its
                            // sms_thread_id into ThreadId of the first such conversation.
                            // Conversations with no live row keep their ThreadId.
                            SMSChatDALModel smsModel = this.SMSDelItemList.Find((SMSChatDALModel chat) => { return chat.ConversationId == smsid; });
                            if (smsModel != null) { smsModel.ThreadId = threadId; }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
