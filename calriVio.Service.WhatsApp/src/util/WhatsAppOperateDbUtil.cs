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
        /// Sets each Z_PRIMARYKEY.Z_MAX to the highest Z_PK of its table, or 0 when the table is empty.
        /// </summary>
        public static void SetPRIMARYKEYTABLE(string dbPath)
        {
            int CHATSESSIONCOUNT = 0;
            int GROUPINFOCOUNT = 0;
            int GROUPMEMBERCOUNT = 0;
            int MESSAGECOUNT = 0;
            int MEDIAITEMCOUNT = 0;
            int GROUPMEMBERSCHANGECOUNT = 0;
            // A failed count query leaves the key table as it is.
            //计算所有表的最大主键
            if (!SqliteUtil.qurey(dbPath, "SELECT CHATSESSION.CHATSESSIONCOUNT,GROUPINFO.GROUPINFOCOUNT,GROUPMENBER.GROUPMEMBERCOUNT,MESSAGE.MESSAGECOUNT,GROUPMENBERCHANGE.GROUPMEMBERSCHANGECOUNT,MEDIAITEM.MEDIAITEMCOUNT FROM" +
                "(SELECT IFNULL(MAX(ZWACHATSESSION.Z_PK),0) AS CHATSESSIONCOUNT FROM ZWACHATSESSION) CHATSESSION," +
                "(SELECT IFNULL(MAX(ZWAGROUPINFO.Z_PK),0) AS GROUPINFOCOUNT" +
                "  FROM ZWAGROUPINFO) GROUPINFO," +
                "(SELECT IFNULL(MAX(ZWAGROUPMEMBER.Z_PK),0) AS GROUPMEMBERCOUNT" +
                "  FROM ZWAGROUPMEMBER) GROUPMENBER," +
                "(SELECT IFNULL(MAX(ZWAMESSAGE.Z_PK),0) AS MESSAGECOUNT" +
                "  FROM ZWAMESSAGE) MESSAGE," +
                "(SELECT IFNULL(MAX(ZWAGROUPMEMBERSCHANGE.Z_PK),0) AS GROUPMEMBERSCHANGECOUNT" +
                "  FROM ZWAGROUPMEMBERSCHANGE) GROUPMENBERCHANGE," +
                "(SELECT IFNULL(MAX(ZWAMEDIAITEM.Z_PK),0) AS MEDIAITEMCOUNT FROM ZWAMEDIAITEM) MEDIAITEM", (dr) =>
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
               }))
                return;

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
