/*
 * A payload-free Prism event, so subscribers receive only the notification itself.
 */
namespace Project.Events
{
    public class WindowActivated:EventBase
    {
    }
}
