namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps one nickname value.
	/// </summary>
	public class NicknamesItem
	{
		public Metadata metadata { get; set; }
		public string value { get; set; }
	}
}
