using System;

namespace Utilities.Converts
{
    public static class ConvertDateTime
    {
        /// <summary>
        /// A time stamp counted from 1 January of <paramref name="year"/> (UTC) to local time; the unit is
        /// told by size: seconds, milliseconds (beyond 1e11) or microseconds (beyond 1e14).
        /// </summary>
        public static DateTime ConvertDateTimeAuto(double timeStamp, int year = 1970)
        {
            double abs = Math.Abs(timeStamp);
            double seconds = abs > 1e14 ? timeStamp / 1e6 : abs > 1e11 ? timeStamp / 1e3 : timeStamp;
            return new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToLocalTime();
        }
    }
}
