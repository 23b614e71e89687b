/*
 * Row shape for a sticker package table. ZSTICKERIDSTART and ZSTICKERIDEND are nullable ints, so
 * any range check over them must first handle a null bound.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZSTICKERPACKAGE
    {
        public ZSTICKERPACKAGE()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZPACKAGEID { get; set; }
        public Nullable<int> ZSTICKERIDEND { get; set; }
        public Nullable<int> ZSTICKERIDSTART { get; set; }
        public Nullable<int> ZVERSION { get; set; }
    }
}
