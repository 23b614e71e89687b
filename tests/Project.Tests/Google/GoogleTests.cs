using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Core.Google;
using Core.Google.Account;
using Core.Google.AccountData.Contact;
using Core.Google.AndroidBackup;
using Core.Google.AndroidBackup.Models;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Global;
using Core.Google.Data.Model;
using Core.Google.Data.Model.calendar;
using Core.Google.Data.Model.user;
using Core.Google.Data.QueryData;
using GoogleStandIn;
using Newtonsoft.Json;
using Service.Google.Enums;
using Resource.Utilities;
using Service.Google;
using Service.GoogleBuffTransfer.ConvertBak;
using Xunit;

namespace Project.Tests.Google
{
    public class GoogleTests : IDisposable
    {
        internal const string Email = "tester@example.com";
        private readonly GoogleStandInServer _server = new GoogleStandInServer();

        public GoogleTests()
        {
            GoogleServer.BaseAddress = _server.BaseAddress;
            _server.UserInfo["id"] = "1";
            _server.UserInfo["email"] = Email;
            _server.UserInfo["name"] = "Tester";
            _server.Passwords[Email] = "secret";
            // The language tool builds WPF types, which Mono lacks; an empty one answers the default language.
            var language = typeof(LanguageSwitchTool).GetField("switchTool", BindingFlags.NonPublic | BindingFlags.Static);
            if (language.GetValue(null) == null)
                language.SetValue(null, FormatterServices.GetUninitializedObject(typeof(LanguageSwitchTool)));
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// AccountAuth.OnlineAuth opens its sign-in address with Process.Start, which Mono cannot do (its
        /// shell-execute starts no browser). So the browser's part is played here: the program's own
        /// sign-in address is requested and the stand-in's redirect gives the code; then the token and the
        /// profile load through OnlineAuth's own steps, and the account is kept as LoginAccount keeps it.
        /// </summary>
        internal static async Task<AccountAuth> SignIn(string email = Email)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            var account = new AccountAuth();
            var parameter = Activator.CreateInstance(typeof(AccountAuth).Assembly.GetType("Core.Google.Model.Account.AccountAuthParameter"), true);
            var browser = (HttpWebRequest)WebRequest.Create(parameter.ToString());
            browser.AllowAutoRedirect = false;
            using (var redirect = browser.GetResponse())
                parameter.GetType().GetProperty("Code").SetValue(parameter, HttpUtility.ParseQueryString(new Uri(redirect.Headers["Location"]).Query)["code"]);
            typeof(AccountAuth).GetField("_authParameter", Private).SetValue(account, parameter);
            await (Task)typeof(AccountAuth).GetMethod("GetToken", Private).Invoke(account, null);
            await (Task)typeof(AccountAuth).GetMethod("GetUserInfo", Private).Invoke(account, null);
            if (account.AccountInfo == null)
                return null;
            typeof(AccountContainer).GetMethod("AddAccount", Private).Invoke(AccountContainer.Instance, new object[] { email, account });
            AccountManage.getinstance().cloudUserDic[email] = new CloudLoginInfoModel(
                new CloudUserAuth { AccessToken = account.AccountInfo.Token.Token, RefershToken = account.AccountInfo.Token.RefreshToken },
                new CloudUserData { email = email, name = account.AccountInfo.Name });
            return account;
        }

        [Fact]
        public async Task SignIn_GivesTheAccount()
        {
            var account = await SignIn();

            Assert.Equal("Tester", account.AccountInfo.Name);
            Assert.Equal(_server.AccessTokens.Single(), account.AccountInfo.Token.Token);
            Assert.Same(account, AccountContainer.Instance.GetAccount(Email));
        }

        [Fact]
        public async Task SignIn_WithProfileError_GivesNoAccount()
        {
            _server.Failures["www.googleapis.com/oauth2/v1/userinfo"] = HttpStatusCode.InternalServerError;

            Assert.Null(await SignIn());
        }

        [Fact]
        public async Task ContactsAndCalendarEvents_LoadEveryPage()
        {
            _server.PageSize = 1;
            _server.Lists["people.googleapis.com/v1/people/me/connections"] = ("connections", new List<object>
            {
                new { names = new[] { new { displayName = "Ann Lee", givenName = "Ann" } }, phoneNumbers = new[] { new { value = "+100", type = "mobile" } } },
                new { names = new[] { new { displayName = "Cy Park", givenName = "Cy" } } }
            });
            _server.Lists["people.googleapis.com/v1/otherContacts"] = ("otherContacts", new List<object> { new { emailAddresses = new[] { new { value = "bob@example.com" } } } });
            _server.Lists["content.googleapis.com/calendar/v3/users/me/calendarList"] = ("items", new List<object> { new { id = "primary" } });
            _server.Lists["content.googleapis.com/calendar/v3/calendars/primary/events"] = ("items", new List<object>
            {
                new { summary = "Dentist", start = new { dateTime = "2024-05-01T10:00:00Z" } }, new { summary = "Lunch" }
            });
            await SignIn();

            var contacts = new GoogleAllContact(Email);
            contacts.InitData();
            var calendar = new GoogleAllCalender(Email);
            calendar.InitData();

            var entries = contacts.Contact.feed.entry;
            Assert.Equal(new[] { "Ann Lee", "Cy Park", null }, entries.Select(p => p.contactName?.fullName.name));
            Assert.Equal("+100", entries[0].phoneNumber.Single().phoneNumber);
            Assert.Equal("bob@example.com", entries[2].email.Single().address);
            // The events request asks for no page size, so the stand-in's one-item pages apply to it too.
            Assert.Equal("Dentist", calendar.CalendarList.Datas.Single().GoogleCalendarEvent.items[0].summary);

            // A second calendar comes on the calendar list's second page.
            _server.Lists["content.googleapis.com/calendar/v3/users/me/calendarList"] = ("items", new List<object> { new { id = "primary" }, new { id = "work" } });
            _server.Lists["content.googleapis.com/calendar/v3/calendars/work/events"] = ("items", new List<object> { new { summary = "Review" } });
            calendar.InitData();
            Assert.Equal(new[] { "primary", "work" }, calendar.CalendarList.Datas.Select(p => p.GoogleCalendarItem.id));
        }

