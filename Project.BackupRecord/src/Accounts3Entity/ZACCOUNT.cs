/*
 * Row shape for an account record; BackupAccountDb joins its Z_PK to ZACCOUNTPROPERTY.ZOWNER.
 */
using System;

namespace Project.BackupRecord.Accounts3Entity
{
    public class ZACCOUNT
    {
        public int Z_PK { get; set; }
        public Double? ZDATE { get; set; }
        public String ZOWNINGBUNDLEID { get; set; }
        public String ZUSERNAME { get; set; }
        public String ZACCOUNTDESCRIPTION { get; set; }
    }
}
