/*
 * Row shape for a message table. Identifiers and text come as strings, ZCONTENTMETADATA and
 * ZTHUMBNAIL as raw bytes, and ZLATITUDE and ZLONGITUDE as nullable floats. LineMessageModel
 * shares many of these names but uses non-nullable types, a double timestamp and an int message
 * type.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZMESSAGE
    {
        public ZMESSAGE()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZCONTENTTYPE { get; set; }
        public Nullable<int> ZREADCOUNT { get; set; }
        public Nullable<int> ZSENDSTATUS { get; set; }
        public Nullable<int> ZTIMESTAMP { get; set; }
        public Nullable<int> ZCHAT { get; set; }
        public Nullable<int> ZSENDER { get; set; }
        public Nullable<float> ZLATITUDE { get; set; }
        public Nullable<float> ZLONGITUDE { get; set; }
        public string ZID { get; set; }
        public string ZMESSAGETYPE { get; set; }
        public string ZTEXT { get; set; }
        public byte[] ZCONTENTMETADATA { get; set; }
        public byte[] ZTHUMBNAIL { get; set; }
    }
}
