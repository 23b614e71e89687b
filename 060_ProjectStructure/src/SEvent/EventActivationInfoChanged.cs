using Prism.Events;

namespace Project.Structure.SEvent.Events
{
    /// <summary>The licence's activation information changed: pages re-check their device's registration.</summary>
    public class EventActivationInfoChanged : PubSubEvent
    {
    }
}
