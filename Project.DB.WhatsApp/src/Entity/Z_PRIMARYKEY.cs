/*
 * Flat record with a non-nullable Z_ENT, a Z_NAME string and nullable Z_SUPER and Z_MAX integers.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class Z_PRIMARYKEY
    {
        public Z_PRIMARYKEY() { }
            public Int32 Z_ENT { get; set; }
        public String Z_NAME { get; set; }
        public Int32? Z_SUPER { get; set; }
        public Int32? Z_MAX { get; set; }
    }
}
