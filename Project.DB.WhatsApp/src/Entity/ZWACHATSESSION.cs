using System;

namespace Project.DB.WhatsApp.Entity
{
    /// <summary>
    /// Row of the iPhone chat session table; ZGROUPINFO and ZLASTMESSAGE hold Z_PK values of other rows.
    /// </summary>
    public class ZWACHATSESSION
    {
        public Int32 Z_PK { get; set; }
        public Int32? ZSESSIONTYPE { get; set; }
        public Int32? ZUNREADCOUNT { get; set; }
        public Int32? ZGROUPINFO { get; set; }
        public Int32? ZLASTMESSAGE { get; set; }
        public double? ZLASTMESSAGEDATE { get; set; }
        public String ZCONTACTJID { get; set; }
        public String ZPARTNERNAME { get; set; }
    }

    /// <summary>
    /// Row of the iPhone group member table, linked to its session by ZCHATSESSION.
    /// </summary>
    public class ZWAGROUPMEMBER
    {
        public Int32 Z_PK { get; set; }
        public Int32? ZISADMIN { get; set; }
        public Int32? ZCHATSESSION { get; set; }
        public String ZCONTACTNAME { get; set; }
        public String ZMEMBERJID { get; set; }
    }

    /// <summary>
    /// Row of the iPhone group info table, linked to its session by ZCHATSESSION.
    /// </summary>
    public class ZWAGROUPINFO
    {
        public Int32 Z_PK { get; set; }
        public Int32? ZCHATSESSION { get; set; }
        public double? ZCREATIONDATE { get; set; }
        public String ZCREATORJID { get; set; }
        public String ZPICTUREID { get; set; }
        public String ZPICTUREPATH { get; set; }
    }

    /// <summary>
    /// Row of the iPhone group membership change table.
    /// </summary>
    public class ZWAGROUPMEMBERSCHANGE
    {
        public Int32 Z_PK { get; set; }
        public String ZGROUPJID { get; set; }
        public String ZMEMBERJIDS { get; set; }
    }
}
