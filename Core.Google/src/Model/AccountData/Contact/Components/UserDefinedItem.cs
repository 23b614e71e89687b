namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps one custom key/value field.
	/// </summary>
	public class UserDefinedItem
	{
		public Metadata metadata { get; set; }
		public string key { get; set; }
		public string value { get; set; }
	}
}
