// Written from the callers: each member is one the code names.
namespace Project.Enums.Data
{
    public enum TransferType
    {
        Android,
        PC,
        // The pages' names for the two directions that the transfer and result pages read.
        AndroidBackup_ToPC = PC,
        AndroidBackup_ToPhone = Android,
        ToDevice = Android,
        ToPC = PC
    }
}
