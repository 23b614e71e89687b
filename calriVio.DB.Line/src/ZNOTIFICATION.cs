/*
 * Row shape for a notification table. Sender details arrive as several separate strings,
 * ZCREATEDTIME as a raw nullable double and ZTEMPLATE as an undecoded byte array. ZREAD and
 * ZICONTYPE are nullable ints, so an absent flag reads as null.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZNOTIFICATION
    {
        public ZNOTIFICATION()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZICONTYPE { get; set; }
        public Nullable<int> ZREAD { get; set; }
        public Nullable<int> ZREVISION { get; set; }
        public Nullable<double> ZCREATEDTIME { get; set; }
        public string ZACTIONURL { get; set; }
        public string ZFROM { get; set; }
        public string ZFROMDISPLAYNAME { get; set; }
        public string ZFROMTYPE { get; set; }
        public string ZFROMVALUE { get; set; }
        public byte[] ZTEMPLATE { get; set; }
    }
}
