/*
 * Opens a database file through the shared DbContext base and reads it with SqlSugar queries.
 * GetChats left-joins chat rows to user rows on ZMID and skips chats whose ZTYPE is 100. It then
 * projects each row into a LineChatModel, turning null numbers into -1. GetUsers returns user
 * rows, filtered by an optional expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace calriVio.DB.Line
{
    using Project.DB.DataAccessBase.Database;

    public class iOSLine : DbContext
    {
        /// <summary>
        /// Passes the path straight to the DbContext base; this constructor does no file check of
        /// its own.
        /// </summary>
        public iOSLine(string dbPath)
            : base(dbPath, true)
        {

        }

        /// <summary>
        /// 获取聊天及朋友
        /// </summary>
        /// <returns></returns>
        public List<Model.LineChatModel> GetChats()
        {
            List<Model.LineChatModel> ret = new List<Model.LineChatModel>();

            // The left join keeps every chat even when no user matches, and that user's columns
            // then come back null. The ZTYPE filter is part of the query, so it applies before the
            // projection runs.
            List<Model.LineChatModel> chats = Db.Queryable<Entity.ZCHAT, Entity.ZUSER>((zc, zu) => new SqlSugar.JoinQueryInfos(SqlSugar.JoinType.Left, zc.ZMID == zu.ZMID)) //2个表进行连接
               .Where((zc, zu) => zc.ZTYPE != 100) //过滤
               .Select<Model.LineChatModel>((zc, zu) => new Model.LineChatModel
               {
                   MId = zc.ZMID,
                   A_ZPK = zc.Z_PK,
                   B_ZPK = zu.Z_PK,
                   ZNAME = zu.ZNAME,
                   IsGroupMember = SqlSugar.SqlFunc.ToBool(zc.ZTYPE == 0),
                   ZTYPE = zc.ZTYPE ?? -1,
                   ZUnRead = zc.ZUNREAD ?? -1,
                   ZPictureUrl = zu.ZPICTUREURL,
                   ZLastMessage = zc.ZLASTMESSAGE,
                   ZLastUpdated = SqlSugar.SqlFunc.ToDecimal(zc.ZLASTUPDATED ?? -1d)
               }).ToList();

            ret.AddRange(chats);

            ret.ForEach(delegate (Model.LineChatModel model)
            {
            });
            return ret;
        }

        /// <summary>
        /// 获取朋友
        /// </summary>
        /// <returns></returns>
        public List<Entity.ZUSER> GetUsers(Expression<Func<Entity.ZUSER, bool>> joinExpression = null)
        {
            // A null predicate becomes o => true, so calling GetUsers() with no argument returns
            // every user row. Any predicate given is translated by SqlSugar, so it may only use
            // members that SqlSugar can translate.
            return Db.Queryable<Entity.ZUSER>()
                  .Where(joinExpression == null ? o => true : joinExpression).ToList();
        }
    }
}
