using System;
using System.Collections.Generic;

namespace Utilities.Extensions
{
    public static class DictionaryExtension
    {
        public static T GetValue<T>(this Dictionary<string, object> dictionary, string key)
        {
            return GetValue<object, T>(dictionary, key);
        }

        /// <summary>
        /// The value under the key as T (converted where it is another convertible type); default(T) when missing or not convertible.
        /// </summary>
        public static T GetValue<TValue, T>(this Dictionary<string, TValue> dictionary, string key)
        {
            if (dictionary == null || key == null || !dictionary.TryGetValue(key, out TValue value) || value == null)
                return default(T);
            if (value is T result)
                return result;
            try
            {
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                return (T)(type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