        [Fact]
        public async Task ExpiredToken_GivesNoContacts()
        {
            await SignIn();
            _server.TokenExpired = true;

            var contacts = await new ContactData(AccountContainer.Instance.GetAccount(Email).AccountInfo).Query(null);

            Assert.False(contacts.HasItem);
        }

        [Fact]
        public async Task ExpiredToken_GivesNoCalendars()
        {
            _server.Lists["content.googleapis.com/calendar/v3/users/me/calendarList"] = ("items", new List<object> { new { id = "primary" } });
            await SignIn();
            _server.TokenExpired = true;

            Assert.Null(await new GoogleCalendar().PageList(AccountManage.getinstance().cloudUserDic[Email].Auth, new PageQuery()));
        }

        private void AddBackupFile(string name, object content, string parent = "appDataFolder")
        {
            _server.DriveFiles.Add(new DriveFile { Id = "f" + _server.DriveFiles.Count, Name = name, Parent = parent, Content = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(content)) });
        }

        private GoogleMobileService AndroidSignIn(GoolgeRestoreServer restore, string password)
        {
            GoogleMobileService signedIn = null;
            restore.LoginGoogleAndroidEvent += (ok, service) => signedIn = service;
            restore.LoginAdnroidGoogle(Email, password);
            return signedIn;
        }

        [Fact]
        public void DeviceBackup_ReadsDevicesCallsMessagesAndWifi()
        {
            AddBackupFile("dev1/device.json", new DeviceModel { DeviceID = "dev1", Model = "P7" });
            AddBackupFile("dev1/calls.json", new[] { new Call { id = 1, number = "+100", duration = 30, type = 1 } });
            AddBackupFile("dev1/messages.json", new[] { new Message { recipients = new List<string> { "+100" }, body = "hi" } });
            AddBackupFile("dev1/wifi.json", new[] { new WifiConfig { SSID = "home", PreSharedKey = "pw" } });
            AddBackupFile("dev2/device.json", new DeviceModel { DeviceID = "dev2" }, parent: "root");
            var restore = new GoolgeRestoreServer();

            var service = AndroidSignIn(restore, "secret");

            Assert.Equal(new[] { "dev1" }, restore.GetAndroidDevice(service).Select(p => p.DeviceID));
            Assert.Equal("+100", restore.GetGoogleData<Call>(GoogleDataTypeEnum.Call, Email, service, "dev1").Single().number);
            Assert.Equal("hi", restore.GetGoogleData<Message>(GoogleDataTypeEnum.Message, Email, service, "dev1").Single().body);
            Assert.Equal("home", restore.GetGoogleData<WifiConfig>(GoogleDataTypeEnum.WiFi, Email, service, "dev1").Single().SSID);
        }

        [Fact]
        public void DeviceBackup_WithNoBackup_ListsNoDevice()
        {
            var restore = new GoolgeRestoreServer();

            Assert.Empty(restore.GetAndroidDevice(AndroidSignIn(restore, "secret")));
        }

        /// <summary>A wrong password fails the sign-in; an account with a second step also hands on its address.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AndroidSignIn_Refused(bool secondStep)
        {
            if (secondStep)
                _server.SecondStep.Add(Email);
            var restore = new GoolgeRestoreServer();
            string url = null;
            restore.LoginGoogleTwoAuthEvent += p => url = p;
            bool? result = null;
            restore.LoginGoogleAndroidEvent += (ok, service) => result = ok && service != null;

            restore.LoginAdnroidGoogle(Email, secondStep ? "secret" : "wrong");

            Assert.False(result);
            Assert.Equal(secondStep, url != null && url.StartsWith(_server.BaseAddress + "/accounts.google.com/"));
        }

        /// <summary>A calendar event with no organizer is converted for the phone with an empty account name.</summary>
        [Fact]
        public void CalendarEventWithoutOrganizer_IsConvertedForThePhone()
        {
            var account = AndroidConvert.Instance().ConvertCalendar(new List<EventItemsItem> { new EventItemsItem { summary = "Lunch" } }).Single();

            Assert.Equal(("", "", "Lunch"), (account.CaAccountName, account.Event.Single().EAccountName, account.Event.Single().EName));
        }
    }
}
