/*
 * Pairs one calendar-list entry with the events response fetched for it. GoogleCalendar.PageList
 * sets the item, and QueryEvents fills in the event, which stays null when that request fails.
 */
namespace Core.Google.Data.Model.calendar
{
    public class GoogleCalendarEntity
    {        
        private ItemsItem googleCalendarItem;
        
        private GoogleCalendarEvent googleCalendarEvent;
       
        public ItemsItem GoogleCalendarItem
        {
            get
            {
                return googleCalendarItem;
            }

            set
            {
                googleCalendarItem = value;
            }
        }

        public GoogleCalendarEvent GoogleCalendarEvent
        {
            get
            {
                return googleCalendarEvent;
            }

            set
            {
                googleCalendarEvent = value;
            }
        }
    }
}
