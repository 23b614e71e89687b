/*
 * Holds a single Z_CONTENT byte array with no key column or decoding.
 */
using System;

namespace Project.DB.WhatsApp.Entity
{
    public class Z_MODELCACHE
    {
        public Z_MODELCACHE() { }
            public Byte[] Z_CONTENT { get; set; }
    }
}
