/*
 * Holds one saved media record. FileSize and Duration keep the raw strings they are given and also
 * parse them into Length and Time when the text is valid.
 */
using System;
using System.IO;

namespace Utilities.Config
{
    public class HistoryModel
    {
        private string fileSize;
        private string duration = "";

        public string FilePath { set; get; }
        public string FileName { set; get; }

        public DateTime CreateDateTime { set; get; }

        public string FileType { set; get; }

        public string ThumbPath { set; get; }

        /// <summary>
        /// e.g. "1048576" also sets Length to 1048576; text that is not a number leaves Length
        /// unchanged.
        /// </summary>
        public string FileSize { set=> fileSize = SetFileSize(value); 
            get => fileSize;
        }

        /// <summary>
        /// Stored as given; only parsable text such as "00:01:30" also updates Time.
        /// </summary>
        public string Duration { set => duration = SetDuration(value);
            get
            {
                return duration;
            }
        }
        public long Length
        {
            get; set;
        }

        /// <summary>
        /// Stays TimeSpan.MinValue until a parsable duration is assigned.
        /// </summary>
        public TimeSpan Time { get; set; } = TimeSpan.MinValue;

        /// <summary>
        /// Checked against the disk on every read, so the value can change between calls.
        /// </summary>
        public bool IsExists => File.Exists(FilePath);

        public HistoryModel()
        {
        }

        private string SetFileSize(string d)
        {
            if (long.TryParse(d, out var l))
            {
                Length = l;
            }

            return d;
        }

        private string SetDuration(string d)
        {
            if (!string.IsNullOrEmpty(d) && TimeSpan.TryParse(d, out var time))
            {
                Time = time;
            }

            return d;
        }
    }
}
