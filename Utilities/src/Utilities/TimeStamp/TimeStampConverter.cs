using System;
using System.Linq;
using System.Diagnostics;

namespace Utilities.TimeStamp
{
    /// <summary>
    /// A high-low Time is a time that is defined as the number of seconds that have elapsed since a certain date. 
    /// Low Time is defined as the number of seconds that have elapsed since January 1, 1970, also referred to as the UNIX Epoch. 
    /// High Time is the same but based off of the date January 1, 2001. A Time is assumed to be in UTC Time in both cases.
    /// which, respectively, can be either in the past or in the future. 
    ///If the Time you’re working with is Low Time and you need to work with High Time, then use ConvertLowToHightTimeSeconds(double seconds).
    /// </summary>
    public class TimeStampConverter
    {
        /// <summary>
        /// Convert High TimeStamp to Low TimeStamp
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static double ConvertHightToLowTime(double seconds)
        {
            // The 2001 start has no DateTime kind and is used as UTC, so the difference below
            // counts UTC seconds since 1970.
            DateTime dtStart = new DateTime(2001, 1, 1, 0, 0, 0);
            dtStart = dtStart.AddSeconds(seconds);
            DateTime dtLow = new DateTime(1970, 1, 1, 0, 0, 0);
            TimeSpan ts = new TimeSpan(dtStart.Ticks - dtLow.Ticks);
            return ts.TotalSeconds;
        }


        /// <summary>
        /// convert low time(1970) to high time(2001)
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static double ConvertLowToHightTimeSeconds(double seconds)
        {
            // The span starts at zero, so any exception in the conversion makes the method return
            // 0.
            TimeSpan ts = new TimeSpan(0);
            try
            {
                var dtStart = Converts.ConvertDateTime.ConvertDateTimeAuto(seconds, 1970).ToLocalTime();
                var dt = new DateTime(2001, 1, 1, 0, 0, 0);
                ts = new TimeSpan(dtStart.Ticks - dt.Ticks);
            }
            catch (Exception error)
            {
                Trace.TraceError($"ConvertFailed : Error{error.Message}; Values:{seconds}");
            }

            return ts.TotalSeconds;
        }

        /// <summary>
        /// convert low time(1970) to high time(2001)
        /// </summary>
        /// <param name="milliSeconds"></param>
        /// <returns></returns>
        public static double ConvertLowToHightTimeMilliSeconds(double milliSeconds)
        {
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0);
            // The input is first scaled to the digit count of the current Unix millisecond count,
            // so a seconds value such as 1,700,000,000 is multiplied by 1000 before it is added.
            dtStart = dtStart.AddMilliseconds(ConvertUnitToMilliseconds(milliSeconds));
            DateTime dt = new DateTime(2001, 1, 1, 0, 0, 0);
            TimeSpan ts = new TimeSpan(dtStart.Ticks - dt.Ticks);
            return ts.TotalSeconds;
        }

        /// <summary>
        /// Convert current time to High TimeStamp
        /// </summary>
        /// <returns></returns>
        public static double ConvertCurrentToHightTime()
        {
            // UtcNow is subtracted from the kind-less 2001 start by raw ticks, so the result is
            // UTC seconds since 2001 whatever the local time zone is.
            DateTime dtNow = DateTime.UtcNow;
            DateTime dt = new DateTime(2001, 1, 1, 0, 0, 0);
            TimeSpan ts = new TimeSpan(dtNow.Ticks - dt.Ticks);
            return ts.TotalSeconds;
        }

        /// <summary>
        /// convert current time(UTC) to low time TimeStamp
        /// </summary>
        /// <returns></returns>
        public static double ConvertCurrentToLowTime()
        {
            DateTime dtNow = DateTime.UtcNow;
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            TimeSpan ts = new TimeSpan(dtNow.Ticks - dt.Ticks);
            return ts.TotalSeconds;
        }

