/*
 * Converts text to and from hexadecimal through its UTF-8 bytes, two hex digits per byte. Encoding
 * yields uppercase, while decoding accepts either case and reports bad input as an empty string or
 * null rather than throwing.
 */
using System;
using System.Linq;
using System.Text;

namespace Utilities.Encoder
{
    public class Hex
    {
        /// <summary>
        /// 字符串转16进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string EncryptStringToString(string str)  
        {
            // Trace: "Hi" gives bytes 0x48 0x69 and the result "4869"; a null str throws from
            // GetBytes.
            byte[] bytesParam = Encoding.UTF8.GetBytes(str);
            StringBuilder convert_result = new StringBuilder(bytesParam.Length * 2);

            foreach (byte item in bytesParam)
            {
                convert_result.AppendFormat("{0:x2}", item);   // 小写
            }
            // The format writes lowercase digits, which are raised here, so "c3a9" becomes "C3A9".
            return convert_result.ToString().ToUpper();
        }

        /// <summary>
        /// 16进制字符串转字符串
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static string DecryptStringToString(string hex) 
        {
            try
            {
                // A null array from ConvertHexStringToBytes makes GetString throw, so odd-length
                // or non-hex input ends as "".
                return Encoding.UTF8.GetString(ConvertHexStringToBytes(hex));
            }
            catch (Exception)
            {
                return "";
            }

        }
        public static byte[] ConvertHexStringToBytes(string hex)
        {
            try
            {

                 // Each even index starts a two-character pair, so "4869" is parsed at 0 and 2
                 // into 0x48 and 0x69. An odd length makes the last Substring throw, and a null or
                 // non-hex string throws too, each giving null; an empty string gives an empty
                 // array.
                 return Enumerable.Range(0, hex.Length)
                                 .Where(x => x % 2 == 0)
                                 .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                                 .ToArray();
            }
            catch (Exception)
            { return null; }


        }
    }
}
