/*
 * Reads and writes contacts through the Google contacts feed and defines the classes its JSON
 * entries map onto. Each request method sends a Bearer token from auth.getAccessToken through an
 * IHttpCURD. On a bad status or any exception it writes a trace line and returns null, false or an
 * empty string instead of throwing. InsertContact calls myContactGroupId first, so an insert costs
 * two requests, and its body depends on whether the system contacts group was found. The data
 * classes use DataMember names to map feed keys such as "$t" and "gd$street" onto plain
 * properties.
 */
using Core.BasicHttpLib.Model;
using Core.BasicHttpLib.imp;
using Core.BasicHttpLib.InterfaceCommon;
using Core.Google.Data.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Core.Google.Data.Model.contact
{
    public class GoogleContact
    {        
        /// <summary>
        /// Fetches the caller's contacts in one GET and returns the deserialized feed. It returns
        /// null when the status is not 200 or any step throws, and the reason appears only in the
        /// trace log.
        /// </summary>
        public async Task<GoogleContactData> PageList(CloudUserAuth auth)
        {
            GoogleContactData googleContactData = null;

            try
            {
                // One request with max-results=10000 and no paging loop, so at most that many
                // entries come back in one call.
                string getContactsUrl = GoogleServer.Url("https://www.google.com/m8/feeds/contacts/default/full?alt=json&start-index=0&max-results=10000");
                IHttpCURD httpCURD = new calriVioHttpCURD();
                HttpReqData httpReqData = new HttpReqData();
                httpReqData.Url = getContactsUrl;
                var httpHeaders = new Dictionary<string, string>();
                httpHeaders.Add("GData-Version", "3.0");                
                // The token is awaited inside the try, so a failure to get it is caught too and
                // ends as a null result.
                httpHeaders.Add("Authorization", string.Format("Bearer {0}", await auth.getAccessToken()));
                httpReqData.Headers = httpHeaders;

                HttpRespData httpRespData = await httpCURD.Get(httpReqData);

                if (httpRespData.HttpStatusCode != HttpStatusCode.OK)
                {
                    System.Diagnostics.Trace.TraceInformation("Get google data return state: " + httpRespData.HttpStatusCode);
                }
                else
                {
                    IHttpFile httpFile = new calriVioHttpFile();
                    // Uses Newtonsoft.Json, which honours the DataContract and DataMember
                    // attributes below; InsertContact and myContactGroupId use
                    // Core.Json.JsonConvert instead.
                    googleContactData = JsonConvert.DeserializeObject<GoogleContactData>(httpRespData.Body);
                }
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Get google data exception: " + ex.Message);
            }

            return googleContactData;
        }

        /// <summary>
        /// Posts one new contact for userEmail, or for default when it is null or empty, and
        /// returns true only for a 200 or 201 reply. It changes googleContactInsertData before
        /// sending, so the caller's object comes back with its group membership set or its websites
        /// and relations cleared.
        /// </summary>
        public async Task<bool> InsertContact(CloudUserAuth auth,
                            GoogleContactInsertData googleContactInsertData,
                            string userEmail)
        {
            bool result = false;

            try
            {
                if (string.IsNullOrEmpty(userEmail))
                {
                    userEmail = "default";
                }

                IHttpCURD httpCURD = new calriVioHttpCURD();
                HttpReqData httpReqData = new HttpReqData();
                httpReqData.Url = GoogleServer.Url(string.Format("https://www.google.com/m8/feeds/contacts/{0}/full?alt=json", userEmail));
                var httpHeaders = new Dictionary<string, string>();
                
                // Looked up before serializing, because the result decides both the body and
                // whether the GData-Version header is sent; any failure of the lookup gives null
                // and takes the else branch.
                string myContactGroupHref = await myContactGroupId(auth);

                if (!string.IsNullOrEmpty(myContactGroupHref))
                {
                    // Puts the new contact into the system contacts group by that group's entry
                    // id. Only on this path is the version 3.0 header added.
                    googleContactInsertData.contactGroupMembershipInfo = new ContactGroupMembershipInfo() 
                            { deleted = false, href = myContactGroupHref };
                    httpHeaders.Add("GData-Version", "3.0");
                }
                else
                {
                    // Without a group id the request goes without GData-Version, and these two
                    // collections are dropped from the posted body.
                    googleContactInsertData.websites = null;
                    googleContactInsertData.contactRelations = null;
                }
                
                httpHeaders.Add("Authorization", string.Format("Bearer {0}", await auth.getAccessToken()));
                httpReqData.Headers = httpHeaders;

                httpReqData.Body = Core.Json.JsonConvert.SerializeObject(googleContactInsertData);
                HttpRespData httpRespData = await httpCURD.Post(httpReqData);

                // Both 200 and 201 count as success; any other status leaves result false and is
                // only traced.
                if (httpRespData.HttpStatusCode != HttpStatusCode.OK && httpRespData.HttpStatusCode != HttpStatusCode.Created)
                {
                    System.Diagnostics.Trace.TraceInformation("Insret google contact return state: " + httpRespData.HttpStatusCode);
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceInformation("Insret google contact exception: " + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Returns the entry id of the first group, in feed order, whose system-group id is
        /// "contacts" after lower-casing. It returns null when the request fails, the feed has no
        /// entries, no entry matches, or anything throws.
        /// </summary>
        public async Task<string> myContactGroupId(CloudUserAuth auth)
        {
            try
            {
                ///<url>
                /// https://www.google.com/m8/feeds/groups/default/full?alt=json
                ///</url>
                string getGroupUrl = GoogleServer.Url("https://www.google.com/m8/feeds/groups/default/full?alt=json");
                IHttpCURD httpCURD = new calriVioHttpCURD();
                HttpReqData httpReqData = new HttpReqData();
                httpReqData.Url = getGroupUrl;
                var httpHeaders = new Dictionary<string, string>();
                httpHeaders.Add("GData-Version", "3.0");
                httpHeaders.Add("Authorization", string.Format("Bearer {0}", await auth.getAccessToken()));
                httpReqData.Headers = httpHeaders;
                
                HttpRespData httpRespData = await httpCURD.Get(httpReqData);
                if (httpRespData.HttpStatusCode == HttpStatusCode.OK)
                {
                    GoogleContactGroupRespData contactGroupRes = Core.Json.JsonConvert.DeserializeObject<GoogleContactGroupRespData>(httpRespData.Body);
                    if (contactGroupRes != null)
                    {
                        // feed is read without a null check; a body lacking it throws here, and
                        // the catch turns that into a null return.
                        List<GroupEntryItem> groupEntryItemList = contactGroupRes.feed.entry;
                        if (groupEntryItemList != null)
                        {
                            foreach (GroupEntryItem groupEntryItem in groupEntryItemList)
                            {
                                // An entry without a system-group marker is a user-made group
                                // and is skipped.
                                if (groupEntryItem.gContactsystemGroup != null
                                    && groupEntryItem.gContactsystemGroup.id.ToLower().Equals("contacts"))
                                {
                                    // groupEntryItem.id is an Id wrapper, so .id is its "$t" text,
                                    // the string InsertContact sends as the membership href.
                                    return groupEntryItem.id.id;
                                }
                            }
                        }
                    }
                }
                else
                {
                    System.Diagnostics.Trace.TraceInformation("Get google contact group id return state: " + httpRespData.HttpStatusCode);
                }
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.TraceInformation("Get google contact group id exception: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Sends a GET to any url with the same auth headers plus Accept: application/json, and
        /// returns the raw body on 200. On another status or an exception it traces the url and
        /// returns an empty string, not null.
        /// </summary>
        private async Task<string> RequestGoogleData(CloudUserAuth auth, string url)
        {
            string data = "";

            try
            {
                IHttpCURD httpCURD = new calriVioHttpCURD();
                HttpReqData httpReqData = new HttpReqData();
                httpReqData.Url = url;
                var httpHeaders = new Dictionary<string, string>();
                httpHeaders.Add("GData-Version", "3.0");
                httpHeaders.Add("Authorization", string.Format("Bearer {0}", await auth.getAccessToken()));
                httpHeaders.Add("Accept", "application/json");                
                httpReqData.Headers = httpHeaders;

                HttpRespData httpRespData = await httpCURD.Get(httpReqData);
                if (httpRespData.HttpStatusCode == HttpStatusCode.OK)
                {
                    data = httpRespData.Body;
                }
                else
                {
                    System.Diagnostics.Trace.TraceInformation(String.Format("Get google data of <{0}> return state: {1}", url, httpRespData.HttpStatusCode));
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceInformation("Get google data of <" + url + "> exception: " + ex.Message);
            }

            return data;
        }
    }

    /// <summary>
    /// Wraps a feed value written as an object with a "$t" key. DataMember maps that key, which is
    /// not a valid C# name, onto the id property; Title, Content, OrgName and the others below use
    /// the same pattern.
    /// </summary>
    [DataContract]
    public class Id
    {
        [DataMember(Name = "$t")]
        public string id { get; set; }
    }

    [DataContract]
    public class Updated
    {
        [DataMember(Name = "$t")]
        public string updateTime { get; set; }
    }

    /// <summary>
    /// Has no data-contract attributes, so its properties map by their own names, which match the
    /// JSON keys scheme and term.
    /// </summary>
    public class CategoryItem
    {
        public string scheme { get; set; }
        public string term { get; set; }
    }

    [DataContract]
    public class Title
    {
        [DataMember(Name = "$t")]
        public string title { get; set; }

        [DataMember(Name = "type")]
        public string type { get; set; }
    }

    public class LinkItem
    {
        public string rel { get; set; }
        public string type { get; set; }
        public string href { get; set; }
    }

    [DataContract]
    public class Content
    {
        [DataMember(Name = "$t")]
        public string remark { get; set; }

        [DataMember(Name = "type")]
        public string type { get; set; }
    }

    [DataContract]
    public class OrgTitle
    {
        [DataMember(Name = "$t")]
        public string orgTitle { get; set; }
    }

    [DataContract]
    public class OrgName
    {
        [DataMember(Name = "$t")]
        public string orgName { get; set; }
    }

    [DataContract]
    public class OrgDepartment
    {
        [DataMember(Name = "$t")]
        public string orgDepartment { get; set; }
    }

    [DataContract]
    public class OrganizationItem
    {
        /// <summary>
        /// This member sits in a DataContract class without a DataMember attribute. Newtonsoft.Json
        /// applies opt-in data-contract rules, so it neither reads nor writes this member.
        /// </summary>
        public string rel { get; set; }

        [DataMember(Name = "gd$orgDepartment")]
        public OrgDepartment orgDepartment { get; set; }

        [DataMember(Name = "gd$orgTitle")]
        public OrgTitle orgTitle { get; set; }

        [DataMember(Name = "gd$orgName")]
        public OrgName orgName { get; set; }
    }

    [DataContract]
    public class EmailItem
    {
        [DataMember(Name = "address")]
        public string address { get; set; }

        [DataMember(Name = "rel")]
        public string rel { get; set; }

        [DataMember(Name = "label")]
        public string label { get; set; }
    }

    [DataContract]
    public class PhoneNumberItem
    {
        [DataMember(Name = "rel")]
        public string rel { get; set; }

        [DataMember(Name = "$t")]
        public string phoneNumber { get; set; }

        [DataMember(Name = "label")]
        public string label { get; set; }
    }

    /// <summary>
    /// Holds "$t" text plus an optional code; Address uses it for every structured part, country
    /// included.
    /// </summary>
    [DataContract]
    public class WrapValue
    {
        [DataMember(Name = "$t")]
        public string t { get; set; }

        [DataMember(Name = "code")]
        public string code { get; set; }
    }

    [DataContract]
    public class Country
    {
        [DataMember(Name = "$t")]
        public string t { get; set; }

        [DataMember(Name = "code")]
        public string code { get; set; }
    }

    [DataContract]
    public class Address
    {
        [DataMember(Name = "gd$formattedAddress")]
        public WrapValue formattedAddress { get; set; }

        [DataMember(Name = "gd$pobox")]
        public WrapValue pobox { get; set; }

        [DataMember(Name = "gd$street")]
        public WrapValue street { get; set; }

        [DataMember(Name = "gd$neighborhood")]
        public WrapValue neighborhood { get; set; }

        [DataMember(Name = "gd$country")]
        public WrapValue country { get; set; }

        [DataMember(Name = "gd$city")]
        public WrapValue city { get; set; }

        [DataMember(Name = "gd$postcode")]
        public WrapValue postcode { get; set; }

        [DataMember(Name = "label")]
        public string label { get; set; }

        [DataMember(Name = "rel")]
        public string rel { get; set; }

        [DataMember(Name = "gd$region")]
        public WrapValue region { get; set; }
    }

    [DataContract]
    public class Website
    {
        [DataMember(Name = "href")]
        public string href { get; set; }

        [DataMember(Name = "rel")]
        public string rel { get; set; }

        [DataMember(Name = "label")]
        public string label { get; set; }
    }

    [DataContract]
    public class ContactRelation
    {
        [DataMember(Name = "$t")]
        public string t { get; set; }

        [DataMember(Name = "label")]
        public string label { get; set; }

        [DataMember(Name = "rel")]
        public string rel { get; set; }
    }

    [DataContract]
    public class When
    {
        [DataMember(Name = "startTime")]
        public string startTime { get; set; }
    }

    [DataContract]
    public class ContactEvent
    {
        [DataMember(Name = "rel")]
        public string rel { get; set; }

        [DataMember(Name = "gd$when")]
        public When when { get; set; }
    }

    /// <summary>
    /// Unlike ContactEvent, the date sits in a plain when string rather than a nested When object.
    /// </summary>
    [DataContract]
    public class ContactBirthday
    {
        [DataMember(Name = "when")]
        public string when { get; set; }
    }

    [DataContract]
    public class ContactUserDefinedField
    {
        [DataMember(Name = "key")]
        public string key { get; set; }

        [DataMember(Name = "value")]
        public string value { get; set; }
    }

    [DataContract]
    public class NameValue
    {
        [DataMember(Name = "$t")]
        public string name { get; set; }

        [DataMember(Name = "yomi")]
        public string yomi { get; set; }
    }
}
