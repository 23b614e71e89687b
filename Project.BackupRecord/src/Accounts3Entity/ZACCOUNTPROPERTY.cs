/*
 * Key/value property row tied to an account by ZOWNER; only storefrontID rows are read.
 */
using System;

namespace Project.BackupRecord.Accounts3Entity
{
    public class ZACCOUNTPROPERTY
    {
        public int Z_PK { get; set; }
        public int ZOWNER { get; set; }
        public String ZKEY { get; set; }
        public byte[] ZVALUE { get; set; }
    }
}
