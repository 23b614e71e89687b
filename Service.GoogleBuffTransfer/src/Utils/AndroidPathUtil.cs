/*
 * Turns absolute Android device paths into short relative paths. CutAndroidPath strips the known
 * storage prefixes, and GetAndroidFolder builds on it to keep only the folder part.
 */
using System;

namespace Service.GoogleBuffTransfer.Utils
{
    public class AndroidPathUtil
    {
        /// <summary>
        /// 去掉安卓本机路径
        /// </summary>
        /// <param name="origin"></param>
        /// <returns></returns>
        public static string CutAndroidPath(string origin)
        {
            // Replace removes every occurrence, not only a leading one:
            // /storage/emulated/0/DCIM/a.jpg gives DCIM/a.jpg.
            string ret = origin.Replace("/storage/emulated/0/", "");

            if (ret.StartsWith("/"))
            {
                // Handles the root written without a trailing slash, which the first replace
                // misses, so /storage/emulated/0 becomes empty.
                ret = ret.Replace("/storage/emulated/0", "");
            }

            if (ret.StartsWith("/storage/sdcard0"))
            {
                ret = ret.Replace("/storage/sdcard0", "");
            }

            if (ret.StartsWith("/storage/"))
            {
                ret = ret.Replace("/storage/", "");
            }

            // Paths under /data/, /system/ or /hw_product/ keep only the file name, so
            // /data/app/x.apk gives x.apk.
            if (ret.StartsWith("/data/"))
            {
                ret = ret.Substring(ret.LastIndexOf("/") + 1);
            }

            if (ret.StartsWith("/system/"))
            {
                ret = ret.Substring(ret.LastIndexOf("/") + 1);
            }

            if (ret.StartsWith("/hw_product/"))
            {
                ret = ret.Substring(ret.LastIndexOf("/") + 1);
            }

            return ret;
        }

        /// <summary>
        /// 只获得文件夹
        /// </summary>
        /// <param name="origin"></param>
        /// <returns></returns>
        public static string GetAndroidFolder(string origin)
        {
            string ret = CutAndroidPath(origin);

            if (ret.Contains("/"))
            {
                ret = ret.Substring(0, ret.LastIndexOf("/"));
            }

            if (ret.Contains("\\"))
            {
                ret = ret.Substring(0, ret.LastIndexOf("\\"));
            }

            // Once the last segment is cut, a result with no separator left is cleared:
            // DCIM/Camera/a.jpg gives DCIM/Camera, but DCIM/a.jpg gives an empty string.
            if (!ret.Contains("/") && !ret.Contains("\\"))
            {
                ret = "";
            }

            return ret;
        }
    }
}
