using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace Resource.Utilities
{
    /// <summary>
    /// ResourceManager Manager
    /// 资源Key管理
    /// </summary>
    public static class ResourceManager
    {

        /// <summary>
        /// Get value from resource by key 
        /// 根据 Key 读取语言资源
        /// </summary>
        /// <param name="rescourceKey"></param>
        /// <returns></returns>
        public static string GetResourceValue(string rescourceKey)
        {
            // Returns null, not "", when the key is not found or no Application exists.
            string result = "";
            if (!string.IsNullOrEmpty(rescourceKey))
            {
                // The found resource is converted with ToString, so a non-string resource gives
                // its type or value text.
                result = Application.Current?.TryFindResource(rescourceKey)?.ToString();
            }
            return result;
        }

        /// <summary>
        /// 根据 Key 从资源中 读取某个值
        /// </summary>
        /// <param name="rescourceKey"></param>
        /// <returns></returns>
        public static object GetResourceObject(string rescourceKey)
        {
            object result = null;
            if (!string.IsNullOrEmpty(rescourceKey))
            {
                // Returns null for an empty key, a missing key, or when no Application exists.
                result = Application.Current?.TryFindResource(rescourceKey);
            }
            return result;
        }

        /// <summary>
        /// Get imagesource from resource by key
        /// 根据Key获取图片资源
        /// </summary>
        /// <param name="rescourceKey"></param>
        /// <returns></returns>
        public static ImageSource GetImageSourceValue(string rescourceKey)
        {
            ImageSource result = null;
            if (!string.IsNullOrEmpty(rescourceKey))
            {
                result = Application.Current?.TryFindResource(rescourceKey) as ImageSource;
            }
            return result;
        }

        /// <summary>
        /// The address of the image resource under the key (a BitmapImage gives its source Uri)
        /// </summary>
        public static string GetStringFromImageSource(string rescourceKey)
        {
            return GetImageSourceValue(rescourceKey)?.ToString();
        }

        /// <summary>
        /// Get Brush from resource by key 
        /// 根据key 获取笔刷
        /// </summary>
        /// <param name="rescourceKey"></param>
        /// <returns></returns>
        public static Brush GetBrushValue(string rescourceKey)
        {
            // Transparent is returned only for an empty key. A missing key or a non-Brush resource
            // gives null.
            Brush result = Brushes.Transparent;
            if (!string.IsNullOrEmpty(rescourceKey))
            {
                result = Application.Current?.TryFindResource(rescourceKey) as Brush;
            }
            return result;
        }

        private static void WriteError(string key, string message)
        {
            Trace.TraceWarning($"resource key <{key}> is not exists, message: {message}.");
        }
    }
}
