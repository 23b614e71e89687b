/*
 * Decides whether a time-limited promotion alert should be shown, and in which of three states,
 * through one shared instance created lazily under a lock. CheckShowBlackFri first filters on
 * GoogleSubmitManager.trackSource and the current UI culture. It then applies a once-per-day
 * reminder date read from the root config. Finally it compares a network date, or the machine's
 * UTC clock when that is missing, against three fixed UTC boundaries held in instance fields. The
 * result is true, null or false.
 */
using System;

namespace Project.Shell.Utilities
{
    public class CustomUpdateHelper
    {
        private static CustomUpdateHelper editionHelper = null;
        private static object lockObject = new object();

        public static CustomUpdateHelper Instance
        {
            get
            {
                // The lock makes the null check and the creation one step, so concurrent first
                // calls through Instance create only one object.
                lock (lockObject)
                {
                    if (editionHelper == null)
                    {
                        return editionHelper = new CustomUpdateHelper();
                    }
                    return editionHelper;
                }

            }
        }

        public CustomUpdateHelper()
        {

        }


        /// <summary>
        /// 活动开始时间
        /// </summary>
        DateTime startTime = new DateTime(2021, 12, 22, 11, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 显示过期时间
        /// </summary>
        DateTime expiredTime = new DateTime(2022, 1, 2, 23, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 活动结束时间
        /// </summary>
        DateTime endTime = new DateTime(2022, 1, 5, 23, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 检查Black Fri条件
        /// </summary>
        /// <returns></returns>
        public bool? CheckShowBlackFri()
        {
            var language = Resource.Utilities.LanguageSwitchTool.Instance.CultureName;
            // Both substrings must be present. For example, a trackSource of "de" with culture
            // "de" passes, while the same source with culture "fr" returns false.
            if (!GoogleSubmitManager.trackSource.Contains("de") || !GoogleSubmitManager.trackSource.Contains(language))
                return false;

            //获取网络时间
            var date = Service.DllResSvrLibrary.Resister.RegisterTools.GetInstence().GetHttpWebDate(0);
            // A missing network date falls back to the local UTC clock instead of skipping the
            // check.
            if (date == null)
                date = DateTime.UtcNow;
            DateTime dt = ((DateTime)date);

            //每天只弹一次
            var lastRemind = global::Utilities.Config.ConfigTool.Instance.GetValveOfRoot<DateTime>(global::Utilities.Config.CRootKey.LastRemindBlackFridayKey);
            // Compares the stored reminder date with today's local date, so once the stored value
            // reaches today the alert stays suppressed until the next local day.
            if (lastRemind >= dt.ToLocalTime().Date)
                return false;

            // The outcome is false before startTime, true from startTime up to expiredTime, null
            // from expiredTime up to endTime, and false again from endTime on.
            bool? showAlert = false;
            if (dt >= startTime) //到达活动开始时间开始弹Alert
            {
                //显示过期状态
                if (dt >= expiredTime)
                {
                    //不再显示
                    if (dt >= endTime)
                    {
                        showAlert = false;
                    }
                    else
                    {
                        showAlert = null;
                    }
                }
                else //弹Alert，显示Update Now按钮
                {
                    showAlert = true;

                }
            }

            //返回显示结果
            return showAlert;
        }

    }
}