        /// <summary>
        /// Convert High TimeStamp to DateTime
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static DateTime ConvertHightToTime(double seconds)
        {
            DateTime dt = new DateTime(2001, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(seconds).ToLocalTime();
            return dt;
        }

        /// <summary>
        /// Convert High TimeStamp to Minisecond
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static DateTime ConvertMiniHightToTime(double seconds)
        {
            DateTime dt = new DateTime(2001, 1, 1, 0, 0, 0);
            // The argument is added as milliseconds, not seconds.
            dt = dt.AddMilliseconds(seconds).ToLocalTime();
            return dt;
        }

        /// <summary>
        /// Convert Low TimeStamp to DateTime
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static DateTime ConvertLowToTime(double seconds)
        {
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(seconds).ToLocalTime();
            return dt;
        }

        /// <summary>
        /// Convert Low TimeStamp to DateTime
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static DateTime ConvertMiniLowToTime(double seconds)
        {
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddMilliseconds(seconds).ToLocalTime();
            return dt;
        }

        /// <summary>
        /// Get DateTime From 15 numbers timestamp, from Jan. 1, 2001 to now
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeFromTimeStamp2001(double timestamp)
        {
            // The current local time is the fallback if AddSeconds throws, for example when the
            // sum is out of the DateTime range.
            DateTime ret = DateTime.Now;
            try
            {
                // The start is made local once here, and ToLocalTime on a value that is already
                // local returns it unchanged, so the offset is applied only once.
                DateTime dt = new DateTime(2001, 1, 1, 0, 0, 0).ToLocalTime();
                ret = dt.AddSeconds(timestamp).ToLocalTime();
            }
            catch (Exception error)
            {
                System.Diagnostics.Trace.TraceInformation("Convert TimeStamp:" + timestamp.ToString());
                System.Diagnostics.Trace.TraceInformation("Convert DateTime from 2001 for double error:" + error.Message);
            }
            return ret;
        }

        /// <summary>
        /// Convert 15 timestamp to string, if converted fialed return ""
        /// </summary>
        /// <param name="date"></param>
        /// <param name="strFormat"></param>
        /// <returns></returns>
        public static string ConvertDecimalDateTimeToString(double date, string strFormat = "yyyy-MM-dd HH:mm:ss")
        {
            // An empty string is returned when AddSeconds goes out of range or strFormat is not a
            // valid format.
            string strText = "";
            try
            {
                DateTime dtStart = new DateTime(2001, 1, 1, 0, 0, 0);
                DateTime dt = dtStart.AddSeconds(date).ToLocalTime();
                strText = dt.ToString(strFormat);
            }
            catch (Exception error)
            {
                System.Diagnostics.Trace.TraceWarning($"StackTrace:{error.StackTrace}---Message:{error.Message}");
            }

            return strText;
        }

        /// <summary>
        /// Convert System DateTime to Timestamp(2001)
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static long Get2001TimeStampFromDate(DateTime date)
        {
            // Ticks are compared raw, whatever date.Kind is, and the cast to long truncates toward
            // zero.
            DateTime dtStart = new DateTime(2001, 1, 1, 0, 0, 0).ToLocalTime();
            TimeSpan toNow = new TimeSpan(date.Ticks - dtStart.Ticks);
            return (long)toNow.TotalSeconds;
        }

        /// <summary>
        /// Convert System DateTime to Timestamp (1970)
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static long GetTimeStampFromDate(DateTime date, int timezone)
        {
            //timezone : UTC: 0
            //GMT-08:00 timezone: -08:00
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0).AddHours(timezone);
            // The start above is shifted by timezone hours, which may be negative.
            // The result is in milliseconds, not seconds.
            TimeSpan toNow = new TimeSpan(date.Ticks - dtStart.Ticks);
            return (long)toNow.TotalMilliseconds;
        }

        /// <summary>
        /// Get DateTime From 13 numbers timestamp, from Jan. 1, 1970 to now
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeFromTimeStamp1970(long timeStamp)
        {
            // Integer division drops the sub-second part: 1,700,000,000,999 ms becomes
            // 1,700,000,000 s.
            return GetDateTimeFromTimeStamp1970(timeStamp / 1000, 0);
        }

