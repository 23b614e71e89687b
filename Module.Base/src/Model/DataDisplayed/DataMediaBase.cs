/*
 * Adds a duration in seconds to file items, with a display string such as "01:02:05" for 3725
 * seconds.
 */
using System;

namespace Module.Base.Model.DataDisplayed
{
    public class DataMediaBase : DataFileBase
    {
        private uint duration = 0;

        public uint Duration
        {
            get => duration;
            set
            {
                // The "c" format gives hh:mm:ss, with a day prefix past 24 hours. For example,
                // 90061 seconds gives "1.01:01:01".
                DurationString = TimeSpan.FromSeconds(value).ToString("c");
                duration = value;
            }
        }

        public string DurationString { get; private set; } = "--";

    }
}
