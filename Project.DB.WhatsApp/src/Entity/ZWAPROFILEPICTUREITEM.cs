/*
 * Flat record for one profile picture row: a double? request date and three strings, ZJID, ZPATH
 * and ZPICTUREID, auto-properties only.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class ZWAPROFILEPICTUREITEM
    {
        public ZWAPROFILEPICTUREITEM() { }
            public Int32 Z_PK { get; set; }
        public Int32? Z_ENT { get; set; }
        public Int32? Z_OPT { get; set; }
        public double? ZREQUESTDATE { get; set; }
        public String ZJID { get; set; }
        public String ZPATH { get; set; }
        public String ZPICTUREID { get; set; }
    }
}
