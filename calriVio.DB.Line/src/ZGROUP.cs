/*
 * Row shape for a group table, one property per column. Z_PK is the only non-nullable number. The
 * flag and order columns are nullable ints, ZCREATEDTIME stays a raw nullable double, and ZID,
 * ZNAME and ZLINKINVITATION are plain strings.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZGROUP
    {
        public ZGROUP()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZALERT { get; set; }
        public Nullable<int> ZENABLE { get; set; }
        public Nullable<int> ZFAVORITEORDER { get; set; }
        public Nullable<int> ZISACCEPTED { get; set; }
        public Nullable<int> ZISPREVENTLINKINVITATION { get; set; }
        public Nullable<int> ZISVIEWED { get; set; }
        public Nullable<int> ZCREATOR { get; set; }
        public Nullable<double> ZCREATEDTIME { get; set; }
        public string ZID { get; set; }
        public string ZLINKINVITATION { get; set; }
        public string ZNAME { get; set; }
        public string ZPICTURESTATUS { get; set; }
    }
}
