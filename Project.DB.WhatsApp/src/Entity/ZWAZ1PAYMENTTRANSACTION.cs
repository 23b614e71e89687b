/*
 * Flat record for one payment transaction row, auto-properties only: integer amount, status and
 * type, a double? timestamp, identifier strings and an undecoded ZMETADATA byte array.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class ZWAZ1PAYMENTTRANSACTION
    {
        public ZWAZ1PAYMENTTRANSACTION() { }
            public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        /// <summary>
        /// Stored exactly as read into an Int32?, with no scaling applied and ZCURRENCY kept as a
        /// separate string.
        /// </summary>
        public Int32? ZAMOUNT_1000 { get; set; }
        public Int32? ZSTATUS { get; set; }
        public Int32? ZTYPE { get; set; }
        public double? ZTIMESTAMP { get; set; }
        public String ZBANKTRANSACTIONID { get; set; }
        public String ZCREDENTIALID { get; set; }
        public String ZCURRENCY { get; set; }
        public String ZERRORCODE { get; set; }
        public String ZGROUPJID { get; set; }
        public String ZMESSAGESTANZAID { get; set; }
        public String ZRECEIVERJID { get; set; }
        public String ZSENDERJID { get; set; }
        public String ZTRANSACTIONID { get; set; }
        public Byte[] ZMETADATA { get; set; }
    }
}
