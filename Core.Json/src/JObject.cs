using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Core.Json
{
    /// <summary>
    /// json对象Parse 属性
    /// </summary>
    public static class JObject
    {
        /// <summary>
        /// 是否能对对象Parse 属性
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsAvailable(string value)
        {
            return Newtonsoft.Json.Linq.JObject.Parse(value)!=null;
        }

        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="text"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetProperty(string text, string key)
        {
            var result = string.Empty;
            var jsonObject = Newtonsoft.Json.Linq.JObject.Parse(text);
            if (jsonObject != null)
            {
                result = jsonObject[key]?.ToString();
            }

            return result;
        }
    }
}
