/*
 * Flat record for one message data item row, auto-properties only, with ZMESSAGE as a bare Int32?
 * and content split across ZCONTENT1 and ZCONTENT2.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class ZWAMESSAGEDATAITEM
    {
        public ZWAMESSAGEDATAITEM() { }
            public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZINDEX { get; set; }
        public Int32? ZOWNSTHUMBNAIL { get; set; }
        public Int32? ZTYPE { get; set; }
        public Int32? ZMESSAGE { get; set; }
        public double? ZDATE { get; set; }
        public String ZCHATJID { get; set; }
        /// <summary>
        /// ZCONTENT1 and ZCONTENT2 are independent strings; nothing here combines them or requires
        /// either to be set.
        /// </summary>
        public String ZCONTENT1 { get; set; }
        public String ZCONTENT2 { get; set; }
        public String ZMATCHEDTEXT { get; set; }
        public String ZSECTIONID { get; set; }
        public String ZSENDERJID { get; set; }
        public String ZSUMMARY { get; set; }
        public String ZTHUMBNAILPATH { get; set; }
        public String ZTITLE { get; set; }
    }
}
