/*
 * Reads call history from the database at the given path and returns it as a flat list of
 * WACallModel rows. Each call event is joined to its aggregate call and that aggregate's
 * participants. The constructor must run first so the base DbContext supplies the Db client that
 * the query uses.
 */
using System.Collections.Generic;
using System.Linq;
using Project.DB.DataAccessBase.Database;
using Project.DB.WhatsApp.Entity.CallHistory;
using Project.DB.WhatsApp.Model;
using SqlSugar;

namespace Project.DB.WhatsApp
{
    /// <summary>
    /// Results are not cached, so every GetWhatsAppCalls call queries the database again.
    /// </summary>
    public class iOSWhatsAppCallDb : DbContext
    {
        public iOSWhatsAppCallDb(string dbPath)
            : base(dbPath, true)
        {

        }

        /// <summary>
        /// 获取通话记录
        /// </summary>
        /// <returns></returns>
        public List<WACallModel> GetWhatsAppCalls()
        {
            // Both joins are left joins. A call event with no matching aggregate still appears,
            // with a null JidString. An aggregate with three participants yields three rows for
            // the same event, one per JidString. Null duration or date columns become 0.
            var result = Db.Queryable<ZWACDCALLEVENT, ZWAAGGREGATECALLEVENT, ZWACDCALLEVENTPARTICIPANT>(
                (we, wg, wp) => new JoinQueryInfos(
                    JoinType.Left, we.Z1CALLEVENTS == wg.Z_PK,
                    JoinType.Left, wp.Z1PARTICIPANTS == wg.Z_PK
               ))
                .Select<WACallModel>((we, wg, wp) => new WACallModel()
                {
                    JidString = wp.ZJIDSTRING,
                    Duration = we.ZDURATION ?? 0,
                    CallDate = we.ZDATE ?? 0,
                    IsMissed = SqlFunc.ToBool(wg.ZMISSED),
                    IsIncoming = SqlFunc.ToBool(wg.ZINCOMING),
                    IsVideo = SqlFunc.ToBool(wg.ZVIDEO)
                })
                .ToList();

            var list = Db.Queryable<ZWACDCALLEVENT, ZWAAGGREGATECALLEVENT, ZWACDCALLEVENTPARTICIPANT>(
                (we, wg, wp) => new JoinQueryInfos(
                    JoinType.Left, we.Z1CALLEVENTS == wg.Z_PK,
                    JoinType.Left, wp.Z1PARTICIPANTS == wg.Z_PK
               ))
               .ToList();
            return result;
        }


    }
}