        /// <summary>
        /// Get DateTime From seconds and seconds offset, from Jan. 1, 1970 to now
        /// seconds   = 3130000000 : return 1970-01-01 08:00:00
        /// secondOffset = 0        : return the local time
        /// secondOffset != 0       : return the time shifted by the offset, without local conversion
        /// </summary>
        /// <param name="seconds"></param>
        /// <param name="secondOffset"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeFromTimeStamp1970(long seconds, long secondOffset)
        {
            // This exact value always returns 1970-01-01 08:00 and ignores secondOffset.
            if (seconds == 3130000000)
            {
                return new DateTime(1970, 1, 1, 8, 0, 0);
            }
            else if (secondOffset == 0)
            {
                DateTime originDt = new DateTime(1970, 1, 1, 0, 0, 0);
                return originDt.AddSeconds(seconds).ToLocalTime();
            }
            else
            {
                DateTime originDt = new DateTime(1970, 1, 1, 0, 0, 0);
                // ToLocalTime is not applied here, so the result keeps the unspecified kind.
                return originDt.AddSeconds(seconds + secondOffset);
            }
        }

        /// <summary>
        /// Convert DateTime to TimeStamp
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static long GetTimeStamp1970(DateTime dt)
        {
            long iTimeStamp = 0;
            DateTime begin = new DateTime(1970, 1, 1, 0, 0, 0);

            // Dates at or before 1970 give 0, never a negative stamp.
            if (dt <= begin)
            {
                iTimeStamp = 0;
            }
            else
            {
                // The cast happens before the multiply, so the result is always a whole multiple
                // of 1000. For example, 1.7 s becomes 1000.
                iTimeStamp = (long)(dt - begin).TotalSeconds * 1000L;
            }
            return iTimeStamp;
        }

        /// <summary>
        /// Convert timestamp to 15X
        /// </summary>
        /// <param name="timeStamp">Timestamp</param>
        /// <returns></returns>
        public static double ConvertUnitToSeconds(double timeStamp)
        {
            // This cast throws OverflowException for NaN, infinity or values outside the decimal
            // range. Any fraction digits and the decimal point count toward the length.
            string strStamp = ((decimal)timeStamp).ToString();
            DateTime dtStart = DateTime.Now;
            dtStart = dtStart.ToUniversalTime();
            // 621355968000000000 is the tick count at 1970-01-01, so strLen is the digit count of
            // the current Unix seconds.
            string strLen = ((dtStart.Ticks - 621355968000000000) / 10000000).ToString();
            int iLen = strStamp.Length - strLen.Length;
            string strRate = "1";
            for (int i = 0; i < Math.Abs(iLen); i++)
            {
                strRate += "0";
            }

            int iRate;
            // The rate is 1 followed by |iLen| zeros. With 10 or more zeros it no longer fits in
            // an int, the parse fails, and the input is returned unchanged.
            if (int.TryParse(strRate, out iRate))
            {
                if (iLen > 0)
                {
                    // A longer stamp is divided and rounded away from zero: 1,700,000,000,000 (13
                    // digits against 10) becomes 1,700,000,000.
                    return Math.Round(timeStamp / iRate, MidpointRounding.AwayFromZero);
                }
                return timeStamp * iRate;
            }

            return timeStamp;
        }

        /// <summary>
        /// Convert timestamp to 13X
        /// </summary>
        /// <param name="timeStamp">Timestamp</param>
        /// <returns></returns>
        public static double ConvertUnitToMilliseconds(double timeStamp)
        {
            string strStamp = ((decimal)timeStamp).ToString();
            DateTime dtStart = DateTime.Now;
            dtStart = dtStart.ToUniversalTime();
            // The reference here is the digit count of the current Unix milliseconds, so a
            // 10-digit seconds stamp is multiplied by 1000.
            string strLen = ((dtStart.Ticks - 621355968000000000) / 10000).ToString();
            int iLen = strStamp.Length - strLen.Length;
            string strRate = "1";
            for (int i = 0; i < Math.Abs(iLen); i++)
            {
                strRate += "0";
            }

            int iRate;
            if (int.TryParse(strRate, out iRate))
            {
                if (iLen > 0)
                {
                    return Math.Round(timeStamp / iRate, MidpointRounding.AwayFromZero);
                }
                return timeStamp * iRate;
            }

            return timeStamp;
        }

        /// <summary>
        /// Returns the current local time
        /// </summary>
        /// <param name="millisecond"></param>
        /// <returns></returns>
        public static DateTime ConvertFromMillisecond(long millisecond)
        {
            // The argument is ignored.
            return DateTime.Now;
        }
    }
}
