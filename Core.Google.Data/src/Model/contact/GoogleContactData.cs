/*
 * Models for the contacts feed in the GData JSON layout, where keys carry gd$ and gContact$
 * prefixes and a text value sits under "$t". GoogleContactData wraps a Feed whose entry list holds
 * one EntryItem per contact, and EntryItem maps each prefixed key to a small data-contract type.
 * GroupFeed and GroupEntryItem model the contact-group response the same way.
 * GoogleContactHeadImageDownload fetches a URL to disk through the calriVioHttpFile client,
 * sending the account's access token as a Bearer header.
 */
using Core.BasicHttpLib.Model;
using Core.BasicHttpLib.InterfaceCommon;
using Core.BasicHttpLib.imp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using Core.Json;
using Core.Google.Data.Model;

namespace Core.Google.Data.Model.contact
{
    /// <summary>
    /// Each name part is a NameValue, so its text comes from the nested "$t" key:
    /// {"gd$givenName":{"$t":"x"}} gives firstName.value of "x". The property names differ from the
    /// keys, for example gd$additionalName fills middleName and gd$familyName fills lastName.
    /// </summary>
    [DataContract]
    public class ContactName
    {

        [DataMember(Name = "gd$fullName")]
        public NameValue fullName {
            get; set;
        }

        [DataMember(Name = "gd$givenName")]
        public NameValue firstName
        {
            get; set;
        }

        [DataMember(Name = "gd$additionalName")]
        public NameValue middleName
        {
            get; set;
        }

        [DataMember(Name = "gd$familyName")]
        public NameValue lastName
        {
            get; set;
        }

        [DataMember(Name = "gd$nameSuffix")]
        public NameValue nameSuffix
        {
            get; set;
        }

        [DataMember(Name = "gd$namePrefix")]
        public NameValue namePrefix
        {
            get; set;
        }
    }
    /// <summary>
    /// The nickname object uses the same "$t" key as NameValue but is its own type, exposing the
    /// text as nickName.
    /// </summary>
    [DataContract]
    public class ContactNickName
    {
        [DataMember(Name = "$t")]
        public string nickName {
            get; set;
        }
    }
    /// <summary>
    /// address, protocol and rel are plain string keys here, not "$t" wrappers.
    /// </summary>
    [DataContract]
    public class ContactIM
    {
        [DataMember(Name = "address")]
        public string address {
            get; set;
        }
        [DataMember(Name = "protocol")]
        public string protocol { get; set; }
        [DataMember(Name = "rel")]
        public string rel {
            get; set;
        }
    }
	
	/// <summary>
	/// One contact from the feed; any list or object property stays null when its key is missing
	/// from the entry.
	/// </summary>
	[DataContract]
	public class EntryItem
	{

        /// <summary>
        /// The id, updated time, title and content each arrive as "$t" wrapper objects rather than
        /// bare strings.
        /// </summary>
        [DataMember(Name = "id")]
        public Id id { get; set; }


        [DataMember(Name = "updated")]
        public Updated updated { get; set; }


        [DataMember(Name = "category")]
        public List<CategoryItem> category { get; set; }


        [DataMember(Name = "title")]
        public Title title { get; set; }


        [DataMember(Name = "link")]
        public List<LinkItem> link { get; set; }


        [DataMember(Name = "content")]
        public Content content { get; set; }

        [DataMember(Name = "gd$organization")]
        public List<OrganizationItem> organization { get; set; }

        [DataMember(Name = "gd$email")]
        public List<EmailItem> email { get; set; }


        [DataMember(Name = "gd$phoneNumber")]
        public List<PhoneNumberItem> phoneNumber { get; set; }
        
        [DataMember(Name = "gd$structuredPostalAddress")]
        public List<Address> postalAddress { get; set; }

        [DataMember(Name = "gContact$website")]
        public List<Website> website { get; set; }

        [DataMember(Name = "gContact$relation")]
        public List<ContactRelation> contactRelation { get; set; }

        [DataMember(Name = "gContact$event")]
        public List<ContactEvent> contactEvent { get; set; }

        /// <summary>
        /// Birthday is a single object, unlike the list-valued keys around it.
        /// </summary>
        [DataMember(Name = "gContact$birthday")]
        public ContactBirthday contactBirthday { get; set; }

