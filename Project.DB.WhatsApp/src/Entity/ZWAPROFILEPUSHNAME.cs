/*
 * Flat record mapping a ZJID string to a ZPUSHNAME string, plus the Z_PK, Z_ENT and Z_OPT columns.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class ZWAPROFILEPUSHNAME
    {
        public ZWAPROFILEPUSHNAME() { }
            public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public String ZJID { get; set; }
        public String ZPUSHNAME { get; set; }
    }
}
