namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps a web address with its type.
	/// </summary>
	public class UrlsItem
	{
		public Metadata metadata { get; set; }
		public string value { get; set; }
		public string type { get; set; }
		public string formattedType { get; set; }
	}
}
