/*
 * A payload-free event, so subscribers receive only the notification itself.
 */
using Project.Events;

namespace Project.Events.Language
{
    public class LanguageChanged:EventBase
    {
    }
}
