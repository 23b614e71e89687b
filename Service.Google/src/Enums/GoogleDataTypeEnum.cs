namespace Service.Google.Enums
{
    /// <summary>
    /// Chooses which kind of data GetGoogleData returns; none means no category.
    /// </summary>
    public enum GoogleDataTypeEnum
    {
        /// <summary>
        /// null
        /// </summary>
        none,

        /// <summary>
        /// SMS
        /// </summary>
        Message,

        /// <summary>
        /// CALL
        /// </summary>
        Call,

        /// <summary>
        /// WiFi
        /// </summary>
        WiFi,

        /// <summary>
        /// Conacts
        /// </summary>
        Contacts,

        /// <summary>
        /// Calender
        /// </summary>
        Calender,

        /// <summary>
        /// Phone
        /// </summary>
        Phone,

        /// <summary>
        /// Phone vedio
        /// </summary>
        PhoneVedio,

        /// <summary>
        /// Album
        /// </summary>
        Album,
        // The extract pages' names for the same data types.
        Contact = Contacts,
        Calendar = Calender,
        GooglePhoto = Phone,
        WifiData = WiFi,
    }
}
