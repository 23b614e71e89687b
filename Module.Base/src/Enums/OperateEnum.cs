// Written from the callers: each member is one the code names.
namespace Module.Base.Enums
{
    /// <summary>
    /// The key steps a guide shows: devices with or without a Home button.
    /// </summary>
    public enum OperateEnum
    {
        With_Home,
        Without_Home
    }
}
