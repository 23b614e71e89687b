namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps a dated contact event, such as an anniversary, with its type.
	/// </summary>
	public class EventsItem
	{
		public Metadata metadata { get; set; }
		public Date date { get; set; }
		public string type { get; set; }
		public string formattedType { get; set; }
	}
}
