/*
 * Holds one calendar event and the calendar account it belongs to. Properties tagged with
 * PropertyMapping carry the database column name they match (title, description, calendar_id,
 * allDay, dtstart, dtend); the untagged ones have no column name, such as the display text for
 * start and end times and the Calendars record in CalendarType. String fields start as empty text
 * rather than null.
 */
namespace DB.AndroidDataBase.Model.InfomationModel
{
    public class CalendarDALModel
    {
        private string _summary = "";
        [PropertyMapping(MatchName = "title")]
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }
        private string _description = "";
        [PropertyMapping(MatchName = "description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// Defaults to 1 until a calendar_id value is assigned.
        /// </summary>
        private long _calendarId = 1;

        [PropertyMapping(MatchName = "calendar_id")]
        public long CalendarId
        {
            get { return _calendarId; }
            set { _calendarId = value; }
        }
        /// <summary>
        /// Not tagged, so no column name is tied to it; it stays null until assigned.
        /// </summary>
        private Calendars _calendarType;

        public Calendars CalendarType
        {
            get { return _calendarType; }
            set { _calendarType = value; }
        }
        private long _allDay;

        [PropertyMapping(MatchName = "allDay")]
        public long AllDay
        {
            get { return _allDay; }
            set { _allDay = value; }
        }
        private long _startTime;

        [PropertyMapping(MatchName = "dtstart")]
        public long StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        /// <summary>
        /// Text form kept next to the raw dtstart number in StartTime; EndTimeText pairs with
        /// EndTime the same way.
        /// </summary>
        private string _startTimeText = "";
        public string StartTimeText
        {
            get { return _startTimeText; }
            set { _startTimeText = value; }
        }
        private long _endTime;

        [PropertyMapping(MatchName = "dtend")]
        public long EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        private string _endTimeText = "";
        public string EndTimeText
        {
            get { return _endTimeText; }
            set { _endTimeText = value; }
        }
        /// <summary>
        /// Has no PropertyMapping, unlike the other event fields that name a column.
        /// </summary>
        private string _location = "";

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }
    }

    /// <summary>
    /// Calendar account details; Id starts at -1 and the strings at empty text until filled.
    /// </summary>
    public class Calendars
    {
        private int _id = -1;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _accountName = "";
        public string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }
        private string _accountType = "";
        public string AccountType
        {
            get { return _accountType; }
            set { _accountType = value; }
        }
        private string _name = "";
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _calendarDisplayName = "";
        public string CalendarDisplayName
        {
            get { return _calendarDisplayName; }
            set { _calendarDisplayName = value; }
        }
    }
}
