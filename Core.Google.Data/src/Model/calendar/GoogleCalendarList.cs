/*
 * Response-side shapes for the user's calendar list, filled by GoogleCalendar.PageList through
 * Newtonsoft.Json, with each JSON key matched to the property of the same spelling.
 * GoogleCalendarListData holds one page of ItemsItem entries, each describing one calendar
 * together with its default reminders, notification settings and conference settings.
 */
using System.Collections.Generic;


namespace Core.Google.Data.Model.calendar
{
    public class NotificationsItem
    {
        public string type { get; set; }
        public string method { get; set; }
    }
    public class NotificationSettings
    {
        public List<NotificationsItem> notifications { get; set; }
    }
    public class ConferenceProperties
    {
        public List<string> allowedConferenceSolutionTypes { get; set; }
    }
    public class ItemsItem
    {
        public string kind { get; set; }
        public string etag { get; set; }
        public string id { get; set; }
        public string summary { get; set; }
        public string timeZone { get; set; }
        public string colorId { get; set; }
        public string backgroundColor { get; set; }
        public string foregroundColor { get; set; }
        /// <summary>
        /// Kept as a string rather than a bool, as primary is below.
        /// </summary>
        public string selected { get; set; }
        public string accessRole { get; set; }
        public List<DefaultRemindersItem> defaultReminders { get; set; }
        public NotificationSettings notificationSettings { get; set; }
        public string primary { get; set; }
        public ConferenceProperties conferenceProperties { get; set; }        
    }
    public class GoogleCalendarListData
    {
        public string kind { get; set; }
        public string etag { get; set; }
        public string nextSyncToken { get; set; }
        public string pageToken { get; set; }
        /// <summary>
        /// Alias over pageToken: a JSON nextPageToken key is stored in pageToken, which PageList
        /// hands back as the token for the next page.
        /// </summary>
        public string nextPageToken { get { return pageToken; } set { pageToken = value; } }
        public List<ItemsItem> items { get; set; }
    }
}
