/*
 * Row that BackupInfoRecordDb stores for a Google backup: descriptive text fields, an optional
 * key, and call and chat counts that are filled in when decryption is recorded.
 */
using SqlSugar;

namespace Project.BackupRecord.Model
{
    public class GoogleBackupInfo
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int ID { get; set; }
        public string BackupPath { get; set; }
        public string name { get; set; }
        public string time { get; set; }
        public string version { get; set; }
        public string size { get; set; }
        public string Password_protected { get; set; }
        public string Messages { get; set; }
        public string Media_files { get; set; }
        public string Photos { get; set; }
        public string Videos { get; set; }
        public string GoogleAccount { get; set; }
        /// <summary>
        /// This is the only column marked nullable; UpdateGoogleInfo can set it after the row is
        /// inserted.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public byte[] key { get; set; }

        public int CallCount { get; set; }

        public int ChatCount { get; set; }

        /// <summary>
        /// Set to true only by the UpdateGoogleInfo overload that also stores CallCount and
        /// ChatCount.
        /// </summary>
        public bool Decrypted { get; set; }

        public bool IsAbove14 { get; set; }
    }
}
