/*
 * Flat record holding a version number, a UUID string and an undecoded Z_PLIST byte array.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class Z_METADATA
    {
        public Z_METADATA() { }
            public Int32 Z_VERSION { get; set; }
        public String Z_UUID { get; set; }
        public Byte[] Z_PLIST { get; set; }
    }
}
