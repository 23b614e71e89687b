/*
 * Fetches a signed-in account's contacts from the Google People API through DataBase.RequestData.
 * The public Query makes two lookups in turn: the saved connections, requested with every
 * ContactField name, and the other-contacts list, requested with a fixed read mask. Both results
 * are merged into one ContactQueryResult. The private Query builds each URL, sends the account's
 * bearer token and follows nextPageToken by recursion until no token is returned. A null parse
 * result contributes no items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Core.Google.Model.Account;
using Core.Google.Model.AccountData.Contact;
using Core.Google.Model.AccountData.RequestParameter.Contact;
using Core.Google.Model.AccountData.RequestResult.Contact;
using Core.Google.Model.HttpRequest;
using Core.Json;

namespace Core.Google.AccountData.Contact
{
    public class ContactData : DataBase, Interface.IQuery<ContactQueryResult, ContactQueryParameter>
    {
        #region 常量

        /// <summary>
        /// 未知
        /// </summary>
        const string SouceType_Unspecified = "READ_SOURCE_TYPE_UNSPECIFIED";

        /// <summary>
        /// 来自账号
        /// </summary>
        const string SouceType_Profile = "READ_SOURCE_TYPE_PROFILE";

        /// <summary>
        /// 接触
        /// </summary>
        const string SouceType_Contact = "READ_SOURCE_TYPE_CONTACT";

        /// <summary>
        /// 域中的人
        /// </summary>
        const string SouceType_DomainContact = "READ_SOURCE_TYPE_DOMAIN_CONTACT";

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ContactData(AccountInfo info)
            :base(info)
        {
            
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="parameter">查询参数</param>
        public async Task<ContactQueryResult> Query(ContactQueryParameter parameter)
        {
            ContactQueryResult result = new ContactQueryResult();

            StringBuilder urlBuilder = new StringBuilder();
            urlBuilder.Append("personFields=");
            // The field list is built from the enum names in value order, which here matches
            // declaration order, giving "personFields=addresses,ageRanges,…,userDefined" with
            // commas only between names.
            var fieldArray = System.Enum.GetValues(typeof(ContactField));
            for(int i = 0; i < fieldArray.Length; ++i)
            {
                urlBuilder.Append(string.Format("{0}", fieldArray.GetValue(i)));
                if(i < fieldArray.Length - 1)
                {
                    urlBuilder.Append(",");
                }
            }

            // First lookup is the account's own connections; its whole chain of pages is loaded
            // before the second lookup starts.
            result.Contacts.AddRange(await Query(GoogleServer.Url("https://people.googleapis.com/v1/people/me/connections"), urlBuilder.ToString(), parameter));

            urlBuilder.Clear();
            // Second lookup uses readMask rather than personFields and asks for five fields only:
            // emailAddresses, metadata, names, phoneNumbers and photos, with no trailing comma.
            urlBuilder.Append("readMask=");
            urlBuilder.Append(string.Format("{0},", ContactField.emailAddresses));
            urlBuilder.Append(string.Format("{0},", ContactField.metadata));
            urlBuilder.Append(string.Format("{0},", ContactField.names));
            urlBuilder.Append(string.Format("{0},", ContactField.phoneNumbers));
            urlBuilder.Append(string.Format("{0}", ContactField.photos));
            result.Contacts.AddRange(await Query(GoogleServer.Url("https://people.googleapis.com/v1/otherContacts"), urlBuilder.ToString(), parameter));

            return result;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Returns one page plus every following page, fetched recursively, so the call depth grows
        /// by one for each page.
        /// </summary>
        private async Task<List<ContactItem>> Query(string url, string queryField, ContactQueryParameter parameter)
        {
            List<ContactItem> data = new List<ContactItem>();

            StringBuilder builder = new StringBuilder();
            builder.Append(url + "?" + queryField);
            // The source is always the contact source, whatever the parameter holds.
            builder.Append("&sources=READ_SOURCE_TYPE_CONTACT");
            if (parameter != null)
            {
                // Paging values are appended only when a parameter is given; with null, no
                // pageSize or pageToken is sent at all.
                builder.Append(string.Format("&pageSize={0}&pageToken={1}", parameter.PageSize, parameter.PageToken));
            }

            var headers = new Dictionary<string, string>();
            headers.Add("Authorization", "Bearer " + AccountInfo.Token.Token);
            headers.Add("Accept", "application/json");
            // Both endpoints are parsed into the same ContactRoot shape, and whichever of the two
            // lists is present is collected.
            ContactRoot root = JsonConvert.DeserializeObject<ContactRoot>(await RequestData(builder.ToString(), headers));
            if (root != null)
            {
                if(root.connections != null)
                {
                    data.AddRange(root.connections);
                }
                if(root.otherContacts != null)
                {
                    data.AddRange(root.otherContacts);
                }

                if(!string.IsNullOrEmpty(root.nextPageToken))
                {
                    // Later pages are requested with a new parameter that carries only
                    // nextPageToken, and their items are appended after the current page's items.
                    data.AddRange(await Query(url, queryField, new ContactQueryParameter() { PageToken = root.nextPageToken }));
                }
            }

            return data;
        }

        #endregion
    }

    /// <summary>
    /// Member names are sent verbatim as field names in the connections request, so renaming a
    /// member changes the request and reordering members changes the order of the list.
    /// </summary>
    [Flags]
    public enum ContactField
    {
        addresses,
        ageRanges,
        biographies,
        birthdays,
        calendarUrls,
        clientData,
        coverPhotos,
        emailAddresses,
        events,
        externalIds,
        genders,
        imClients,
        interests,
        locales,
        locations,
        memberships,
        metadata,
        miscKeywords,
        names,
        nicknames,
        occupations,
        organizations,
        phoneNumbers,
        photos,
        relations,
        sipAddresses,
        skills,
        urls,
        userDefined,
    }
}
