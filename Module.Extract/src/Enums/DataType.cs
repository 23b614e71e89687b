namespace Module.Extract.Enums
{
    /// <summary>
    /// The data types the Google backup home page offers; the pages map them to their categories.
    /// </summary>
    public enum DataType
    {
        Photo,
        Contact,
        Calendar,
        Message,
        CallLog,
        WiFi,
        WhatsApp
    }
}
