using Service.Google.Record;
using System.IO;

namespace Service.Google.Model
{
    /// <summary>
    /// One WhatsApp backup entry, filled either from the helper's info output or from local
    /// records.
    /// </summary>
    public class InfoModel
    {
        public string BackupPath { set; get; }
        public string name { set; get; }
        public string time { set; get; }
        public string version { set; get; }
        public string size { set; get; }
        public string Password_protected { set; get; }
        public string Messages { set; get; }
        public string Media_files { set; get; }
        public string Photos { set; get; }
        public string Videos { set; get; }
        public bool HasKey { set; get; }
        public string GoogleAccount { set; get; }
        public byte[] key { set; get; }
        public int ID { set; get; }
        public bool FromCloud { set; get; }

        private int _chatCount;
        public int ChatCount
        {
            set { _chatCount = value; }
            get
            {
                return _chatCount;
            }
        }
        /// <summary>
        /// Writes the current call and chat counts for ID back to the record database.
        /// </summary>
        public void EncryptionChanged()
        {
            BackupRecordService.Instance.UpdateGoogleBackup(ID, CallCount, ChatCount);
        }
        private int _callCount;
        public int CallCount
        {
            set { _callCount = value; }
            get
            {
                return _callCount;
            }
        }

        /// <summary>
        /// For newer backups (IsAbove14) a key file or decrypted msgstore.db in BackupPath counts;
        /// otherwise only a key file in the parent folder counts.
        /// </summary>
        public bool Decrypted
        {
            get
            {
                if (this.IsAbove14)
                {
                    return File.Exists(Path.Combine(this.BackupPath, "key")) ||
                        File.Exists(Path.Combine(this.BackupPath, @"files\DataBases\msgstore.db"));
                }
                return File.Exists(Path.Combine(Path.GetDirectoryName(this.BackupPath), "key"));
            }
        }

        public bool IsAbove14 { get; set; }
    }
}
