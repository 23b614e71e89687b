/*
 * Converts between JSON text and DataContract types through DataContractJsonSerializer, using
 * UTF-8 in both directions.
 */
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
namespace DB.AndroidDataBase.Utility
{
    public class JsonSerializer
    {
        /// <summary>
        /// 将json字符串转换为对象
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="jsonString">json字符串</param>
        /// <returns>转换后的结果</returns>
        public static T Parse<T>(string jsonString)
        {
            // Any failure, including malformed JSON or null input, is swallowed and default(T)
            // returned, so a null result for a class type looks the same as a JSON null.
            try
            {
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
                {
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
                    return (T)ser.ReadObject(ms);
                }
            }
            catch
            {
                return default(T);
            }
        }
        /// <summary>
        /// 将对象转换为json字符串
        /// </summary>
        /// <param name="jsonObject">转换的对象</param>
        /// <returns>string</returns>
        public static string Stringify(object jsonObject)
        {
            using (var ms = new MemoryStream())
            {
                // The runtime type, not the declared one, selects the contract, so the object must
                // be non-null; serialization errors are not caught here.
                var ser = new DataContractJsonSerializer(jsonObject.GetType());
                ser.WriteObject(ms, jsonObject);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
