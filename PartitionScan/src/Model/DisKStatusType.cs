namespace PartitionScan.Model
{
    /// <summary>
    /// The disk was either connected or removed.
    /// </summary>
    public enum DiskStatusType
    {
        Connection,
        Remove,
        // The name the recover module uses for Connection.
        Insert = Connection
    }
}
