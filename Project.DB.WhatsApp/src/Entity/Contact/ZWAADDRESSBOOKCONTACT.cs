/*
 * Flat record for one address-book contact row with auto-properties only; Z_PK is the sole
 * non-nullable value, and names, numbers and identifiers are held as separate strings without any
 * normalization.
 */
using System;

namespace Project.DB.WhatsApp.Entity.Contact
{
    public class ZWAADDRESSBOOKCONTACT
    {
        public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZPHONESTATUS { get; set; }
        public Int32? ZSECTIONSORT { get; set; }
        public Int32? ZSORT { get; set; }
        public Int32? ZSPOTLIGHTSTATUS { get; set; }
        /// <summary>
        /// A double?, not a DateTime, so any conversion to a date happens outside this class.
        /// </summary>
        public double? ZABOUTTIMESTAMP { get; set; }
        public String ZABOUTTEXT { get; set; }
        public String ZFULLNAME { get; set; }
        public String ZGIVENNAME { get; set; }
        public String ZHIGHLIGHTEDNAME { get; set; }
        public String ZIDENTIFIER { get; set; }
        public String ZLOCALIZEDPHONENUMBER { get; set; }
        public String ZPHONENUMBER { get; set; }
        public String ZPHONENUMBERLABEL { get; set; }
        public String ZSEARCHTOKENLIST { get; set; }
        public String ZSECTIONTITLE { get; set; }
        public String ZWHATSAPPID { get; set; }
        /// <summary>
        /// An opaque byte array that this class does not parse.
        /// </summary>
        public Byte[] ZDEVICELIST { get; set; }
    }
}
