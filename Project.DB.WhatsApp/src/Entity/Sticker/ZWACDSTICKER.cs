/*
 * Flat record for one sticker row with auto-properties only; ZSTICKERPACK holds a bare Int32?
 * rather than a ZWACDABSTRACTSTICKERPACK object.
 */
using System;

namespace Project.DB.WhatsApp.Entity.Sticker
{
    public class ZWACDSTICKER
    {
        public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public Int32? ZFILELENGTH { get; set; }
        public Int32? ZFLAGS { get; set; }
        public Int32? ZHEIGHT { get; set; }
        public Int32? ZSORT { get; set; }
        public Int32? ZWIDTH { get; set; }
        public Int32? ZSTICKERPACK { get; set; }
        /// <summary>
        /// A DateTime? here, while the pack class keeps ZTRAYMEDIAKEYTIMESTAMP as a double?, so the
        /// two need different handling when compared.
        /// </summary>
        public DateTime? ZMEDIAKEYTIMESTAMP { get; set; }
        public String ZDIRECTPATH { get; set; }
        public String ZEMOJIS { get; set; }
        public String ZENCFILEHASH { get; set; }
        public String ZFILEHASH { get; set; }
        public String ZIMAGEHASH { get; set; }
        public String ZMIMETYPE { get; set; }
        public String ZRELATIVEIMAGEPATH { get; set; }
        public String ZSALTEDFILEHASH { get; set; }
        public String ZURL { get; set; }
        public Byte[] ZMEDIAKEY { get; set; }
    }
}
