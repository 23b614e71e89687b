using DB.AndroidDataBase;
using DB.AndroidDataBase.AndroidDataBaseDAl;
using DB.AndroidDataBase.Model.InfomationModel;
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

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LiveContactRowsKeepTheirNamesAndAddress(bool withCountryColumn)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "contacts2.db") + ";Version=3;"))
            {
                connection.Open();
                using (var command = new SQLiteCommand("CREATE TABLE mimetypes (_id INTEGER, mimetype TEXT);" +
                    "INSERT INTO mimetypes VALUES (5, 'vnd.android.cursor.item/postal-address_v2'), (7, 'vnd.android.cursor.item/name');" +
                    "CREATE TABLE data (mimetype_id INTEGER, raw_contact_id INTEGER, data1 TEXT, data2 TEXT, data3 TEXT, data7 TEXT, data8 TEXT, data9 TEXT" + (withCountryColumn ? ", data10 TEXT" : "") + ");" +
                    "INSERT INTO data (mimetype_id, raw_contact_id, data1, data2, data3) VALUES (7, 1, 'Ann Lee', 'Ann', 'Lee');" +
                    "INSERT INTO data (mimetype_id, raw_contact_id, data1, data7, data8, data9) VALUES (5, 1, 'Main St 1', 'Auckland', 'AKL', '1010');" +
                    (withCountryColumn ? "UPDATE data SET data10 = 'NZ' WHERE mimetype_id = 5;" : ""), connection))
                    command.ExecuteNonQuery();
            }
            // No deleted rows are recovered here, so only the live rows fill the list.
            var contacts = new ContactDBDAL { ContactDelItemList = new List<ContactDALModel>() };

            Assert.True(contacts.InitNormalDataBase(folder));
            contacts.QueryDataBaseDelData();

            var contact = Assert.Single(contacts.ContactDelItemList);
            Assert.Equal(("Lee", "Ann"), (contact.FirstName, contact.LastName));
            var address = Assert.Single(contact.Postal_address);
            Assert.Equal((withCountryColumn ? "NZ" : "", "Auckland", "1010"), (address.Country, address.City, address.PotalCode));
        }

        [Fact]
        public void RecoveredFloatsAreReadFromTheirBits()
        {
            var stand = DelDataSingleStand.CreateInstence();

            Assert.Equal(0.25, stand.ConvertColumnHexTextToObject(new Column { vKind = VKIND.VFLOAT, data = "3FD0000000000000" }));
            Assert.Equal(1e16, stand.ConvertColumnHexTextToObject(new Column { vKind = VKIND.VFLOAT, data = "4341C37937E08000" }));
        }
    }
}
