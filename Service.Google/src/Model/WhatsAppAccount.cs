namespace Service.Google.Model
{
    /// <summary>
    /// Credentials passed to the helper; AndroidId is fixed and only sent by the info command.
    /// </summary>
    public class WhatsAppAccount
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string PhoneNumber { get; set; }
        public string AndroidId { get; private set; } = "0000000000000000";
    }
}
