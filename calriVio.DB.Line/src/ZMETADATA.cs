/*
 * Row shape for a table of revision and version counters, all nullable ints, so an absent counter
 * reads as null rather than 0. ZSTICKERDEFVALIDUNTIL is kept as a raw nullable double.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZMETADATA
    {
        public ZMETADATA()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZFETCHOPSREVISION { get; set; }
        public Nullable<int> ZGLOBALUENREVISION { get; set; }
        public Nullable<int> ZINDIVIDUALUENREVISION { get; set; }
        public Nullable<int> ZSTICKERDEFVERSION { get; set; }
        public Nullable<int> ZUNREADMESSAGECOUNT { get; set; }
        public Nullable<double> ZSTICKERDEFVALIDUNTIL { get; set; }
    }
}
