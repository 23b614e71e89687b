// Written from the callers: each member is one the code names.
namespace Project.Enums.Data
{
    public enum TransferType
    {
        Android,
        AndroidBackup_ToPC,
        AndroidBackup_ToPhone,
        PC,
        ToDevice,
        ToPC
    }
}
