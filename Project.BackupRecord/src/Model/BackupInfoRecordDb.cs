/*
 * Manages the local database that records backups. It creates tables from entity types, adds
 * missing columns, and inserts, queries, updates and deletes BackupInfo and GoogleBackupInfo rows.
 * Schema changes go through DbCreate, while row access goes through Db; both are supplied by
 * DbContext. The row methods depend on the tables already existing, so CreateTable, or CheckTable
 * followed by CheckColumns, has to run first.
 */
using Project.DB.DataAccessBase.Database;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Project.BackupRecord.Model
{
    public class BackupInfoRecordDb : DbContext
    {
        public BackupInfoRecordDb(string dbPath) : base(dbPath, false)
        {

        }
        /// <summary>
        /// The string default length is set before the tables are created, so string properties
        /// with no explicit length get StringDefaultLength (50 if not given). When Backup is true,
        /// SqlSugar's BackupTable option is applied before InitTables changes an existing table.
        /// </summary>
        public void CreateTable(bool Backup = false, int StringDefaultLength = 50, params Type[] types)
        {
            DbCreate.CodeFirst.SetStringDefaultLength(StringDefaultLength);
            DbCreate.DbMaintenance.CreateDatabase();
            if (Backup)
            {
                DbCreate.CodeFirst.BackupTable().InitTables(types);
            }
            else
            {
                DbCreate.CodeFirst.InitTables(types);
            }

        }

        /// <summary>
        /// A null filter is replaced by i =&gt; true, which returns every row.
        /// </summary>
        public List<BackupInfo> GetBackupInfo(Expression<Func<BackupInfo, bool>> joinExpression = null)
        {
            return Db.Queryable<BackupInfo>().Where(joinExpression == null ? i => true : joinExpression)
                .ToList();
        }

        /// <summary>
        /// ID is excluded so that the database assigns it; the int returned is that new identity.
        /// </summary>
        public int InsertBackupInfo(BackupInfo backupInfo)
        {
            return Db.Insertable<BackupInfo>(backupInfo)
                .IgnoreColumns(p => p.ID)
                .ExecuteReturnIdentity();
        }

        /// <summary>
        /// Returns the number of rows deleted, which is 0 when no row has that ID.
        /// </summary>
        public int RemoveBackupInfo(int backupId)
        {
            return Db.Deleteable<BackupInfo>().Where(
                i => i.ID == backupId).ExecuteCommand();

        }

        /// <summary>
        /// Reads from the GoogleBackupInfo table, not from BackupInfo; key may be null because that
        /// column is nullable.
        /// </summary>
        public byte[] GetEncryptKey(int backupId)
        {
            return Db.Queryable<GoogleBackupInfo>()
                .First(i => i.ID == backupId).key;
        }

        /// <summary>
        /// Looks the table up by the class name, which matches SqlSugar's default table name for an
        /// entity with no table attribute.
        /// </summary>
        public bool CheckTable(Type type)
        {
            return Db.DbMaintenance.IsAnyTable(type.Name);
        }

        public List<GoogleBackupInfo> GetGoogleBackupInfo()
        {
            return Db.Queryable<GoogleBackupInfo>().ToList();
        }

        /// <summary>
        /// Compares each public property name with the table's columns and adds any absent column
        /// as nullable, so rows written before the property existed can still be read.
        /// </summary>
        public void CheckColumns(Type type)
        {
            foreach (var p in type.GetProperties())
            {
                if (!(Db.DbMaintenance.IsAnyColumn(type.Name, p.Name)))
                {
                    DbCreate.DbMaintenance.AddColumn(type.Name,
                        new SqlSugar.DbColumnInfo()
                        {
                            DataType = "BLOD",
                            IsNullable = true,
                            DbColumnName = p.Name,
                            PropertyType = p.PropertyType
                        });
                }
            }
        }

        /// <summary>
        /// Works like InsertBackupInfo: the ID is left out and the new identity is returned.
        /// </summary>
        public int InsertGoogleBackupInfo(GoogleBackupInfo googleInfo)
        {
            return Db.Insertable<GoogleBackupInfo>(googleInfo)
                .IgnoreColumns(p => p.ID)
                .ExecuteReturnIdentity();
        }

        /// <summary>
        /// Updates only the key column of the row with that ID.
        /// </summary>
        public void UpdateGoogleInfo(int iD, byte[] keybytes)
        {
            Db.Updateable<GoogleBackupInfo>()
                .SetColumns(it => new GoogleBackupInfo(){ key = keybytes }).Where(it => it.ID == iD).ExecuteCommand();
        }
        /// <summary>
        /// Writes both counts and sets Decrypted to true in a single update, leaving every other
        /// column unchanged.
        /// </summary>
        public void UpdateGoogleInfo(int iD, int calls, int chats)
        {
            Db.Updateable<GoogleBackupInfo>()
                .SetColumns(it => new GoogleBackupInfo() { CallCount = calls,ChatCount=chats , Decrypted = true })
                .Where(it => it.ID == iD).ExecuteCommand();
        }

        /// <summary>
        /// Unlike RemoveBackupInfo, this discards the count of deleted rows.
        /// </summary>
        public void RemoveGoogleBackupInfo(int backupId)
        {
            Db.Deleteable<GoogleBackupInfo>().Where(
                i => i.ID == backupId).ExecuteCommand();

        }

    }
}
