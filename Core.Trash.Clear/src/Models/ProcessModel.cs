/*
 * Holds one row of adb shell ps output, with each column kept as raw text and filled in column
 * order by ScanProcess.
 */
namespace Core.Trash.Clear.Models
{
    public class ProcessModel
    {

        public string User { get; set; }

        public string Pid { get; set; }

        public string Ppid { get; set; }

        public string Vsz { get; set; }

        public string Rss { get; set; }

        public string WChan { get; set; }

        public string Addr { get; set; }


        public string S { get; set; }

        public string PackageName { get; set; }

    }
}
