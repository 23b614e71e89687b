using DB.AndroidDataBase.AndroidDataBaseDAl;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace Project.Tests.CoreLibs
{
    public class AndroidDataBaseTests
    {
        [Fact]
        public void CalendarEventsAreReadFromBackupDatabase()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "calendar.db") + ";Version=3;"))
            {
                connection.Open();
                using (var command = new SQLiteCommand("CREATE TABLE Calendars (_id INTEGER, name TEXT);" +
                    "CREATE TABLE Events (_id INTEGER, title TEXT, description TEXT, calendar_id INTEGER, allDay INTEGER, dtstart INTEGER, dtend INTEGER);" +
                    "INSERT INTO Events VALUES (@id, @title, @description, @calendar, @allDay, @start, @end);", connection))
                {
                    foreach (var value in new Dictionary<string, object> { { "@id", 1 }, { "@title", "Dentist" }, { "@description", "check-up" }, { "@calendar", 1 }, { "@allDay", 0 }, { "@start", 1700000000000 }, { "@end", 1700003600000 } })
                        command.Parameters.AddWithValue(value.Key, value.Value);
                    command.ExecuteNonQuery();
                }
            }
            var calendar = new CalendarDBDAL();

            Assert.True(calendar.InitNormalDataBase(folder));
            Assert.True(calendar.QueryDataBaseDelData());

            var item = Assert.Single(calendar.CalendarDelItemList);
            Assert.Equal("Dentist", item.Summary);
            Assert.Equal(1700003600000, item.EndTime);
        }
    }
}
