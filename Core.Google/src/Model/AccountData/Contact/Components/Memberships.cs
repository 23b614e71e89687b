namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Links a contact to a contact group by id and resource name.
	/// </summary>
	public class MembershipsItem
	{
		public Metadata metadata { get; set; }
		public ContactGroupMembership contactGroupMembership { get; set; }
	}

	public class ContactGroupMembership
	{
		public string contactGroupId { get; set; }
		public string contactGroupResourceName { get; set; }
	}
}
