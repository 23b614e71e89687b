namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps one email address with its raw and formatted type.
	/// </summary>
	public class EmailAddressesItem
	{
		public Metadata metadata { get; set; }
		public string value { get; set; }
		public string type { get; set; }
		public string formattedType { get; set; }
	}
}
