/*
 * Row shape for a contact table. Only Z_PK is a non-nullable int, so every other numeric column
 * may read as null. Text columns such as ZNAME and ZPHONENUMBER map to strings, and ZCREATEDAT
 * stays a raw double with no unit conversion here.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZCONTACT
    {
        public ZCONTACT()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZISINVITEABLE { get; set; }
        public Nullable<int> ZISINVITED { get; set; }
        public Nullable<int> ZISREMOVED { get; set; }
        public Nullable<int> ZSERVERSYNCED { get; set; }
        public Nullable<int> ZTYPE { get; set; }
        public Nullable<double> ZCREATEDAT { get; set; }
        public string ZKEY { get; set; }
        public string ZLUID { get; set; }
        public string ZMID { get; set; }
        public string ZNAME { get; set; }
        public string ZPHONENUMBER { get; set; }
        public string ZPHONETICNAME { get; set; }
        public string ZSORTABLENAME { get; set; }
    }
}
