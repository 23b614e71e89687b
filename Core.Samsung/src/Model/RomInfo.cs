/*
 * Firmware preparation stages and one release's description; RomInfo objects sit in a list where
 * CurrentRom marks the one to download.
 */
using System;

namespace Core.Samsung.Model
{
    public enum PrepareRomStep
    {
        download = 0,
        decrypt = 1,
        /// <summary>
        /// CheckPacket shares the download value, so handlers cannot tell them apart.
        /// </summary>
        CheckPacket = download,
        // The Extract module's name for the download step.
        DownLoadFile = download
    }

    public class RomInfo
    {
        public bool CurrentRom { get; set; }
        public string PhoneName { get; set; }
        public string Model { get; set; }
        public string Region { get; set; }
        public string PDA { get; set; }
        public string CSC { get; set; }
        public string ModemCP { get; set; }
        public Version OSVersion { get; set; }
        public string ChangeList { get; set; }
        public DateTime BuildTime { get; set; }
    }

}
