namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps a phone number with its canonical form and type.
	/// </summary>
	public class PhoneNumbersItem
	{
		public Metadata metadata { get; set; }
		public string value { get; set; }
		public string canonicalForm { get; set; }
		public string type { get; set; }
		public string formattedType { get; set; }
	}
}
