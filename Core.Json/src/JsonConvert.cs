using Newtonsoft.Json;
using System;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;

namespace Core.Json
{
    /// <summary>
    /// json进行序列化和反序列化操作的方法
    /// </summary>
    public static class JsonConvert
    {
        static JsonConvert()
        {
            var jsonStream = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Newtonsoft.Json.dll");
            if (File.Exists(jsonStream)) return;

            var fileName = "Core.Json.Resource.Newtonsoft.Json.dll";
            var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName);
            if (resourceStream != null)
            {
                var fileBuffer = new byte[resourceStream.Length];
                resourceStream.Read(fileBuffer, 0, (int)resourceStream.Length);
                using (FileStream fileStream = new FileStream(jsonStream, FileMode.Create))
                {
                    fileStream.Write(fileBuffer, 0, fileBuffer.Length);
                }
                resourceStream.Dispose();
            }
        }

        /// <summary>
        /// 将指定的字符串反序列化为一个对象
        /// </summary>
        /// <typeparam name="T">泛型类型</typeparam>
        /// <param name="str">要反序列化的字符串</param>
        /// <returns>一个泛型变量</returns>
        public static T DeserializeObject<T>(string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                {
                    return default(T);
                }
                JsonSerializerSettings setting = new JsonSerializerSettings();
                setting.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(str, setting);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("deserialize <" + str + "> exception: " + ex.Message);
                return default(T);
            }
        }

        /// <summary>
        /// 将指定的字符串反序列化为T类型集合
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="str">json object 列表</param>
        /// <returns>类型集合</returns>
        public static List<T> DeserializeObjectList<T>(string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                {
                    return null;
                }
                JsonSerializerSettings setting = new JsonSerializerSettings();
                setting.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<T>>(str, setting);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("deserialize <" + str + "> exception: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 将对象序列化为string
        /// </summary>
        /// <param name="serializerObject">需要序列化的对象</param>
        /// <returns>序列化后的string</returns>
        public static string SerializeObject(object serializerObject)
        {
            string jsonString = "";
            try
            {
                if (serializerObject == null)
                {
                    return jsonString;
                }
                JsonSerializerSettings setting = new JsonSerializerSettings();
                setting.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
                jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(serializerObject, setting);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("serialize exception: " + ex.Message);
            }
            return jsonString;
        }
    }
}
