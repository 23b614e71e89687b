/*
 * Row shape for a metadata table. Integer columns map to nullable ints, so a missing value stays
 * null rather than 0. The three blob columns come through as raw byte arrays that this class does
 * not decode.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZCHATMETADATA
    {
        public ZCHATMETADATA()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZMAXFORMERMEMBERLASTREADID { get; set; }
        public Nullable<int> ZMAXMEMBERENTRYID { get; set; }
        public Nullable<int> ZCHAT { get; set; }
        public Nullable<int> ZFORMERMEMBERMETADATA { get; set; }
        public byte[] ZLASTREADIDDATA { get; set; }
        public byte[] ZMEMBERDATA { get; set; }
        public byte[] ZMEMBERENTRYDATA { get; set; }
    }
}
