using System;

namespace Utilities.Converts
{
    public static class ConvertDateTimeExtension
    {
        /// <summary>
        /// Extension form for whole-number timestamps (seconds or milliseconds, counted from the
        /// given year).
        /// </summary>
        public static DateTime ConvertDateTimeAuto(this long timeStamp, int year = 1970)
        {
            return ConvertDateTime.ConvertDateTimeAuto(timeStamp, year);
        }
    }
}
