using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace Project.Tests.Databases
{
    /// <summary>Makes a SQLite file whose tables have the columns the given entity classes map.</summary>
    internal static class TestDb
    {
        public static string Create(params Type[] entities)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            foreach (var type in entities)
            {
                var columns = type.GetProperties().Select(p => p.Name == "_id" || p.Name == "Z_PK" ? p.Name + " INTEGER PRIMARY KEY" : p.Name);
                Execute(path, "CREATE TABLE " + type.Name + " (" + string.Join(", ", columns) + ")", new { });
            }
            return path;
        }

        /// <summary>Inserts one row; the anonymous object's properties are the columns, bound as parameters.</summary>
        public static void Insert(string path, string table, object row)
        {
            var names = row.GetType().GetProperties().Select(p => p.Name).ToList();
            Execute(path, "INSERT INTO " + table + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", names.Select(n => "@" + n)) + ")", row);
        }

        private static void Execute(string path, string sql, object row)
        {
            using (var connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                {
                    foreach (var p in row.GetType().GetProperties()) command.Parameters.AddWithValue("@" + p.Name, p.GetValue(row) ?? DBNull.Value);
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
