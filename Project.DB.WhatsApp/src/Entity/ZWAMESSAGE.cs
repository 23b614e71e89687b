/*
 * Flat record for one message row with auto-properties only. Only Z_PK is non-nullable; every
 * counter, status and flag is Int32?, the two dates are double?, and sender, recipient and text
 * are plain strings. ZCHATSESSION, ZMEDIAITEM, ZMESSAGEINFO and ZPARENTMESSAGE are bare integers,
 * so reaching a related row means a separate lookup by the caller.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class ZWAMESSAGE
    {
        public ZWAMESSAGE() { }
            public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZCHILDMESSAGESDELIVEREDCOUNT { get; set; }
        public Int32? ZCHILDMESSAGESPLAYEDCOUNT { get; set; }
        public Int32? ZCHILDMESSAGESREADCOUNT { get; set; }
        public Int32? ZDATAITEMVERSION { get; set; }
        public Int32? ZDOCID { get; set; }
        public Int32? ZENCRETRYCOUNT { get; set; }
        public Int32? ZFILTEREDRECIPIENTCOUNT { get; set; }
        /// <summary>
        /// Kept as a single Int32? with no bit decoding in this class.
        /// </summary>
        public Int32? ZFLAGS { get; set; }
        public Int32? ZGROUPEVENTTYPE { get; set; }
        public Int32? ZISFROMME { get; set; }
        public Int32? ZMESSAGEERRORSTATUS { get; set; }
        public Int32? ZMESSAGESTATUS { get; set; }
        public Int32? ZMESSAGETYPE { get; set; }
        public Int32? ZSORT { get; set; }
        public Int32? ZSPOTLIGHTSTATUS { get; set; }
        public Int32? ZSTARRED { get; set; }
        public Int32? ZCHATSESSION { get; set; }
        public Int32? ZGROUPMEMBER { get; set; }
        public Int32? ZLASTSESSION { get; set; }
        public Int32? ZMEDIAITEM { get; set; }
        public Int32? ZMESSAGEINFO { get; set; }
        public Int32? ZPARENTMESSAGE { get; set; }
        /// <summary>
        /// ZMESSAGEDATE and ZSENTDATE are separate double? values; either can be null independently
        /// of the other.
        /// </summary>
        public double? ZMESSAGEDATE { get; set; }
        public double? ZSENTDATE { get; set; }
        public String ZFROMJID { get; set; }
        public String ZMEDIASECTIONID { get; set; }
        public String ZPHASH { get; set; }
        public String ZPUSHNAME { get; set; }
        public String ZSTANZAID { get; set; }
        public String ZTEXT { get; set; }
        public String ZTOJID { get; set; }
    }
}
