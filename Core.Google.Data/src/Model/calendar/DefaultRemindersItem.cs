/*
 * Holds one default reminder, a method name plus a minute count, read from calendar JSON.
 */
namespace Core.Google.Data.Model.calendar
{
    public class DefaultRemindersItem
    {
        public string method { get; set; }
        public long minutes { get; set; }
    }
}
