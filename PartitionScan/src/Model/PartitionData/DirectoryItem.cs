/*
 * Holds one raw directory entry and the fields the FAT32 parser decodes from it; GetDateTime
 * unpacks the stored creation time and date into a DateTime, or returns null when any part falls
 * outside the checked ranges.
 */
using PartitionScan.Enum;
using System;
using System.Collections.Generic;

namespace PartitionScan.Model.PartitionData
{
    public class DirectoryItem
    {
        /// <summary>
        /// One entry is 32 bytes; the default constructor sizes Data to it and the parser steps
        /// through directories by it.
        /// </summary>
        internal static readonly int _dataLength = 32;

        public DirectoryItem()
        {
            Data = new byte[_dataLength];
            Child = new List<DirectoryItem>();
        }

        public DirectoryItem(long headerLength)
        {
            Data = new byte[headerLength];
        }

        public string Name;

        public long Position;

        public byte[] Data;

        public int CheckValue;

        public bool IsDeleted;

        public long ClusterBeginIndex;

        public long Length;

        public string Extension;

        public DirectoryType DocumentType;

        public List<DirectoryItem> Child;

        public bool IsExFATBegin;

        //创建时的毫秒
        public long Millisecond;

        //创建时分秒
        public long CreateTime;

        //创建时年月日
        public long CreateDate;

        public long DataBeginCluster;

        /// <summary>
        /// 获取该文件的创建时间
        /// </summary>
        /// <returns></returns>
        public DateTime? GetDateTime()
        {
            // The packed time holds the hour in the top 5 bits, the minute in the next 6 and
            // two-second units in the low 5, so 0x7C2F gives 15:33:30.
            var hour = Convert.ToString(CreateTime, 2).PadLeft(16, '0');
            int _hour = Convert.ToInt32(hour.Substring(0, 5), 2);
            int _minute = Convert.ToInt32(hour.Substring(5, 6), 2);
            int _second = Convert.ToInt32(hour.Substring(11, 5), 2) * 2;
            int _millisecond = (int)Millisecond * 20;

            var date = Convert.ToString(CreateDate, 2).PadLeft(16, '0');
            // The packed date holds years since 1980 in 7 bits, then the month in 4 and the day in
            // 5, so 0x5A21 gives 2025-01-01.
            int _year = Convert.ToInt32(date.Substring(0, 7), 2) + 1980;
            int _month = Convert.ToInt32(date.Substring(7, 4), 2);
            int _day = Convert.ToInt32(date.Substring(11, 5), 2);
            
            // Hour 0 and year 1980 are rejected too, so entries from the midnight hour also yield
            // null.
            if (_hour > 23 || _hour <= 0 || _minute > 59 || _millisecond < 0 ||
                _second > 59 || _second < 0 || _year > 2107 || _year <= 1980 ||
                _month > 12 || _month < 1 || _day > 31 || _day < 1)
            {
                return null;
            }

            DateTime time = default(DateTime);
            // The constructor still throws for days past a month's end, such as 30 February, which
            // also yields null.
            try
            {
                time = new DateTime(_year, _month, _day, _hour, _minute, _second);
                time = time.AddMilliseconds(_millisecond);
            }
            catch (Exception)
            {
                return null;
            }
            
            return time;
        }
    }
}
