using System;
using System.Data.SQLite;
using System.Data.Common;

namespace calriVio.Service.WhatsApp.util
{
    class WhatsAppOperateDbUtil
    {
        /// <summary>
        /// Returns the row count of Files, or 0 if the query fails or the table is missing.
        /// </summary>
        public static ulong GetLastLine(string dbPath)
        {
            ulong line = 0;
            SqliteUtil.qurey(dbPath, "select count(*) as line from Files", (dr) =>
            {
                while (dr.Read())
                {
                    line = Convert.ToUInt64(dr["line"]);
                }
            });
            return line;
        }
        /// <summary>
        /// Sets each Z_PRIMARYKEY.Z_MAX to the row count of its table; this matches the highest key
        /// only when keys run 1..N without gaps.
        /// </summary>
        public static void SetPRIMARYKEYTABLE(string dbPath)
        {
            int CHATSESSIONCOUNT = 0;
            int GROUPINFOCOUNT = 0;
            int GROUPMEMBERCOUNT = 0;
            int MESSAGECOUNT = 0;
            int MEDIAITEMCOUNT = 0;
            // Counts stay 0 if the count query fails, and the updates below then write 0.
            int GROUPMEMBERSCHANGECOUNT = 0;
            //计算所有表的数据行数
            SqliteUtil.qurey(dbPath, "SELECT CHATSESSION.CHATSESSIONCOUNT,GROUPINFO.GROUPINFOCOUNT,GROUPMENBER.GROUPMEMBERCOUNT,MESSAGE.MESSAGECOUNT,GROUPMENBERCHANGE.GROUPMEMBERSCHANGECOUNT,MEDIAITEM.MEDIAITEMCOUNT FROM" +
                "(SELECT COUNT(ZWACHATSESSION.Z_PK) AS CHATSESSIONCOUNT FROM ZWACHATSESSION) CHATSESSION," +
                "(SELECT COUNT(ZWAGROUPINFO.Z_PK) AS GROUPINFOCOUNT" +
                "  FROM ZWAGROUPINFO) GROUPINFO," +
                "(SELECT COUNT(ZWAGROUPMEMBER.Z_PK) AS GROUPMEMBERCOUNT" +
                "  FROM ZWAGROUPMEMBER) GROUPMENBER," +
                "(SELECT COUNT(ZWAMESSAGE.Z_PK) AS MESSAGECOUNT" +
                "  FROM ZWAMESSAGE) MESSAGE," +
                "(SELECT COUNT(ZWAGROUPMEMBERSCHANGE.Z_PK) AS GROUPMEMBERSCHANGECOUNT" +
                "  FROM ZWAGROUPMEMBERSCHANGE) GROUPMENBERCHANGE," +
                "(SELECT COUNT(ZWAMEDIAITEM.Z_PK) AS MEDIAITEMCOUNT FROM ZWAMEDIAITEM) MEDIAITEM", (dr) =>
               {
                   // The cross join of six single-row subqueries yields exactly one row, so this
                   // loop runs once.
                   while (dr.Read())
                   {
                       CHATSESSIONCOUNT = Convert.ToInt32(dr["CHATSESSIONCOUNT"]);
                       GROUPINFOCOUNT = Convert.ToInt32(dr["GROUPINFOCOUNT"]);
                       GROUPMEMBERCOUNT = Convert.ToInt32(dr["GROUPMEMBERCOUNT"]);
                       GROUPMEMBERSCHANGECOUNT = Convert.ToInt32(dr["GROUPMEMBERSCHANGECOUNT"]);
                       MESSAGECOUNT = Convert.ToInt32(dr["MESSAGECOUNT"]);
                       MEDIAITEMCOUNT = Convert.ToInt32(dr["MEDIAITEMCOUNT"]);
                   }
               });

            //Update DB
           SqliteUtil.qurey(dbPath, string.Format(
                "UPDATE Z_PRIMARYKEY SET Z_MAX={0} WHERE Z_NAME='WAChatSession';" +
                "UPDATE Z_PRIMARYKEY SET Z_MAX={1} WHERE Z_NAME='WAGroupInfo';" +
                "UPDATE Z_PRIMARYKEY SET Z_MAX={2} WHERE Z_NAME='WAGroupMember';" +
                "UPDATE Z_PRIMARYKEY SET Z_MAX={3} WHERE Z_NAME='WAMessage';" +
                "UPDATE Z_PRIMARYKEY SET Z_MAX={4} WHERE Z_NAME='WAGroupMembersChange';" +
                "UPDATE Z_PRIMARYKEY SET Z_MAX={5} WHERE Z_NAME='WAMediaItem';", CHATSESSIONCOUNT, GROUPINFOCOUNT, GROUPMEMBERCOUNT, MESSAGECOUNT, GROUPMEMBERSCHANGECOUNT, MEDIAITEMCOUNT), (dr) =>
            {

            });
        }

    }
}
