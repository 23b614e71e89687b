/*
 * Row shape for a small message metadata table: its key columns are nullable ints and
 * ZEXPIRATIONDATE is a raw nullable double.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZMESSAGEMETADATA
    {
        public ZMESSAGEMETADATA()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZMESSAGE { get; set; }
        public Nullable<double> ZEXPIRATIONDATE { get; set; }
    }
}
