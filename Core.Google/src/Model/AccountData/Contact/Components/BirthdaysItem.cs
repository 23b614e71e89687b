namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps a birthday as a structured Date and/or free text.
	/// </summary>
	public class BirthdaysItem
	{
		public Metadata metadata { get; set; }
		public Date date { get; set; }
		public string text { get; set; }
	}
}
