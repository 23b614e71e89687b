namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Maps an instant-messaging account: user name and protocol.
	/// </summary>
	public class ImClientsItem
	{
		public Metadata metadata { get; set; }
		public string username { get; set; }
		public string protocol { get; set; }
		public string formattedProtocol { get; set; }
	}
}
