/*
 * Row shape for a chat table, with one property per column and nullable value types where a column
 * may hold no value. GetChats in iOSLine left-joins these rows to ZUSER on ZMID and drops rows
 * whose ZTYPE is 100. It then copies Z_PK, ZTYPE, ZUNREAD, ZLASTUPDATED and ZLASTMESSAGE into a
 * LineChatModel.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZCHAT
    {
        public ZCHAT()
        {
        }

        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZALERT { get; set; }
        public Nullable<int> ZE2EECONTENTTYPES { get; set; }
        public Nullable<int> ZENABLE { get; set; }
        public Nullable<int> ZLASTRECEIVEDMESSAGEID { get; set; }
        public Nullable<int> ZLIVE { get; set; }
        public Nullable<int> ZREADUPTOMESSAGEID { get; set; }
        public Nullable<int> ZREADUPTOMESSAGEIDSYNCED { get; set; }
        public Nullable<int> ZSESSIONID { get; set; }
        public Nullable<int> ZSORTORDER { get; set; }
        /// <summary>
        /// GetChats sets IsGroupMember from whether this equals 0, and stores a null here as -1 in
        /// the model.
        /// </summary>
        public Nullable<int> ZTYPE { get; set; }
        public Nullable<int> ZUNREAD { get; set; }
        public Nullable<int> ZMETADATA { get; set; }
        public Nullable<float> ZEXPIREINTERVAL { get; set; }
        public Nullable<double> ZLASTUPDATED { get; set; }
        public string ZINPUTTEXT { get; set; }
        public string ZINVITERMID { get; set; }
        public string ZLASTMESSAGE { get; set; }
        public string ZMID { get; set; }
        public string ZSKIN { get; set; }
    }
}
