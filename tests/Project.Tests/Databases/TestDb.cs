using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Project.DB.WhatsApp.AndroidEntity;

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

        /// <summary>An Android WhatsApp msgstore: one chat with 4915@s.whatsapp.net holding one message sent from the phone.</summary>
        public static string AndroidMsgstore(string text)
        {
            var db = Create(typeof(chat), typeof(jid), typeof(messages), typeof(message_media), typeof(receipts), typeof(group_participants), typeof(call_log), typeof(labels), typeof(labeled_messages));
            Insert(db, "jid", new { _id = 1, user = "4915", server = "s.whatsapp.net", type = 0, raw_string = "4915@s.whatsapp.net" });
            Insert(db, "chat", new { _id = 1, jid_row_id = 1, sort_timestamp = 1000 });
            Insert(db, "messages", new { _id = 1, key_remote_jid = "4915@s.whatsapp.net", key_from_me = 1, key_id = "k1", data = text, timestamp = 1000, received_timestamp = 1000, receipt_server_timestamp = -1, media_wa_type = 0 });
            return db;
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
