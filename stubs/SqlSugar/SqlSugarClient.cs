// Stands in for the SqlSugar ORM (not served): the client, its settings, attributes and helpers that
// this repository calls, doing real SQL on a SQLite file through System.Data.SQLite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace SqlSugar
{
    public enum DbType { Sqlite }

    public enum InitKeyType { Attribute, SystemTable }

    public enum JoinType { Left }

    public enum OrderByType { Asc, Desc }

    public class SugarParameter
    {
        public SugarParameter(string name, object value) { ParameterName = name; Value = value; }
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class AopEvents
    {
        public Action<string, SugarParameter[]> OnLogExecuting { get; set; }
    }

    public class ConnectionConfig
    {
        public string ConnectionString { get; set; }
        public DbType DbType { get; set; }
        public bool IsAutoCloseConnection { get; set; }
        public InitKeyType InitKeyType { get; set; }
        public AopEvents AopEvents { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumn : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool IsNullable { get; set; } = true;
    }

    public class DbColumnInfo
    {
        public string DataType { get; set; }
        public bool IsNullable { get; set; }
        public string DbColumnName { get; set; }
        public Type PropertyType { get; set; }
    }

    /// <summary>Only read as an expression: each (JoinType, condition) pair joins the next table.</summary>
    public class JoinQueryInfos
    {
        public JoinQueryInfos(JoinType joinType, bool on) { }
        public JoinQueryInfos(JoinType joinType1, bool on1, JoinType joinType2, bool on2) { }
    }

    /// <summary>Applied in memory to the rows read, so these convert like SQL's CAST (null gives 0/false).</summary>
    public static class SqlFunc
    {
        public static bool ToBool(object value) => value != null && Convert.ToBoolean(value);
        public static double ToDouble(object value) => value == null ? 0d : Convert.ToDouble(value);
        public static decimal ToDecimal(object value) => value == null ? 0m : Convert.ToDecimal(value);
    }

    public class SqlSugarClient : IDisposable
    {
        internal readonly ConnectionConfig Config;
        private SQLiteConnection tranConnection;
        private SQLiteTransaction transaction;
        internal int StringDefaultLength = 255;

        public SqlSugarClient(ConnectionConfig config)
        {
            Config = config;
            Ado = new AdoProvider(this);
            CodeFirst = new CodeFirstProvider(this);
            DbMaintenance = new DbMaintenanceProvider(this);
        }

        public AdoProvider Ado { get; }
        public CodeFirstProvider CodeFirst { get; }
        public DbMaintenanceProvider DbMaintenance { get; }

        public SugarQueryable<T> Queryable<T>() where T : class, new() => new SugarQueryable<T>(this);

        public SugarQueryable<T1, T2> Queryable<T1, T2>(Expression<Func<T1, T2, JoinQueryInfos>> joins)
            where T1 : class, new() where T2 : class, new() => new SugarQueryable<T1, T2>(this, joins);

        public SugarQueryable<T1, T2, T3> Queryable<T1, T2, T3>(Expression<Func<T1, T2, T3, JoinQueryInfos>> joins)
            where T1 : class, new() where T2 : class, new() where T3 : class, new() => new SugarQueryable<T1, T2, T3>(this, joins);

        public SugarInsertable<T> Insertable<T>(T entity) where T : class, new() => new SugarInsertable<T>(this, entity);

        public SugarUpdateable<T> Updateable<T>(T entity) where T : class, new() => new SugarUpdateable<T>(this, entity);

        public SugarUpdateable<T> Updateable<T>() where T : class, new() => new SugarUpdateable<T>(this, null);

        public SugarDeleteable<T> Deleteable<T>() where T : class, new() => new SugarDeleteable<T>(this);

        public void BeginTran()
        {
            if (transaction != null) return;
            tranConnection = Open();
            transaction = tranConnection.BeginTransaction();
        }

        public void CommitTran() { transaction?.Commit(); EndTran(); }

        public void RollbackTran() { transaction?.Rollback(); EndTran(); }

        private void EndTran()
        {
            transaction?.Dispose();
            tranConnection?.Dispose();
            transaction = null;
            tranConnection = null;
        }

        /// <summary>Connections close after each command (IsAutoCloseConnection); only an open transaction holds one.</summary>
        public void Close() { }

        public void Dispose() => EndTran();

        internal SQLiteConnection Open()
        {
            var connection = new SQLiteConnection(Config.ConnectionString.Replace("DataSource=", "Data Source="));
            connection.Open();
            return connection;
        }

        internal SQLiteCommand Command(SQLiteConnection connection, string sql, IList<SugarParameter> parameters)
        {
            Config.AopEvents?.OnLogExecuting?.Invoke(sql, parameters?.ToArray() ?? new SugarParameter[0]);
            var command = new SQLiteCommand(sql, connection, transaction);
            if (parameters != null)
            {
                foreach (var p in parameters) command.Parameters.AddWithValue(p.ParameterName, p.Value ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>Runs work on the transaction's connection, or on one opened and closed for this call.</summary>
        internal TResult Run<TResult>(string sql, IList<SugarParameter> parameters, Func<SQLiteCommand, TResult> work)
        {
            var connection = tranConnection ?? Open();
            try
            {
                using (var command = Command(connection, sql, parameters)) return work(command);
            }
            finally
            {
                if (tranConnection == null) connection.Dispose();
            }
        }

        internal IDataReader Reader(string sql, IList<SugarParameter> parameters)
        {
            if (tranConnection != null) return Command(tranConnection, sql, parameters).ExecuteReader();
            var connection = Open();
            return Command(connection, sql, parameters).ExecuteReader(CommandBehavior.CloseConnection);
        }

        internal List<TResult> Read<TResult>(string sql, IList<SugarParameter> parameters, Func<SQLiteDataReader, TResult> row)
        {
            return Run(sql, parameters, c =>
            {
                var list = new List<TResult>();
                using (var reader = c.ExecuteReader()) while (reader.Read()) list.Add(row(reader));
                return list;
            });
        }

        /// <summary>The table's columns in order, with their primary-key flag (PRAGMA table_info).</summary>
        internal List<(string Name, bool Key)> TableColumns(string table)
        {
            return Read("PRAGMA table_info(" + Mapper.Quote(table) + ")", null, r => (r["name"].ToString(), Convert.ToInt64(r["pk"]) > 0));
        }

        internal string[] KeyColumns(Type type)
        {
            if (Config.InitKeyType == InitKeyType.Attribute)
            {
                return Mapper.Properties(type).Where(p => Mapper.Attribute(p)?.IsPrimaryKey == true).Select(p => p.Name).ToArray();
            }
            return TableColumns(type.Name).Where(c => c.Key).Select(c => c.Name).ToArray();
        }
    }

    public class AdoProvider
    {
        private readonly SqlSugarClient client;

        internal AdoProvider(SqlSugarClient client) { this.client = client; }

        public IDataReader GetDataReader(string sql) => client.Reader(sql, null);

        public object GetScalar(string sql) => client.Run(sql, null, c => c.ExecuteScalar());

        public int GetInt(string sql)
        {
            var value = GetScalar(sql);
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }
    }

    public class CodeFirstProvider
    {
        private readonly SqlSugarClient client;
        private int backupRows;

        internal CodeFirstProvider(SqlSugarClient client) { this.client = client; }

        public void SetStringDefaultLength(int length) => client.StringDefaultLength = length;

        /// <summary>Before a table is altered, up to maxBackupDataRows of its rows are copied to a dated copy.</summary>
        public CodeFirstProvider BackupTable(int maxBackupDataRows = int.MaxValue)
        {
            backupRows = maxBackupDataRows;
            return this;
        }

        /// <summary>Creates each missing table from its class, and adds the columns an existing one lacks.</summary>
        public void InitTables(params Type[] entityTypes)
        {
            foreach (var type in entityTypes)
            {
                var table = type.Name;
                var existing = client.TableColumns(table).Select(c => c.Name).ToList();
                var properties = Mapper.Properties(type);
                if (existing.Count == 0)
                {
                    var columns = properties.Select(p => Mapper.Quote(p.Name) + " " + ColumnDefinition(p));
                    client.Run("CREATE TABLE " + Mapper.Quote(table) + " (" + string.Join(", ", columns) + ")", null, c => c.ExecuteNonQuery());
                    continue;
                }
                var missing = properties.Where(p => !existing.Contains(p.Name, StringComparer.OrdinalIgnoreCase)).ToList();
                if (missing.Count > 0 && backupRows > 0)
                {
                    client.Run("CREATE TABLE " + Mapper.Quote(table + "_" + DateTime.Now.ToString("yyyyMMddHHmmss")) + " AS SELECT * FROM "
                        + Mapper.Quote(table) + " LIMIT " + backupRows, null, c => c.ExecuteNonQuery());
                }
                foreach (var p in missing)
                {
                    client.Run("ALTER TABLE " + Mapper.Quote(table) + " ADD COLUMN " + Mapper.Quote(p.Name) + " " + ColumnDefinition(p).Replace(" NOT NULL", ""), null, c => c.ExecuteNonQuery());
                }
            }
        }

        private string ColumnDefinition(System.Reflection.PropertyInfo p)
        {
            var attribute = Mapper.Attribute(p);
            if (attribute?.IsPrimaryKey == true) return "INTEGER PRIMARY KEY";
            var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            string sqlType;
            if (type == typeof(string)) sqlType = "VARCHAR(" + client.StringDefaultLength + ")";
            else if (type == typeof(byte[])) sqlType = "BLOB";
            else if (type == typeof(DateTime)) sqlType = "DATETIME";
            else if (type == typeof(double) || type == typeof(float) || type == typeof(decimal)) sqlType = "REAL";
            else sqlType = "INTEGER";
            return attribute?.IsNullable == false ? sqlType + " NOT NULL" : sqlType;
        }
    }

    public class DbMaintenanceProvider
    {
        private readonly SqlSugarClient client;

        internal DbMaintenanceProvider(SqlSugarClient client) { this.client = client; }

        /// <summary>For SQLite the database is its file: the folder is made and opening creates the file.</summary>
        public bool CreateDatabase()
        {
            var builder = new SQLiteConnectionStringBuilder(client.Config.ConnectionString.Replace("DataSource=", "Data Source="));
            var folder = Path.GetDirectoryName(Path.GetFullPath(builder.DataSource));
            Directory.CreateDirectory(folder);
            client.Open().Dispose();
            return true;
        }

        public List<string> GetTableInfoList(bool isCache = true)
        {
            return client.Read("SELECT name FROM sqlite_master WHERE type = 'table'", null, r => r.GetString(0));
        }

        public bool IsAnyTable(string tableName, bool isCache = true)
        {
            return GetTableInfoList(isCache).Any(n => string.Equals(n, tableName, StringComparison.OrdinalIgnoreCase));
        }

        public bool IsAnyColumn(string tableName, string columnName)
        {
            return client.TableColumns(tableName).Any(c => string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase));
        }

        public bool AddColumn(string tableName, DbColumnInfo column)
        {
            client.Run("ALTER TABLE " + Mapper.Quote(tableName) + " ADD COLUMN " + Mapper.Quote(column.DbColumnName) + " " + column.DataType
                + (column.IsNullable ? "" : " NOT NULL DEFAULT ''"), null, c => c.ExecuteNonQuery());
            return true;
        }
    }
}
