/*
 * The event carries a record with a name and a number, both plain strings.
 */
namespace Project.Events
{
    public class RecordDeviceEvent : EventBase<RecordModel>
    {
    }
    public class RecordModel
    {
        public string Name { get; set; }
        public string Number { get; set; }
    }
}
