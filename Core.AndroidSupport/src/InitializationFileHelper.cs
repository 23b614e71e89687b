/*
 * Windows INI file access through the kernel32 profile functions, plus a reader for resources
 * embedded in this assembly. Writes create the file first if it is missing. Reads return "", or an
 * empty array, when nothing is found.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Core.AndroidSupport
{
    public static class InitializationFileHelper
    {
        [DllImport("kernel32")]
        public static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retval, int size, string filePath);
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, [In, Out] char[] lpReturnedString, int size, string filePath);

        /// <summary>
        /// Returns the native function's result. A new file is created empty before writing.
        /// </summary>
        public static long writeValue(string section, string key, string value, string iniPath)
        {
            //文件检测
            fileDetect(iniPath);
            return WritePrivateProfileString(section, key, value, iniPath);
        }

        /// <summary>
        /// Missing sections or keys give the default "". Values longer than the 500-character
        /// buffer are cut off.
        /// </summary>
        public static string getValue(string section, string key, string iniPath)
        {
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(section, key, "", temp, 500, iniPath);
            return temp.ToString();
        }

        /// <summary>
        /// 文件检测
        /// </summary>
        /// <param name="path">文件路径</param>
        private static void fileDetect(string path)
        {
            if (!File.Exists(path))
            {
                // Close releases the handle that File.Create opens, so the native write can then
                // open the file.
                File.Create(path).Close();
            }
        }

        /// <summary>  
        /// 根据Key读取对应节点里面的所有值  
        /// </summary>  
        /// <param name="section">节点名称[如[TypeName]]</param>  
        /// <param name="iniPath">INI文件路径</param>  
        public static string[] iniGetAllKeys(string section, string iniPath)
        {
            string[] result = new string[0];
            // An empty section throws ArgumentException. With a null key, the native call fills
            // the buffer with every key name in the section, each ended by '\0'.
            if (string.IsNullOrEmpty(section))
                throw new ArgumentException("No Section", "section");
            char[] chars = new char[10240];
            int bytesReturned = GetPrivateProfileString(section, null, null, chars, 10240, iniPath);
            if (bytesReturned != 0)
            {
                // new char[1] holds a single '\0', so the split yields the key names and drops the
                // empty tail of the 10240-character buffer.
                result = new string(chars).Split(new char[1], StringSplitOptions.RemoveEmptyEntries);
            }
            return result;
        }



        /// <summary>
        /// Returns null when the resource name is unknown or reading fails. The stream is closed in
        /// every case.
        /// </summary>
        public static byte[] GetResourceFile(string resouece)
        {
            byte[] resultBuffer = null;
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resouece);
            if (stream == null) return null;
            try
            {
                int inLen = (int)stream.Length;
                resultBuffer = new byte[inLen];
                stream.Read(resultBuffer, 0, inLen);
            }
            catch (Exception ex)
            {
                resultBuffer = null;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return resultBuffer;
        }
    }
}
