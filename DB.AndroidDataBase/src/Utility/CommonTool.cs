/*
 * Static helpers for turning raw database values into usable ones: timestamps counted from 2001,
 * 1970 or 1904 into DateTime values, second counts into clock-style text, hex strings into bytes,
 * UTF-8 text, doubles and ints, byte counts into B, KB, MB or GB text, and text stripped of
 * control characters. The hex readers share GetBytes or the same two-digit pairing, and the hex
 * and date-text converters catch their own exceptions and return an empty or zero value instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DB.AndroidDataBase.Utility
{
    public static class CommonTool
    {
        /// <summary>
        /// 通过时间戳( 2001年1月1日)获取时间点
        /// </summary>
        /// <param name="timestamp">时间戳( 2001年1月1日开始后)</param>
        /// <returns>时间点</returns>
        public static DateTime GetDateTimeFromTimeStamp2001(uint timestamp)
        {
            // The epoch is built with unspecified kind, which ToLocalTime treats as UTC, so 0
            // gives midnight 2001-01-01 UTC shown in the local time zone.
            DateTime type = new DateTime(2001, 1, 1, 0, 0, 0);
            return type.AddSeconds(timestamp).ToLocalTime();
        }
        /// <summary>
        /// 根据时间戳获取时间
        /// </summary>
        public static DateTime GetDateTimeFromTimeStamp2001(double timestamp)
        {
            // Same 2001 epoch with fractional seconds; a value that goes past the DateTime range
            // throws from AddSeconds.
            DateTime type = new DateTime(2001, 1, 1, 0, 0, 0);
            return type.AddSeconds(timestamp).ToLocalTime();
        }
        /// <summary>
        /// 通过时间戳( 1970年1月1日)获取时间点
        /// </summary>
        /// <param name="timestamp">时间戳( 1970年1月1日开始后)</param>
        /// <returns>时间点</returns>
        public static DateTime GetDateTimeFromTimeStamp1970(double timestamp)
        {
            // Unix seconds: 86400 gives 1970-01-02 00:00 UTC, returned in local time.
            DateTime type = new DateTime(1970, 1, 1, 0, 0, 0);
            return type.AddSeconds(timestamp).ToLocalTime();
        }
        /// <summary>
        /// 根据时间戳获取时间
        /// </summary>
        public static DateTime GetDateTimeFromTimeStamp(uint timestamp)
        {
            // No local conversion here, so the result keeps unspecified kind; 3600 gives
            // 1904-01-01 01:00.
            DateTime type = new DateTime(1904, 1, 1);
            return type.AddSeconds(timestamp);
        }
        /// <summary>
        /// 通过时间获取时间戳
        /// </summary>
        public static uint GetTimeStampFromDate(DateTime date)
        {
            // Inverse of GetDateTimeFromTimeStamp, taken from the tick difference and ignoring the
            // date's kind; the cast drops the fraction, so 1904-01-01 00:01:30.9 gives 90.
            DateTime type = new DateTime(1904, 1, 1);
            TimeSpan timeSpan = new TimeSpan(date.Ticks - type.Ticks);
            return (uint)timeSpan.TotalSeconds;
        }

        public static string GetTimeString(long seconds)
        {
            // Splits seconds into hours, minutes and the rest: 3725 gives 1 h, 2 min, 5 s and the
            // text "01:02:05"; 65 gives "01:05" and 5 gives "00:05". Hours appear only when
            // non-zero, minutes always.
            int minute = (int)(seconds / 60);
            int hour = minute / 60;
            minute = minute - hour * 60;
            seconds = seconds - minute * 60 - hour * 3600;
            string strReturn = "";
            if (hour != 0)
            {
                strReturn += hour.ToString("00:");
            }
            if (minute != 0)
            {
                strReturn += minute.ToString("00:");
            }
            if (minute == 0)
            {
                strReturn += "00:";
            }
            strReturn += seconds.ToString("00");
            return strReturn;
        }

        public static string ConvertDecimalDateTimeToString(double date)
        {
            string result = "";
            try {
                // Same 2001 epoch and local conversion as GetDateTimeFromTimeStamp2001, formatted
                // as year-month-day hours:minutes:seconds; an out-of-range value is traced and
                // empty text is returned.
                DateTime time1 = new DateTime(2001, 1, 1, 0, 0, 0);
                DateTime time2 = time1.AddSeconds(date).ToLocalTime();
                 result = time2.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning("StackTrace:{0}---Message:{1}", ex.StackTrace, ex.Message);
            }
            return result;
        }

        public static byte[] ConvertHexToByte(string text)
        {
            List<byte> result = new List<byte>();
            try
            {
                // Reads two characters per byte: "4142" gives {0x41, 0x42}. An odd trailing digit
                // or a non-hex pair throws, and the bytes read before it are still returned; null
                // text gives an empty array.
                for (int i = 0; i < text.Length; i += 2)
                {
                    byte tmpValue = (byte)Convert.ToInt32(text[i].ToString() + text[i + 1].ToString(), 16);
                    result.Add(tmpValue);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning("ConvertHexToText Exception:" + ex.Message + "\r\n StackTrace:" + ex.StackTrace);
            }
            return result.ToArray();
        }

        public static string ConvertHexToText(string text)
        {
            string result = "";
            List<byte> Value = new List<byte>();
            try
            {
                for (int i = 0; i < text.Length; i += 2)
                {
                    byte value = (byte)Convert.ToInt32(text[i].ToString() + text[i + 1].ToString(), 16);
                    Value.Add(value);
                }
                // Decodes as UTF-8 only after every pair has parsed, so "414243" gives "ABC" while
                // a bad pair or odd length gives empty text, not a partial string.
                result = System.Text.Encoding.UTF8.GetString(Value.ToArray());
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning("ConvertHexToText Exception:" + ex.Message + "\r\n StackTrace:" + ex.StackTrace);
            }
            Value.Clear();
            Value = null;
            return result;
        }

        public static double ConvertHexToDouble(string text)
        {
            double result = 0;
            try
            {
                byte[] bt = GetBytes(text);
                    // GetBytes keeps the hex order, which is big-endian; reversing puts the bytes
                    // in the little-endian order BitConverter reads on little-endian machines, so
                    // "3FF0000000000000" gives 1.0. With more than 8 bytes only the last 16 hex
                    // digits count; fewer than 8 bytes throw and 0 is returned.
                    Array.Reverse(bt);
                result = BitConverter.ToDouble(bt, 0);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning("ConvertHexToText Exception:" + ex.Message + "\r\n StackTrace:" + ex.StackTrace+"Text:"+text);
            }
            return result;
        }

        public static int ConvertHexToInt(string text)
        {
            int result = 0;
            try
            {
                byte[] bt = GetBytes(text);
                // Same big-endian reading for 4 bytes: "0000000A" gives 10; with more bytes only
                // the last 8 hex digits count, and fewer than 4 bytes throw and give 0.
                Array.Reverse(bt);
                result = BitConverter.ToInt32(bt, 0);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning("ConvertHexToText Exception:" + ex.Message + "\r\n StackTrace:" + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Rewrites exponent notation from ToString as fixed digits and returns plain output
        /// unchanged. For 1.5E-05 the mantissa "1.5" has one fractional digit, so the format gets 1
        /// + 5 zeros after "0." and the result is "0.000015"; positive exponents get enough places
        /// for leftover mantissa digits, or "#.0". Any failure returns empty text.
        /// </summary>
        private static string doubleFormat(double doubleValue)
        {
            string doubleStr;
            int indexE;
            string format;
            try
            {
                doubleStr = doubleValue.ToString();
                indexE = doubleStr.ToUpper().IndexOf("E");
                format = "";
                if (indexE == -1)
                {
                    return doubleStr;
                }
                string xs = doubleStr.Substring(0, indexE);
                string Em = doubleStr.Substring(indexE + 1);
                if (Em.StartsWith("+"))
                { Em = Em.Substring(1); }
                int exps = int.Parse(Em);
                if (exps > 0)
                {
                    if (xs.Length - 2 - exps > 0)
                    {
                        format = "#.";
                        for (int i = 0; i < xs.Length - 2 - exps; i++)
                        {
                            format += (0).ToString();
                        }
                    }
                    else
                        format = "#.0";
                }
                else if (exps < 0)
                {
                    format = "0.";
                    for (int i = 0; i < xs.Substring(xs.IndexOf(".") + 1).Length - exps; i++)
                    {
                        format += (0).ToString();
                    }
                }
                else
                {
                    format = "#.0";
                }
                if (format.Length == 2)
                    format += (0).ToString();
                return doubleValue.ToString(format);
            }
            catch (Exception)
            {
            }
            return "";
        }
        //16进制字符串转byte[]
        public static byte[] GetBytes(string hexString)
        {
            // An odd trailing digit is dropped, so "ABC" gives one byte 0xAB; a non-hex pair
            // throws FormatException to the caller, as nothing here catches it.
            if (hexString.Length % 2 != 0)
            {
                hexString = hexString.Substring(0, hexString.Length - 1);
            }
            byte[] returnBytes = new byte[hexString.Length / 2];
            string hexval;
            int i = 0;
            for (int idx = 0; idx < returnBytes.Length; idx++)
            {
                hexval = hexString[i].ToString() + hexString[i + 1].ToString();
                returnBytes[idx] = HexToByte(hexval);
                i += 2;
            }
            return returnBytes;
        }
        private static byte HexToByte(string hex)
        {
            return Byte.Parse(hex, System.Globalization.NumberStyles.HexNumber);
        }

        public static string GetFileSizeString(long fileSizeBytes, int decimalPoints)
        {
            // Passes false for RemoveZero, so a zero size shows as "0 B" rather than empty text.
            return ConvertFileSize(fileSizeBytes, decimalPoints, false);
        }
        private static string ConvertFileSize(long fileSizeBytes, int decimalPoints, bool RemoveZero)
        {
            double mbSize = (double)fileSizeBytes / 1048576;
            double kbSize = (double)fileSizeBytes / 1024;

            // Units step at 1024: under 1024 bytes gives "N B"; more than 1024 MB gives GB to one
            // decimal with banker's rounding, ignoring decimalPoints; more than 1024 KB gives MB,
            // else KB, both rounded away from zero to decimalPoints. The checks are strict, so
            // 1048576 bytes shows as "1024 KB", and 1536 bytes with one decimal as "1.5 KB".
            if (fileSizeBytes < 1024)
            {
                if (RemoveZero)
                {
                    if (fileSizeBytes > 0)
                        return fileSizeBytes + " B";
                    else
                        return "";
                }
                else
                {
                    if (RemoveZero)
                    {
                        if (fileSizeBytes > 0)
                            return fileSizeBytes + " B";
                        else
                            return "";
                    }
                    else
                        return fileSizeBytes + " B";
                }
            }
            else if (mbSize > 1024)
            {
                double gbSize = (double)fileSizeBytes / 1073741824;
                if (RemoveZero)
                {
                    if (gbSize > 0)
                        return Math.Round(gbSize, 1, MidpointRounding.ToEven) + " GB";
                    else
                        return "";
                }
                else
                    return Math.Round(gbSize, 1, MidpointRounding.ToEven) + " GB";
            }
            else if (kbSize > 1024)
            {
                if (RemoveZero)
                {
                    if (mbSize > 0)
                        return Math.Round(mbSize, decimalPoints, MidpointRounding.AwayFromZero) + " MB";
                    else
                        return "";
                }
                else
                    return Math.Round(mbSize, decimalPoints, MidpointRounding.AwayFromZero) + " MB";
            }
            else
            {
                if (RemoveZero)
                {
                    if (kbSize > 0)
                        return Math.Round(kbSize, decimalPoints, MidpointRounding.AwayFromZero) + " KB";
                    else
                        return "";
                }
                else
                    return Math.Round(kbSize, decimalPoints, MidpointRounding.AwayFromZero) + " KB";
            }
        }


        public static object FilterTextContent(object content)
        {
            if (content == null)
                return content;
            // Null comes back unchanged; anything else becomes its ToString text with NUL, tab,
            // backspace, CR, LF and vertical tab removed, so the result is a string, e.g. "a" tab
            // "b" CR LF gives "ab".
            content = content.ToString().Replace("\0", "");
            content = content.ToString().Replace("\t", "");
            content = content.ToString().Replace("\b", "");
            content = content.ToString().Replace("\r", "");
            content = content.ToString().Replace("\n", "");
            content = content.ToString().Replace("\v", "");
            return content;
        }
    }
}
