namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Holds the URL of a contact photo.
	/// </summary>
	public class PhotosItem
	{
		public Metadata metadata { get; set; }
		public string url { get; set; }
	}
}
