/*
 * Reads an account database from a backup to find one account's username and the raw bytes of its
 * storefrontID property. GetBackupInfo tries three account filters in a fixed order: the App Store
 * bundle, then iCloud accounts owned by the Preferences bundle, then itunesstored. It returns the
 * first row of the first filter that yields any rows, and the later filters are tried only when
 * the earlier ones match nothing. Within each filter, rows are sorted by ZDATE descending, so the
 * newest account comes first.
 */
using Project.DB.DataAccessBase.Database;
using Project.BackupRecord.Accounts3Entity;
using SqlSugar;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace Project.BackupRecord
{
    public class BackupAccountDb : DbContext
    {
        public BackupAccountDb(string dbPath) : base(dbPath, false)
        {

        }

        public (string ID, byte[] bt) GetBackupInfo()
        {
            // The left join keeps accounts that have no storefrontID property, so bt is null for
            // them while ID is still returned.
            var Info = Db.Queryable<ZACCOUNT, ZACCOUNTPROPERTY>((a, ap) =>
            new JoinQueryInfos(JoinType.Left, a.Z_PK == ap.ZOWNER && ap.ZKEY == "storefrontID"))
                .Where((a, ap) => a.ZOWNINGBUNDLEID.Equals("com.apple.AppStore"))
                .OrderBy((a, ap) => a.ZDATE, OrderByType.Desc)
                .Select((a, ap) => new { ID = a.ZUSERNAME, bt = ap.ZVALUE }).ToList();
            if (Info != null && Info.Any())
            {
                return (Info.First().ID, Info.First().bt);
            }

            // Fallback when no App Store account exists: it uses the same join and ordering but
            // requires both the iCloud description and the Preferences bundle.
            Info = Db.Queryable<ZACCOUNT, ZACCOUNTPROPERTY>((a, ap) =>
            new JoinQueryInfos(JoinType.Left, a.Z_PK == ap.ZOWNER && ap.ZKEY == "storefrontID"))
                .Where((a, ap) => a.ZACCOUNTDESCRIPTION.Equals("iCloud") && a.ZOWNINGBUNDLEID.Equals("com.apple.Preferences"))
                .OrderBy((a, ap) => a.ZDATE, OrderByType.Desc)
                .Select((a, ap) => new { ID = a.ZUSERNAME, bt = ap.ZVALUE }).ToList();
            if (Info != null && Info.Any())
            {
                return (Info.First().ID, Info.First().bt);
            }

            Info = Db.Queryable<ZACCOUNT, ZACCOUNTPROPERTY>((a, ap) =>
            new JoinQueryInfos(JoinType.Left, a.Z_PK == ap.ZOWNER && ap.ZKEY == "storefrontID"))
                .Where((a, ap) => a.ZOWNINGBUNDLEID.Equals("itunesstored"))
                .OrderBy((a, ap) => a.ZDATE, OrderByType.Desc)
                .Select((a, ap) => new { ID = a.ZUSERNAME, bt = ap.ZVALUE }).ToList();
            if (Info != null && Info.Any())
            {
                return (Info.First().ID, Info.First().bt);
            }

            // An empty ID with null bytes means none of the three filters matched any account.
            return ("", null);
        }

    }
}
