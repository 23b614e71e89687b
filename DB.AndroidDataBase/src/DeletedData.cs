/*
 * Recovers deleted SQLite rows through a native library and decodes the hex-encoded cells it
 * reports. QueryDelData and QueryDelDataFromJournal check their inputs, build an ErrorLog folder
 * under the application data path, and hand the work to native exports, which deliver their output
 * as JSON text through the GetJson callback. QueryDelData needs Prepare to succeed on a temp file
 * before GetResult runs with the same paths. RowsData and Column are DataContract types for a row
 * as a list of columns, each with a kind, sizes and hex text, and CommonConvertHexTextMethod turns
 * that text into a long, double, string or byte array by its VKIND. CreateInstence hands out one
 * shared instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.IO;
using DB.AndroidDataBase.Utility;
using System.Diagnostics;
using System.Reflection;
using Utilities.Extensions;
using Utilities.AppTool;
namespace DB.AndroidDataBase
{
    /// <summary>
    /// A row as a list of Column entries, serialized under the JSON member name rowId.
    /// </summary>
    [DataContract]
    public class RowsData
    {
        [DataMember(Name = "rowId")]
        public List<Column> rowId { get; set; }
    }
    /// <summary>
    /// columnIndex, byteSize and findSize are carried through unchanged here; only vKind and data
    /// are read when a column is converted.
    /// </summary>
    [DataContract]
    public class Column
    {
        [DataMember(Name = "columnIndex")]
        public int columnIndex { get; set; }
        [DataMember(Name = "vKind")]
        public VKIND vKind { get; set; }
        [DataMember(Name = "byteSize")]
        public int byteSize { get; set; }
        [DataMember(Name = "findSize")]
        public int findSize { get; set; }

        /// <summary>
        /// Hex digits, two per byte; CommonConvertHexTextMethod uses vKind to read them as an
        /// integer, a double, UTF-8 text or raw bytes.
        /// </summary>
        [DataMember(Name = "data")]
        public string data { get; set; }
    }
    public class DelDataSingleStand
    {
        /// <summary>
        /// Holds the instance CreateInstence returns; it is built on the first call and nothing
        /// shown here resets it.
        /// </summary>
        private static DelDataSingleStand _instence = null;
        /// <summary>
        /// QueryDelData passes the database path, the error log path and a temp file path, and
        /// calls GetResult only when this returns true.
        /// </summary>
        [DllImport(@"ADSqliteLibrary.dll", EntryPoint = "Prepare", CallingConvention = CallingConvention.Cdecl)]
        public extern static bool Prepare(string path, string logPath, string tmp);
        /// <summary>
        /// Reports recovered rows of table_name through getJson; careColumnArray and careLen select
        /// columns and both picks how they combine, as the QueryDelData parameter notes describe.
        /// </summary>
        [DllImport(@"ADSqliteLibrary.dll", EntryPoint = "GetResult", CallingConvention = CallingConvention.Cdecl)]
        public extern static bool GetResult(GetJson getJson, string logPath, string path, string tmp, string table_name, int[] careColumnArray, int careLen, bool both);
        /// <summary>
        /// Reads the database together with its journal file; QueryDelDataFromJournal calls it
        /// without a Prepare step.
        /// </summary>
        [DllImport(@"ADSqliteLibrary.dll", EntryPoint = "GetJournalResult", CallingConvention = CallingConvention.Cdecl)]
        public extern static bool GetJournalResult(GetJson getJson, string logPath, string dbPath, string journalPath, string table_name, int[] careColumnArray, int careLen, bool both);

        public static DelDataSingleStand CreateInstence()
        {
            // The first call builds the instance and later calls return the stored one.
            if (_instence == null)
            {
                _instence = new DelDataSingleStand();
                return _instence;
            }
            else
                return _instence;
        }
        /// <summary>
        /// Query Deleted Data From Journal File
        /// </summary>
        public bool QueryDelDataFromJournal(string dbPath, string journalPath, string tableName, GetJson getJson, int[] careColumnArray,int careLen,bool both)
        {
            // Returns false before touching the native library if a path or the table name is null
            // or empty, the callback is missing, or either file does not exist.
            if (string.IsNullOrEmpty(dbPath) || string.IsNullOrEmpty(tableName) || getJson == null || string.IsNullOrEmpty(journalPath))
                return false;
            if (!File.Exists(dbPath) || !File.Exists(journalPath))
                return false;
            // Log and temp files live in an ErrorLog folder under the application data path; if
            // the combined path comes back null or empty, no native call is made and false is
            // returned.
            string logFilePath = StringExtension.Combine(ApplicationTool.GetAPPDATAPath(), "ErrorLog");
            if (!string.IsNullOrEmpty(logFilePath))
            {
                bool result;
                try
                {
                    logFilePath = Path.Combine(logFilePath, "errorLog.txt");
                    // The native result is returned as is; any managed exception, such as a
                    // failure to load the library, is traced and turned into false.
                    result = GetJournalResult(getJson, logFilePath, dbPath, journalPath, tableName, careColumnArray,careLen, both);
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning(string.Format("query {0} table error.Message:{1},Stack:{2}", tableName, ex.Message, ex.StackTrace));
                    result = false;
                }
                return result;
            }
            return false;
        }
        /// <summary>
        /// Query Deleted Data From DB File
        /// </summary>
        /// <param name="careLen">careColumnArray 数组长度，若为-1，则须制定care所有列，也无法指定列属性</param>
        /// <param name="both">true 为并行，false为或</param>
        public bool QueryDelData(string dbPath, string tableName, GetJson getJson, int[] careColumnArray,int careLen, bool both)
        {
            if (string.IsNullOrEmpty(dbPath) || string.IsNullOrEmpty(tableName) || getJson == null || !File.Exists(dbPath))
                return false;
            string logFilePath = StringExtension.Combine(ApplicationTool.GetAPPDATAPath(), "ErrorLog");
            if (!string.IsNullOrEmpty(logFilePath))
            {
                try
                {
                    // Prepare and GetResult get the same tmpPath, so both work on one temp file; a
                    // false from Prepare skips GetResult and ends in false.
                    string tmpPath = Path.Combine(logFilePath, "tmpFile.txt");
                    logFilePath = Path.Combine(logFilePath, "errorLog.txt");
                    if (Prepare(dbPath, logFilePath, tmpPath))
                    {
                        return GetResult(getJson, logFilePath, dbPath, tmpPath, tableName, careColumnArray,careLen, both);
                    }
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning(string.Format("query {0} table error.Message:{1},Stack:{2}", tableName, ex.Message, ex.StackTrace));
                }
            }
            return false;
        }

        /// <summary>
        /// Overload without the flag, so BLOBEX data comes back as UTF-8 text, not bytes.
        /// </summary>
        public object ConvertColumnHexTextToObject(Column columnType)
        {
            return CommonConvertHexTextMethod(columnType, false);
        }
        public object ConvertColumnHexTextToObject(Column columnType,bool isHexToByte)
        {
            return CommonConvertHexTextMethod(columnType, isHexToByte);
        }
        private object CommonConvertHexTextMethod(Column columnType, bool isHexToByte)
        {
            object result = null;
            try
            {
                // VINT is parsed as a 64-bit hex integer first, e.g. "FF" gives 255 and
                // "FFFFFFFFFFFFFFFF" gives -1; text that is not hex or has more than 16 digits
                // throws, leaves null, and is then read as a big-endian double, where invalid hex
                // gives 0.0.
                if (columnType.vKind == VKIND.VINT)
                {
                    try
                    {
                        result = Convert.ToInt64(columnType.data, 16);
                    }
                    catch
                    {
                        result = null;
                    }
                    if (result == null)
                        result = CommonTool.ConvertHexToDouble(columnType.data);
                }
                else if (columnType.vKind == VKIND.TEXT || columnType.vKind == VKIND.BLOBEX)
                {
                    // BLOBEX returns a byte array only when isHexToByte is set; otherwise TEXT and
                    // BLOBEX are both decoded as UTF-8.
                    if (isHexToByte && columnType.vKind == VKIND.BLOBEX)
                    {
                        result = CommonTool.ConvertHexToByte(columnType.data);
                    }
                    else
                    {
                        result = CommonTool.ConvertHexToText(columnType.data);
                    }
                }
                else if (columnType.vKind == VKIND.VFLOAT)
                    result = EightBytesToDouble(CommonTool.ConvertHexToByte(columnType.data), 8);
                else if (columnType.vKind == VKIND.RESERVED || (int)columnType.vKind == 0)
                    result = null;
            }
            catch (Exception ex)
            {
                // Each branch assigns result only as its last step, so an exception leaves null,
                // which is returned after tracing.
                Trace.TraceWarning(string.Format("Data:{0} convert failed.Message:{1},Stack:{2}", columnType.data, ex.Message, ex.StackTrace));
            }
            return result;
        }

        /// <summary>
        /// Turns each hex digit pair into a byte in string order and reads the first four bytes as
        /// a float in machine byte order; an odd trailing digit is dropped, and fewer than eight
        /// digits throw from BitConverter.ToSingle.
        /// </summary>
        private float HexToFloat(string p_strRaw)
        {
            int n_dataLength = p_strRaw.Length;  //需传入的参数小于8位，大于8位无效  
            byte[] bBuf = new byte[n_dataLength / 2];
            for (int iloop = 0; iloop < n_dataLength / 2; iloop++)
            {
                bBuf[iloop] = Convert.ToByte(p_strRaw.Substring(iloop * 2, 2), 16);
            }
            //如果是网络字节序列最好调换一下字节顺序  
            return BitConverter.ToSingle(bBuf, 0);//直接转码  
        }

        /// <summary>
        /// Decodes 8 big-endian bytes as an IEEE 754 double by hand: 1 sign bit, 11 exponent bits,
        /// 52 mantissa bits. Worked: 1.5 is 3F F8 00 00 00 00 00 00, so sign is 0, exponent bits
        /// are 0x3F0 | 0xF = 1023, exp = 0, value starts at 2^0 = 1 and the first mantissa bit adds
        /// 0.5, giving 1.5.
        /// </summary>
        private double EightBytesToDouble(byte[] byteArray, int len)
        {
            if (len != 8 || byteArray.Length != 8)
                return 0;
            int sgin = 0;
            int exp = 0;//指数  
            double value = 0;
            double result = 0;
            sgin = (int)byteArray[0] >> 7;//符号位  


            //exp  
            int b1 = (byteArray[0] & 0x7f) << 4;
            //value 总长度7+8+8+8+8+8+8=55bit  
            int b2 = (byteArray[1] >> 4) & 0x0f;

            exp = (b1 | b2) - 1023;//偏移量  
            // Only exponents from -1 to 52 are decoded bit by bit; anything outside that range,
            // including 0.0, subnormals, infinity and NaN, is read directly from the 64 bits.
            if (exp > 52 || exp < -1)
            {
                long bits = 0;
                for (int i = 0; i < len; i++)
                    bits = (bits << 8) | byteArray[i];
                return BitConverter.Int64BitsToDouble(bits);
            }
            // Spreads all 64 bits, most significant first, into value_array: index 0 is the sign,
            // 1 to 11 the exponent, 12 onward the mantissa. The shifting clears every byte of the
            // caller's array.
            IList<int> value_array = new List<int>();
            for (int i = 0; i < len; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    value_array.Add((byteArray[i] & 0x80) >> 7);
                    byteArray[i] = (byte)(byteArray[i] << 1);
                }
            }

            // The implicit leading 1 becomes 2^exp; the next loop adds mantissa bits that fall
            // above the binary point, and the one after adds the rest as halves, quarters and so
            // on.
            value = Math.Pow(2.0, exp);
            for (int i = exp - 1; i > -1; i--)
            {
                value += (double)value_array[12 + (exp - i - 1)] * (double)Math.Pow(2.0, i);
            }

            for (int i = 0; i < 52 - exp; i++)
            {
                value += value_array[12 + exp + i] * (double)Math.Pow(0.5, i + 1);
            }

            if (sgin == 1)
                result = -value;
            else
                result = value;
            return result;
        }
        /// <summary>
        /// Compares full type names, so only an exact runtime type match counts: an int value
        /// against a long property gives false. A null propertyInfo gives false; data must be
        /// non-null because its type is read.
        /// </summary>
        public bool CheckPropertyTypeIsEqual(PropertyInfo propertyInfo, Object data)
        {
            if (propertyInfo == null)
                return false;
            string objType1 = propertyInfo.PropertyType.FullName;
            string objType2 = data.GetType().FullName;
            if (objType1 == objType2)
                return true;
            return false;
        }

        /// <summary>
        /// Callback type the native exports invoke with JSON text.
        /// </summary>
        public delegate void GetJson(string json);
    }
}
