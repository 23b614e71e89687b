using Core.Google.Model.AccountData.Contact.Components;
using System.Collections.Generic;

namespace Core.Google.Model.AccountData.Contact
{
	/// <summary>
	/// One contact as deserialized from the people JSON; every repeated field is a list, and any
	/// field absent in the JSON stays null.
	/// </summary>
	public class ContactItem
	{
		public string resourceName { get; set; }
		public string etag { get; set; }
		public MetadataItem metadata { get; set; }
		public List<NamesItem> names { get; set; }
		public List<NicknamesItem> nicknames { get; set; }
		public List<PhotosItem> photos { get; set; }
		public List<BirthdaysItem> birthdays { get; set; }
		public List<AddressesItem> addresses { get; set; }
		public List<EmailAddressesItem> emailAddresses { get; set; }
		public List<PhoneNumbersItem> phoneNumbers { get; set; }
		public List<BiographiesItem> biographies { get; set; }
		public List<UrlsItem> urls { get; set; }
		public List<OrganizationsItem> organizations { get; set; }
		public List<MembershipsItem> memberships { get; set; }
		public List<EventsItem> events { get; set; }
		public List<ImClientsItem> imClients { get; set; }
		public List<RelationsItem> relations { get; set; }
		public List<UserDefinedItem> userDefined { get; set; }
		public List<SipAddressesItem> sipAddresses { get; set; }
	}

	/// <summary>
	/// One page of a listing: connections or otherContacts is filled depending on the endpoint, and
	/// a non-empty nextPageToken means more pages can be requested.
	/// </summary>
	public class ContactRoot
	{
		public List<ContactItem> connections { get; set; }
		public List<ContactItem> otherContacts { get; set; }
		public string nextPageToken { get; set; }
		public int totalPeople { get; set; }
		public int totalItems { get; set; }
	}
}
