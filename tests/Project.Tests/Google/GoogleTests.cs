using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Core.Google;
using Core.Google.Account;
using Core.Google.AccountData.Contact;
using Core.Google.Data.DriveApi;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Global;
using Core.Google.Data.Login;
using Core.Google.Data.Model.calendar;
using Core.Google.Data.Model.contact;
using Core.Google.Data.Model.user;
using Core.Google.Data.QueryData;
using GoogleStandIn;
using Resource.Utilities;
using Xunit;

namespace Project.Tests.Google
{
    public class GoogleTests : IDisposable
    {
        private const string Email = "tester@example.com";
        private readonly GoogleStandInServer _server = new GoogleStandInServer();
        private readonly string _temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public GoogleTests()
        {
            GoogleServer.BaseAddress = _server.BaseAddress;
            _server.UserInfo["id"] = "1";
            _server.UserInfo["email"] = Email;
            _server.UserInfo["name"] = "Tester";
            Directory.CreateDirectory(_temp);
            // The language tool builds WPF types, which Mono lacks; an empty one answers the default language.
            var language = typeof(LanguageSwitchTool).GetField("switchTool", BindingFlags.NonPublic | BindingFlags.Static);
            if (language.GetValue(null) == null)
                language.SetValue(null, FormatterServices.GetUninitializedObject(typeof(LanguageSwitchTool)));
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_temp, true);
        }

        private async Task<CloudLoginInfoModel> SignIn()
        {
            var signedIn = new TaskCompletionSource<CloudLoginInfoModel>();
            Action<bool, CloudLoginInfoModel> handler = (ok, model) => signedIn.TrySetResult(model);
            LoginAccount.Getinstance().LoginResult += handler;
            try
            {
                LoginAccount.Getinstance().LoginGoogle(_server.Code);
                Assert.Same(signedIn.Task, await Task.WhenAny(signedIn.Task, Task.Delay(20000)));
                return signedIn.Task.Result;
            }
            finally
            {
                LoginAccount.Getinstance().LoginResult -= handler;
            }
        }

        [Fact]
        public async Task SignInWithCode_GivesTheAccount()
        {
            var model = await SignIn();

            Assert.Equal("Tester", model.UserInfo.name);
            Assert.Equal(_server.AccessTokens.Single(), model.Auth.AccessToken);
            Assert.Same(model, AccountManage.getinstance().cloudUserDic[Email]);
            Assert.Equal(Email, AccountContainer.Instance.GetAccount(Email).AccountInfo.Email);
        }

        [Fact]
        public async Task ContactsAndCalendarEvents_LoadIntoModels()
        {
            _server.Resources["people.googleapis.com/v1/people/me/connections"] = new
            {
                connections = new[] { new { names = new[] { new { displayName = "Ann Lee", givenName = "Ann" } }, phoneNumbers = new[] { new { value = "+100", type = "mobile" } } } }
            };
            _server.Resources["people.googleapis.com/v1/otherContacts"] = new
            {
                otherContacts = new[] { new { emailAddresses = new[] { new { value = "bob@example.com" } } } }
            };
            _server.Resources["content.googleapis.com/calendar/v3/users/me/calendarList"] = new { items = new[] { new { id = "primary" } } };
            _server.Resources["content.googleapis.com/calendar/v3/calendars/primary/events"] = new
            {
                items = new object[] { new { summary = "Dentist", start = new { dateTime = "2024-05-01T10:00:00Z" } }, new { summary = "Lunch" } }
            };
            await SignIn();

            var contacts = new GoogleAllContact(Email);
            contacts.InitData();
            var calendar = new GoogleAllCalender(Email);
            calendar.InitData();

            var entries = contacts.Contact.feed.entry;
            Assert.Equal(new[] { "Ann Lee", null }, entries.Select(p => p.contactName?.fullName.name));
            Assert.Equal("+100", entries[0].phoneNumber.Single().phoneNumber);
            Assert.Equal("bob@example.com", entries[1].email.Single().address);
            Assert.Equal(2, calendar.CountNumber);
            Assert.Equal("Dentist", calendar.CalendarList.Datas.Single().GoogleCalendarEvent.items[0].summary);
        }

        [Fact]
        public async Task DriveBackup_ListsAndDownloadsWithProgress()
        {
            var content = Enumerable.Range(0, 300000).Select(p => (byte)p).ToArray();
            _server.DriveFiles.Add(new DriveFile { Id = "b1", Name = "msgstore.db.crypt12", Content = content });
            _server.DriveFiles.Add(new DriveFile { Id = "p1", Name = "photo.jpg", Parent = "root", Content = new byte[1] });
            var auth = (await SignIn()).Auth;

            var page = await new GoogleCloudFileList().PageList(auth, new PageQuery { FileId = "appDataFolder" });
            var backup = page.Datas.Single();
            var received = new List<long>();
            var saved = Path.Combine(_temp, backup.Name);
            bool done = await new GoogleContactHeadImageDownload().Download(auth,
                new DownloadRequest { DownloadUrl = backup.DownloadUrl, SavePath = saved, FileSize = backup.Size },
                p => received.Add(p.Received));

            Assert.True(done);
            Assert.Equal(content, File.ReadAllBytes(saved));
            Assert.True(received.Count > 2);
            Assert.Equal(300000, received.Last());
        }

        [Fact]
        public async Task ExpiredToken_HttpError_EmptyList_GiveNoData()
        {
            _server.Resources["content.googleapis.com/calendar/v3/users/me/calendarList"] = new { items = new[] { new { id = "primary" } } };
            var auth = (await SignIn()).Auth;
            _server.Failures["www.googleapis.com/oauth2/v1/userinfo"] = System.Net.HttpStatusCode.InternalServerError;

            var emptyDrive = await new GoogleCloudFileList().PageList(auth, new PageQuery());
            var user = await new GooglePhotoCloudUser().CloudUser(auth);
            _server.TokenExpired = true;
            var contacts = await new ContactData(AccountContainer.Instance.GetAccount(Email).AccountInfo).Query(null);
            var calendars = await new GoogleCalendar().PageList(auth, new PageQuery());

            Assert.Empty(emptyDrive.Datas);
            Assert.Null(user);
            Assert.False(contacts.HasItem);
            Assert.Null(calendars);
        }
    }
}
