namespace Service.Google.Model
{
    /// <summary>
    /// Empty placeholder type with no members.
    /// </summary>
    class GoogleCalenderModel
    {
    }
}
