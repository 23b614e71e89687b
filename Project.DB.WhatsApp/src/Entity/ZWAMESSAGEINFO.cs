/*
 * Flat record pairing a bare Int32? ZMESSAGE with an undecoded ZRECEIPTINFO byte array.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class ZWAMESSAGEINFO
    {
        public ZWAMESSAGEINFO() { }
            public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZMESSAGE { get; set; }
        public Byte[] ZRECEIPTINFO { get; set; }
    }
}
