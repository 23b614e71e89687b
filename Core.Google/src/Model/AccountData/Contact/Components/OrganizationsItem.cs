namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps one employer entry: name, department and title.
	/// </summary>
	public class OrganizationsItem
	{
		public Metadata metadata { get; set; }
		public string name { get; set; }
		public string department { get; set; }
		public string title { get; set; }
	}
}
