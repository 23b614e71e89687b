/*
 * Runs SQLite queries against a database file through System.Data.SQLite. qurey opens a connection
 * with openDBConnection, executes the text and passes the reader to the caller's callback, then
 * always closes the connection.
 */
using System;
using System.Data.SQLite;

namespace calriVio.Service.WhatsApp.util
{
    class SqliteUtil
    {
        /// <summary>
        /// Any open, command or reader failure is traced and returns false, so callers can tell a
        /// failed query from an empty result.
        /// </summary>
        public static bool qurey(string dbPath,string qureyCommandText,Action<SQLiteDataReader> result)
        {
            SQLiteConnection connection = null;
            try
            {
                connection = openDBConnection(dbPath);
                // openDBConnection has already traced the reason when it returns null.
                if (connection == null)
                {
                    return false;
                }
                using (SQLiteCommand dbCommand = new SQLiteCommand(connection))
                {
                    dbCommand.CommandText = qureyCommandText;
                    // The reader is disposed when the callback returns, so rows must be read
                    // inside it; exceptions the callback throws land in the catch below.
                    using (SQLiteDataReader dr = dbCommand.ExecuteReader())
                    {
                        if (result != null)
                        {
                            // With a null callback the query still runs and true is returned.
                            result(dr);
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // The message names chat_list whatever query failed.
                System.Diagnostics.Trace.TraceInformation("Load chat_list table  exception:" + e.Message);
                return false;
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                    connection = null;
                }
            }
        }

        /// <summary>
        /// Open DB connection
        /// </summary>
        /// <param name="dbPath">Database path</param>
        /// <returns>Database connection</returns>
        public static SQLiteConnection openDBConnection(string dbPath)
        {
            SQLiteConnection sqliteConn = null;
            try
            {
                // The path is placed unquoted into the connection string.
                sqliteConn = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;");
                sqliteConn.Open();
            }
            catch (Exception e)
            {
                // Null is the only failure signal callers get.
                sqliteConn = null;
                System.Diagnostics.Trace.TraceInformation("Open database exception:" + e.Message);
            }
            return sqliteConn;
        }
    }
}
