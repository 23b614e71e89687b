/*
 * Row shape pairing a non-nullable Z_ENT number with a Z_NAME string and the nullable integers
 * Z_SUPER and Z_MAX.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class Z_PRIMARYKEY
    {
        public Z_PRIMARYKEY()
        {
        }

        public int Z_ENT { get; set; }
        public string Z_NAME { get; set; }
        public Nullable<int> Z_SUPER { get; set; }
        public Nullable<int> Z_MAX { get; set; }
    }
}
