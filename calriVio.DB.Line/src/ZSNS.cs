/*
 * Row shape for a table holding a ZMID string alongside ZSNSUSERID, ZSNSUSERNAME and a nullable
 * ZSNSTYPE code, with Z_PK as its only non-nullable number.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZSNS
    {
        public ZSNS()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZSNSTYPE { get; set; }
        public string ZMID { get; set; }
        public string ZSNSUSERID { get; set; }
        public string ZSNSUSERNAME { get; set; }
    }
}
