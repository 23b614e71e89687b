/*
 * Row shape for a user table, and the right side of the left join in GetChats. Rows are matched to
 * ZCHAT on ZMID, and Z_PK, ZNAME and ZPICTUREURL feed the B_ZPK, ZNAME and ZPictureUrl properties
 * of LineChatModel. GetUsers returns these rows as they are, filtered by an optional predicate.
 */
using System;

namespace calriVio.DB.Line.Entity
{
    public class ZUSER
    {
        public ZUSER()
        {
        }

        /// <summary>
        /// Copied into LineChatModel.B_ZPK by GetChats. When no user row matches a chat's ZMID, the
        /// left join yields null user columns for that chat.
        /// </summary>
        public int Z_PK { get; set; }
        public Nullable<int> Z_ENT { get; set; }
        public Nullable<int> Z_OPT { get; set; }
        public Nullable<int> ZALERT { get; set; }
        public Nullable<int> ZBLOCKING { get; set; }
        public Nullable<int> ZCAPABILITIES { get; set; }
        public Nullable<int> ZCONTACTTYPE { get; set; }
        public Nullable<int> ZE2EECONTENTTYPES { get; set; }
        public Nullable<int> ZFAVORITEORDER { get; set; }
        public Nullable<int> ZFRIENDREQUESTSTATUS { get; set; }
        public Nullable<int> ZISFRIEND { get; set; }
        public Nullable<int> ZISHIDDEN { get; set; }
        public Nullable<int> ZISINADDRESSBOOK { get; set; }
        public Nullable<int> ZISRECOMMENDED { get; set; }
        public Nullable<int> ZISREMOVED { get; set; }
        public Nullable<int> ZISUNREGISTERED { get; set; }
        public Nullable<int> ZISVIEWED { get; set; }
        public Nullable<int> ZMYHOMECAPABLE { get; set; }
        public Nullable<int> ZUSERTYPE { get; set; }
        public Nullable<int> ZVIDEOCALLCAPABLE { get; set; }
        public Nullable<int> ZVOICECALLCAPABLE { get; set; }
        public Nullable<double> ZCREATEDTIME { get; set; }
        public Nullable<double> ZSTATUSUPDATEDAT { get; set; }
        public string ZADDRESSBOOKNAME { get; set; }
        public string ZCOUNTRY { get; set; }
        public string ZCUSTOMNAME { get; set; }
        /// <summary>
        /// The join key against ZCHAT.ZMID. Because the join keeps chat rows, a user whose ZMID
        /// matches no chat does not appear in GetChats.
        /// </summary>
        public string ZMID { get; set; }
        public string ZNAME { get; set; }
        public string ZPICTURESTATUS { get; set; }
        public string ZPICTUREURL { get; set; }
        public string ZPROFILEIMAGE { get; set; }
        public string ZRECOMMENDPARAMS { get; set; }
        public string ZSORTABLENAME { get; set; }
        public string ZSTATUSMESSAGE { get; set; }
        /// <summary>
        /// Both key chains come through as raw bytes, and nothing in this class parses them.
        /// </summary>
        public byte[] ZE2EEPUBLICKEYCHAIN { get; set; }
        public byte[] ZPUBLICKEYCHAIN { get; set; }
    }
}
