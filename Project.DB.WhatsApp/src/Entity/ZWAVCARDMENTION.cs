/*
 * Flat record for one vCard mention row; ZISFROMME and ZTRUSTEDWHENINDEXED are Int32? rather than
 * bool, so null, 0 or any other value must be interpreted by the caller.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class ZWAVCARDMENTION
    {
        public ZWAVCARDMENTION() { }
            public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZISFROMME { get; set; }
        public Int32? ZTRUSTEDWHENINDEXED { get; set; }
        public Int32? ZMEDIAITEM { get; set; }
        public double? ZDATE { get; set; }
        public String ZSENDERJID { get; set; }
        public String ZWHATSAPPID { get; set; }
    }
}
