namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Names a related person and how they relate.
	/// </summary>
	public class RelationsItem
	{
		public Metadata metadata { get; set; }
		public string person { get; set; }
		public string type { get; set; }
		public string formattedType { get; set; }
	}
}
