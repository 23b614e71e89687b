namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps a contact's note text and its content type.
	/// </summary>
	public class BiographiesItem
	{
		public Metadata metadata { get; set; }
		public string value { get; set; }
		public string contentType { get; set; }
	}
}
