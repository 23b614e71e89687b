/*
 * A generic event where each payload type T gives a separate Prism event type.
 */
namespace Project.Events.FunctionButton
{
    public class FunctionButtonEnabledChanged<T> : EventBase<T>
    {
    }
}
