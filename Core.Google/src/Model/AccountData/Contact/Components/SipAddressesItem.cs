namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps a SIP address with its type.
	/// </summary>
	public class SipAddressesItem
	{
		public Metadata metadata { get; set; }
		public string value { get; set; }
		public string type { get; set; }
		public string formattedType { get; set; }
	}
}
