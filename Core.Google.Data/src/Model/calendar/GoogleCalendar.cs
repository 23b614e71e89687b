/*
 * Talks to the Google Calendar v3 REST endpoints through the calriVioHttpCURD client, sending the
 * account's access token as a Bearer header on every request. PageList fetches one page of the
 * user's calendar list, then awaits QueryEvents for each calendar in turn, so a page of N
 * calendars costs N+1 GET requests made one after another. QueryEvents attaches the parsed events
 * response to the GoogleCalendarEntity passed in. InsertEvent posts a serialized
 * GoogleCalendarEventInsertData and reports the outcome as a bool. No state is kept between calls:
 * each call builds its own request, headers and client, and awaits auth.getAccessToken() itself.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Diagnostics;
using Core.BasicHttpLib.imp;
using Core.BasicHttpLib.InterfaceCommon;
using Core.BasicHttpLib.Model;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Model;

namespace Core.Google.Data.Model.calendar
{
    //参考网址https://developers.google.com/calendar/v3/reference/events#resource
    public class GoogleCalendar
    {
        public async Task<PageListData<GoogleCalendarEntity>> PageList(CloudUserAuth auth, PageQuery pageQuery)
        {
            string url = null;
            // With no page token the first page is requested; otherwise the token is appended as
            // the pageToken query parameter.
            if (string.IsNullOrEmpty(pageQuery.NextPageToken))
                url = GoogleServer.Url("https://content.googleapis.com/calendar/v3/users/me/calendarList");
            else
                url = GoogleServer.Url($"https://content.googleapis.com/calendar/v3/users/me/calendarList?pageToken={pageQuery.NextPageToken}");
            var httpReqData = new HttpReqData();

            httpReqData.Url = url;
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Authorization", $"Bearer {await auth.getAccessToken()}");
            httpReqData.Headers = headers;
            var httpRespData = await ((IHttpCURD)new calriVioHttpCURD()).Get(httpReqData);
            // Any status other than 200 returns null, the same result as a response with no items
            // further down.
            if (httpRespData.HttpStatusCode != System.Net.HttpStatusCode.OK)
                return null;
                       
            var gCalendarListData = JsonConvert.DeserializeObject<GoogleCalendarListData>(httpRespData.Body);
            if (gCalendarListData != null && gCalendarListData.items != null && gCalendarListData.items.Count > 0)
            {
                List<GoogleCalendarEntity> googleCalendarEntities = new List<GoogleCalendarEntity>();
                foreach (var googleCalendarListItem in gCalendarListData.items)
                {
                    var gCalendar = new GoogleCalendarEntity();
                    gCalendar.GoogleCalendarItem = googleCalendarListItem;
                    // Awaited one calendar at a time; if the events request fails, the entity
                    // keeps a null GoogleCalendarEvent but is still added to the page.
                    await QueryEvents(auth, gCalendar);
                    googleCalendarEntities.Add(gCalendar);
                }
                PageListData<GoogleCalendarEntity> pageListData = new PageListData<GoogleCalendarEntity>();
                // pageToken also receives the JSON nextPageToken key through its alias property,
                // so this is the value to pass back as PageQuery.NextPageToken; it stays null when
                // the response carries neither key.
                pageListData.NextPage = gCalendarListData.pageToken;
                pageListData.Datas = googleCalendarEntities;
                // Clearing the list leaves the entities intact, since each still references its
                // own ItemsItem object.
                gCalendarListData.items.Clear();
                return pageListData;
            }
            return null;
        }
        public async Task QueryEvents(CloudUserAuth auth, GoogleCalendarEntity googleCalendarEntity)
        {
            // The calendar id is percent-escaped so any reserved characters in it stay inside one
            // path segment; a null id becomes an empty segment. No paging parameters are sent, so
            // only the events in this one response are stored.
            var url = GoogleServer.Url($"https://content.googleapis.com/calendar/v3/calendars/{Uri.EscapeDataString(googleCalendarEntity.GoogleCalendarItem.id ?? "")}/events"); ;
            var httpReqData = new HttpReqData();

            httpReqData.Url = url;
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Authorization", $"Bearer {await auth.getAccessToken()}");
            httpReqData.Headers = headers;
            var httpRespData = await ((IHttpCURD)new calriVioHttpCURD()).Get(httpReqData);
            // On a non-200 status the entity is left unchanged and nothing is reported to the
            // caller.
            if (httpRespData.HttpStatusCode == System.Net.HttpStatusCode.OK)
            {
                var gCalendarEvent = JsonConvert.DeserializeObject<GoogleCalendarEvent>(httpRespData.Body);
                googleCalendarEntity.GoogleCalendarEvent = gCalendarEvent;                
            }
        }
        public async Task<bool> InsertEvent(CloudUserAuth auth,GoogleCalendarEventInsertData googleCalendarEventUpData, string calendarId)
        {
            // A null or empty calendarId falls back to the API's "primary" calendar alias.
            if (string.IsNullOrEmpty(calendarId))
                calendarId = "primary";
            IHttpCURD httpCURD = new calriVioHttpCURD();
            HttpReqData httpReqData = new HttpReqData();
            httpReqData.Url = GoogleServer.Url($"https://www.googleapis.com/calendar/v3/calendars/{calendarId}/events");
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Authorization", $"Bearer {await auth.getAccessToken()}");
            httpReqData.Headers = headers;
            // Newtonsoft.Json honours the DataContract and DataMember attributes on the insert
            // types, so the private fields are written under their DataMember names. Under these
            // default settings, unset reference fields are written as JSON null.
            httpReqData.Body = JsonConvert.SerializeObject(googleCalendarEventUpData);
            HttpRespData response = await httpCURD.Post(httpReqData);
            // Only 200 counts as success; every other status is traced with its numeric code and
            // returns false.
            if (response.HttpStatusCode == System.Net.HttpStatusCode.OK)
            {
                return true;
            }
            else
            {
                Trace.TraceError("InsertEvent To Google Fail. HttpCode: " + ((int)response.HttpStatusCode));
                return false;
            }
        }
    }
}
