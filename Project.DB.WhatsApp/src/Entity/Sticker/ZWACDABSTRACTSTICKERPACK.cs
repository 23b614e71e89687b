/*
 * Flat record for one sticker pack row: counters and flags as Int32?, a double? timestamp, string
 * paths and hashes, and two byte arrays, all auto-properties with no behavior.
 */
using System;

namespace Project.DB.WhatsApp.Entity.Sticker
{
    public class ZWACDABSTRACTSTICKERPACK
    {
        public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        /// <summary>
        /// Int32?, so a size above Int32.MaxValue (2,147,483,647) cannot be held here, unlike the
        /// Int64? ZFILESIZE of ZWAMEDIAITEM.
        /// </summary>
        public Int32? ZFILESIZE { get; set; }
        public Int32? ZORDER { get; set; }
        public Int32? ZSTICKERCOUNT { get; set; }
        /// <summary>
        /// ZFLAGS and ZFLAGS1 are separate Int32? values; no bit meaning is decoded here.
        /// </summary>
        public Int32? ZFLAGS { get; set; }
        public Int32? ZTRAYFILELENGTH { get; set; }
        public Int32? ZFLAGS1 { get; set; }
        public Int32? ZDOWNLOADEDSTICKERPACK { get; set; }
        public double? ZTRAYMEDIAKEYTIMESTAMP { get; set; }
        public String ZIMAGEDATAHASH { get; set; }
        public String ZNAME { get; set; }
        public String ZPACKDESCRIPTION { get; set; }
        public String ZPUBLISHER { get; set; }
        public String ZSTICKERPACKID { get; set; }
        public String ZTRAYIMAGEID { get; set; }
        public String ZTRAYDIRECTPATH { get; set; }
        public String ZTRAYENCFILEHASH { get; set; }
        public String ZTRAYFILEHASH { get; set; }
        public String ZTRAYIMAGEFILEPATH { get; set; }
        public String ZTRAYMIMETYPE { get; set; }
        public String ZTRAYURL { get; set; }
        public Byte[] ZPREVIEWIMAGEIDS { get; set; }
        public Byte[] ZTRAYMEDIAKEY { get; set; }
    }
}
