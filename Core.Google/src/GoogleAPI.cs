using System.Linq;

namespace Core.Google
{
	/// <summary>
	/// Endpoint constants for the account, contacts and photos services. Entries containing {0} are
	/// format strings that need an album or contact id passed through string.Format before use.
	/// </summary>
	class GoogleAPI
	{

		/// <summary>
		/// Profile endpoint; it needs the userinfo.profile and userinfo.email scopes that
		/// AccountAuthParameter requests.
		/// </summary>
		public const string Account_Info = "https://www.googleapis.com/oauth2/v1/userinfo?alt=json";

		#region Contact


		// Retrieves the authorized user's list of person resources.
		public const string Contact_Query = "https://people.googleapis.com/v1/people/me";

		// Create a new contact.
		public const string Contact_Create = "https://people.googleapis.com/v1/people:createContact";

		// Delete a contact person. Any non-contact data will not be deleted.
		public const string Contact_Delete = "https://people.googleapis.com/v1/people/{0}:deleteContact";

		// Delete a contact's photo.
		public const string Contact_DeletePhoto = "https://people.googleapis.com/v1/people/me:deleteContactPhoto";

		// Update contact data for an existing contact person. Any non-contact data will not be modified
		public const string Contact_Update = "https://people.googleapis.com/v1/people/{0}:updateContact";

		// Update a contact's photo
		public const string Contact_UpdatePhoto = "https://people.googleapis.com/v1/people/me:updateContactPhoto";


		// Retrieves the authorized user's list of contacts
		public const string Contacts_Query = "https://people.googleapis.com/v1/people/me/connections";

		/// <summary>
		/// Lists entries the user interacted with but never saved; it depends on the
		/// contacts.other.readonly scope.
		/// </summary>
		public const string Contacts_QueryOther = "https://people.googleapis.com/v1/otherContacts";

		// Create a batch of new contact person.
		public const string Contacts_Create = "https://people.googleapis.com/v1/people:batchCreateContacts";

		// Delete a batch of contact people
		public const string Contacts_Delete = "https://people.googleapis.com/v1/people:batchDeleteContacts";

		// Update a batch of contact people.
		public const string Contacts_Update = "https://people.googleapis.com/v1/people:batchUpdateContacts";


		#endregion Contact

		#region Photo


		//Return the album accroding the album id.pathParameter albumId: Required.
		public const string Photo_Album_Query = "https://photoslibrary.googleapis.com/v1/albums/{0}";

		// Adds one or more media items to a user-owned album or album shared by the calling app. 
		public const string Photo_Album_AddItems = "https://photoslibrary.googleapis.com/v1/albums/{0}:batchAddMediaItems";

		// Removes one or more media items from a particular album that was created by photoslibrary.createAlbum or by the Google Photos web interface. 
		public const string Photo_Album_RemoveItems = "https://photoslibrary.googleapis.com/v1/albums/{0}:batchRemoveMediaItems";

		// Create an album for the user.
		public const string Photo_Album_Create = "https://photoslibrary.googleapis.com/v1/albums";

		// share an  album.
		public const string Photo_Album_Share = "https://photoslibrary.googleapis.com/v1/albums/{0}:share";

		// Unshare an album.
		public const string Photo_Album_UnShare = "https://photoslibrary.googleapis.com/v1/albums/{0}:unshare";


		// Lists all albums shown to a user in the Albums tab of the Google Photos app.
		public const string Photo_Albums_Query = "https://photoslibrary.googleapis.com/v1/albums";
		#endregion Photo
	}
}
