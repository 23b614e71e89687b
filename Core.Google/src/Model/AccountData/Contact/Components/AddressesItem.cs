/*
 * Maps one postal address from the contacts JSON; every component item carries the shared Metadata
 * type.
 */
namespace Core.Google.Model.AccountData.Contact.Components
{
	public class AddressesItem
	{
		public Metadata metadata { get; set; }
		public string formattedValue { get; set; }
		public string type { get; set; }
		public string formattedType { get; set; }
		public string poBox { get; set; }
		public string streetAddress { get; set; }
		public string extendedAddress { get; set; }
		public string city { get; set; }
		public string region { get; set; }
		public string postalCode { get; set; }
		public string country { get; set; }
		public string countryCode { get; set; }
	}
}
