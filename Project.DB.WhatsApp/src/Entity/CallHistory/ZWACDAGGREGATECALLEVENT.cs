/*
 * Three flat row classes with auto-properties only, Z_PK being the sole non-nullable column in
 * each; the aggregate event, call event and participant hold no object references to each other.
 */
using System;

namespace Project.DB.WhatsApp.Entity.CallHistory
{
    public class ZWAAGGREGATECALLEVENT
    {
        public ZWAAGGREGATECALLEVENT()
        { }
        public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZINCOMING { get; set; }
        public Int32? ZMISSED { get; set; }
        public Int32? ZVIDEO { get; set; }
        public double? ZFIRSTDATE { get; set; }
    }

    public class ZWACDCALLEVENT
    {
        public ZWACDCALLEVENT()
        { }
        public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZBYTESRECEIVED { get; set; }
        public Int32? ZBYTESSENT { get; set; }
        public Int32? ZOUTCOME { get; set; }
        /// <summary>
        /// Z1CALLEVENTS and Z_FOK_1CALLEVENTS are bare Int32? values; no object reference is built
        /// from them, so grouping rows means matching numbers in the caller.
        /// </summary>
        public Int32? Z1CALLEVENTS { get; set; }
        public Int32? Z_FOK_1CALLEVENTS { get; set; }
        public double? ZDATE { get; set; }
        /// <summary>
        /// ZDURATION is float? while ZDATE is double?; mixing them in arithmetic promotes the float
        /// to double.
        /// </summary>
        public float? ZDURATION { get; set; }
        public String ZGROUPJIDSTRING { get; set; }
    }

    public class ZWACDCALLEVENTPARTICIPANT
    {
        public ZWACDCALLEVENTPARTICIPANT()
        { }
        public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZOUTCOME { get; set; }
        public Int32? Z1PARTICIPANTS { get; set; }
        public Int32? Z_FOK_1PARTICIPANTS { get; set; }
        public String ZJIDSTRING { get; set; }
    }
}
