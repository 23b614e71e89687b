/*
 * Response-side shapes for an events list, filled by GoogleCalendar.QueryEvents through
 * Newtonsoft.Json. No attributes are used, so each JSON key binds to the property with the same
 * spelling, and under default settings keys with no matching property are ignored.
 * GoogleCalendarEvent is the root, with one EventItemsItem per event and small nested types for
 * creator, organizer, start, end and reminders.
 */
using System.Collections.Generic;

namespace Core.Google.Data.Model.calendar
{
    public class Creator
    {
        public string email {
            get;set;
        }
        public string self { get; set; }
    }
    public class Organizer
    {
        public string email { get; set; }
        public string self { get; set; }
    }

    /// <summary>
    /// Only dateTime is read, so any other key inside an event's start or end is dropped.
    /// </summary>
    public class Start
    {
        public string dateTime { get; set; }
    }
    public class End
    {
        public string dateTime { get; set; }
    }
    public class Reminders
    {
        public string useDefault { get; set; }
    }
    public class EventItemsItem
    {
        public string kind { get; set; }
        public string etag { get; set; }
        public string id { get; set; }
        public string status { get; set; }
        public string htmlLink { get; set; }
        /// <summary>
        /// Timestamps such as created and updated stay as raw text; nothing here parses them.
        /// </summary>
        public string created { get; set; }
        public string updated { get; set; }
        public string summary { get; set; }
        public string description { get; set; }
        public string location { get; set; }
        public Creator creator { get; set; }
        public Organizer organizer { get; set; }
        public Start start { get; set; }
        public End end { get; set; }
        public string iCalUID { get; set; }
        /// <summary>
        /// sequence is the only integer on an event; every other scalar is kept as a string.
        /// </summary>
        public int sequence { get; set; }
        public Reminders reminders { get; set; }
        
    }
    public class GoogleCalendarEvent
    {
        public string kind { get; set; }
        public string etag { get; set; }
        public string summary { get; set; }
        public string updated { get; set; }
        public string timeZone { get; set; }
        public string accessRole { get; set; }
        public List<DefaultRemindersItem> defaultReminders { get; set; }
        public string nextSyncToken { get; set; }
        public List<EventItemsItem> items { get; set; }
    }
}
