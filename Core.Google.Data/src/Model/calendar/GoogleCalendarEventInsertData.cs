/*
 * Request-side models for creating a calendar event; the caller builds them and
 * GoogleCalendar.InsertEvent serializes them. Every class is a DataContract whose DataMember
 * attributes sit on private backing fields. Serializers that honour data contracts,
 * Newtonsoft.Json among them, therefore write those fields under the given JSON keys and skip the
 * public properties, which only read and write the fields. GoogleCalendarEventInsertData is the
 * root; it nests EventDateTime for start and end, a list of EventAttendee, recurrence strings, and
 * RemindersData holding EventReminder overrides.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Core.Google.Data.Model.calendar
{
    //EventDateTime数据格式
    [DataContract]
    public class EventDateTime
    {
        /// <summary>
        /// DateTime is a value type, so an unset start or end still goes out as DateTime.MinValue
        /// instead of being left out. Newtonsoft writes it as ISO 8601 text, adding "Z" for a Utc
        /// Kind, a local offset for Local and no zone for Unspecified.
        /// </summary>
        [DataMember(Name = "dateTime")]
        private DateTime dateTime;

        /// <summary>
        /// Written beside dateTime in the same JSON object; nothing here checks its value, and it
        /// goes out as null when unset.
        /// </summary>
        [DataMember(Name = "timeZone")]
        private String timeZone;

        public DateTime DateTime
        {
            get
            {
                return dateTime;
            }
            set
            {
                dateTime = value;
            }
        }

        public string TimeZone
        {
            get
            {
                return timeZone;
            }
            set
            {
                timeZone = value;
            }
        }
    }

    //EventReminder
    [DataContract]
    public class EventReminder
    {
        /// <summary>
        /// Free text; nothing here limits it to particular method names.
        /// </summary>
        [DataMember(Name = "method")]
        private string method;

        /// <summary>
        /// A long cannot be absent, so minutes is always written as a JSON number, zero when never
        /// set.
        /// </summary>
        [DataMember(Name = "minutes")]
        private long minutes;

        public string Method
        {
            get
            {
                return method;
            }
            set
            {
                method = value;
            }
        }

        public long Minutes
        {
            get
            {
                return minutes;
            }
            set
            {
                minutes = value;
            }
        }
    }

    //Reminders
    [DataContract]
    public class RemindersData
    {
        /// <summary>
        /// A bool field, so the useDefault key is always present and false unless set.
        /// </summary>
        [DataMember(Name = "useDefault")]
        private bool useDefault;

        /// <summary>
        /// Null unless assigned; the property stores the caller's list reference, so later changes
        /// to that list show up in what gets serialized.
        /// </summary>
        [DataMember(Name = "overrides")]
        private IList<EventReminder> overrides;

        public bool UseDefault
        {
            get { return useDefault; }
            set { useDefault = value; }
        }

        public IList<EventReminder> Overrides
        {
            get { return overrides; }
            set { overrides = value; }
        }
    }

    //EventAttendee
    [DataContract]
    public class EventAttendee
    {
        /// <summary>
        /// The attendee's email address, if available. This field must be present when adding an attendee. It must be a valid email address as per RFC5322.
        /// </summary>
        [DataMember(Name = "email")]
        private string email;

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }
    }

    /// <summary>
    /// Root body of the insert request; summary, location and description already carry their own
    /// notes, and every other member is written even when unset.
    /// </summary>
    [DataContract]
    public class GoogleCalendarEventInsertData
    {
        /// <summary>
        /// Title of the event
        /// </summary>
        [DataMember(Name = "summary")]
        private string summary;

        /// <summary>
        /// Location of the event, optional
        /// </summary>
        [DataMember(Name = "location")]
        private string location;

        /// <summary>
        /// Description of the event, optional
        /// </summary>
        [DataMember(Name = "description")]
        private string description;
                

        /// <summary>
        /// Start and end are separate references; assigning one EventDateTime instance to both
        /// means an edit to one changes the other.
        /// </summary>
        [DataMember(Name = "start")]
        private EventDateTime start;

        [DataMember(Name = "end")]
        private EventDateTime end;

        /// <summary>
        /// Each attendee contributes only its email key to the request.
        /// </summary>
        [DataMember(Name = "attendees")]
        private IList<EventAttendee> attendees;

        /// <summary>
        /// Rule strings are passed through as given; nothing here parses or validates them.
        /// </summary>
        [DataMember(Name = "recurrence")]
        private IList<String> recurrence;


        /// <summary>
        /// Null unless set; once set, its useDefault is always written because it is a bool.
        /// </summary>
        [DataMember(Name = "reminders")]
        private RemindersData reminders;

        public string Summary
        {
            get
            {
                return summary;
            }
            set
            {
                summary = value;
            }
        }

        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }        

        public EventDateTime Start
        {
            get
            {
                return start;
            }
            set
            {
                start = value;
            }
        }

        public EventDateTime End
        {
            get
            {
                return end;
            }
            set
            {
                end = value;
            }
        }

        public IList<EventAttendee> Attendees
        {
            get { return attendees; }
            set { attendees = value; }
        }

        public IList<String> Recurrence
        {
            get { return recurrence; }
            set { recurrence = value; }
        }

        public RemindersData Reminders
        {
            get
            {
                return reminders;
            }
            set
            {
                reminders = value;
            }
        }

    }
}