        [DataMember(Name = "gContact$userDefinedField")]
        public List<ContactUserDefinedField> contactUserDefinedField { get; set; }

        /// <summary>
        /// The structured name and the nickname are single objects, while IM entries come as a
        /// list.
        /// </summary>
        [DataMember(Name = "gd$name")]
        public ContactName contactName { get; set; }

        [DataMember(Name = "gContact$nickname")]
        public ContactNickName contactNickName { get; set; }

        [DataMember(Name = "gd$im")]
        public List<ContactIM> contactIM { get; set; }

        /// <summary>
        /// ImagePath and ImageByte have no DataMember attribute, so a data-contract serializer
        /// neither reads nor writes them and they exist only on the object in memory; ImagePath
        /// starts as an empty string rather than null.
        /// </summary>
        public string ImagePath { set; get; } = "";
        public byte[] ImageByte { set; get; }
    }
	/// <summary>
	/// No DataContract here, so the JSON key is the property name itself, "entry".
	/// </summary>
	public class Feed
	{
		public List<EntryItem> entry { get; set; }
		public Feed()
		{
		}
	}
	/// <summary>
	/// Also without a DataContract, so the root key is the property name "feed".
	/// </summary>
	public class GoogleContactData
	{
		public Feed feed { get; set; }
		public GoogleContactData()
		{
		}
	}
    /// <summary>
    /// Same shape as Id: the text sits under "$t".
    /// </summary>
    [DataContract]
    public class UserId
    {
        [DataMember(Name = "$t")]
        public string t { get; set; }
    }
    /// <summary>
    /// Here id is a plain string, not a "$t" wrapper like the entry id beside it.
    /// </summary>
    [DataContract]
    public class GContactSystemGroup
    {
        [DataMember(Name = "id")]
        public string id { get; set; }
    }
    /// <summary>
    /// gContactsystemGroup stays null for entries that have no gContact$systemGroup key.
    /// </summary>
    [DataContract]
    public class GroupEntryItem
    {
        [DataMember(Name = "id")]
        public Id id { get; set; }

        [DataMember(Name = "gContact$systemGroup")]
        public GContactSystemGroup gContactsystemGroup { get; set; }
    }

    [DataContract]
    public class GroupFeed
    {
        [DataMember(Name = "id")]
        public UserId id { get; set; }

        [DataMember(Name = "entry")]
        public List<GroupEntryItem> entry { get; set; }
    }

    /// <summary>
    /// Root of the contact-group response; the group list is reached as feed.entry.
    /// </summary>
    [DataContract]
    public class GoogleContactGroupRespData
    {
        [DataMember(Name = "feed")]
        public GroupFeed feed { get; set; }
    }

    /// <summary>
    /// Saves whatever DownloadUrl returns to SavePath under the IDownload contract; the bool
    /// reports only whether the final status was 200.
    /// </summary>
    public class GoogleContactHeadImageDownload : DriveApi.ICommon.IDownload
    {
        public async Task<bool> Download(CloudUserAuth auth, DriveApi.model.DownloadRequest downloadRequest, Action<ProgressData> onProgress)
        {
            IHttpFile iHttpFile = new calriVioHttpFile();

            DownloadReqData downloadReqData = new DownloadReqData();
            // Only SavePath, TaskId and FileSize are copied; the URL travels separately in
            // HttpReqData.
            downloadReqData.SavePath = downloadRequest.SavePath;
            downloadReqData.TaskId = downloadRequest.TaskId;
            downloadReqData.FileSize = downloadRequest.FileSize;

            HttpReqData httpReqData = new HttpReqData();
            httpReqData.Url = downloadRequest.DownloadUrl;
            Dictionary<string, string> headers = new Dictionary<string, string>();
            // The token is awaited before the request is built, so the download starts only after
            // the header is ready.
            headers.Add("Authorization", $"Bearer {await auth.getAccessToken()}");
            httpReqData.Headers = headers;
            // onProgress is passed straight through, so progress callbacks come from the file
            // client, not from this method.
            var httpRespData = await iHttpFile.Download(downloadReqData, httpReqData, onProgress);
            // Any other status, including 206 partial content, returns false.
            if (httpRespData.HttpStatusCode == System.Net.HttpStatusCode.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
