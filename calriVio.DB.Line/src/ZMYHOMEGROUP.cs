/*
 * Row shape for a home-group table. ZNAME is its only text column, and the member count, order and
 * update markers are nullable ints, so a null must be handled before any arithmetic on them.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZMYHOMEGROUP
    {
        public ZMYHOMEGROUP()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZGID { get; set; }
        public Nullable<int> ZMEMBERCNT { get; set; }
        public Nullable<int> ZMEMBERUPDATED { get; set; }
        public Nullable<int> ZORDERNO { get; set; }
        public Nullable<int> ZSYNCMEMBERUPDATED { get; set; }
        public string ZNAME { get; set; }
    }
}
