/*
 * Flat record for one media item row; every member is an auto-property and only Z_PK is
 * non-nullable.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class ZWAMEDIAITEM
    {
        public ZWAMEDIAITEM() { }
            public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZCLOUDSTATUS { get; set; }
        /// <summary>
        /// Int64?, so sizes above 2,147,483,647 fit here.
        /// </summary>
        public Int64? ZFILESIZE { get; set; }
        public Int32? ZMEDIAORIGIN { get; set; }
        public Int32? ZMOVIEDURATION { get; set; }
        public Int32? ZMESSAGE { get; set; }
        public float? ZASPECTRATIO { get; set; }
        public float? ZHACCURACY { get; set; }
        /// <summary>
        /// ZLATITUDE, ZLONGITUDE and ZHACCURACY are float?, giving about seven significant digits;
        /// widening them to double later does not restore lost precision.
        /// </summary>
        public float? ZLATITUDE { get; set; }
        public float? ZLONGITUDE { get; set; }
        public double? ZMEDIAURLDATE { get; set; }
        public String ZAUTHORNAME { get; set; }
        public String ZCOLLECTIONNAME { get; set; }
        public String ZMEDIALOCALPATH { get; set; }
        public String ZMEDIAURL { get; set; }
        public String ZTHUMBNAILLOCALPATH { get; set; }
        public String ZTITLE { get; set; }
        public String ZVCARDNAME { get; set; }
        public String ZVCARDSTRING { get; set; }
        public String ZXMPPTHUMBPATH { get; set; }
        /// <summary>
        /// ZMEDIAKEY and ZMETADATA are raw byte arrays left undecoded.
        /// </summary>
        public Byte[] ZMEDIAKEY { get; set; }
        public Byte[] ZMETADATA { get; set; }
    }
}
