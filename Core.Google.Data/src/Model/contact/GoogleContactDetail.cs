/*
 * Small DataContract types used inside one contact entry of the GData JSON feed. Most follow one
 * pattern: the text value is read from the "$t" key, and siblings such as rel, primary or label
 * are plain keys on the same object. Address adds a Newtonsoft.Json converter so its formatted
 * address can arrive either as a "$t" object or as a bare string. ContactRelation reuses NameValue
 * to get the same "$t" text plus a rel.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;

namespace Core.Google.Data.Model.contact
{
    [DataContract]
    public class Updated
    {
        [DataMember(Name = "$t")]
        public string t { get; set; }
    }
    /// <summary>
    /// Shared "$t" wrapper used by ContactName, OrganizationItem and ContactRelation, so changing
    /// its DataMember name changes how all of them read.
    /// </summary>
    [DataContract]
    public class NameValue
    {
        [DataMember(Name = "$t")]
        public string value { get; set; }
    }
    /// <summary>
    /// Inherits value from NameValue and adds rel, so one object such as {"$t":"x","rel":"y"} fills
    /// both.
    /// </summary>
    [DataContract]
    public class ContactRelation : NameValue
    {
        [DataMember(Name = "rel")]
        public string rel { get; set; }
    }
    /// <summary>
    /// The dates sit one level down, under gd$when, as the startTime and endTime strings.
    /// </summary>
    [DataContract]
    public class ContactEvent
    {
        [DataMember(Name = "gd$when")]
        public ContactEventValue contactEventValue { get; set; }

        [DataMember(Name = "rel")]
        public string rel { get; set; }
    }
    [DataContract]
    public class Title
    {
        [DataMember(Name = "$t")]
        public string t { get; set; }
    }
    /// <summary>
    /// when keeps the raw string from the feed; nothing here parses it into a date.
    /// </summary>
    [DataContract]
    public class ContactBirthday
    {
        [DataMember(Name = "when")]
        public string when { get; set; }
    }
    public class ContactEventValue
    {
        [DataMember(Name = "startTime")]
        public string startTime { get; set; }
        [DataMember(Name = "endTime")]
        public string endTime { get; set; }
    }
    [DataContract]
    public class ContactUserDefinedField
    {
        [DataMember(Name = "key")]
        public string key { get; set; }
        [DataMember(Name = "value")]
        public string value { get; set; }
    }
    /// <summary>
    /// A link is read as three plain strings; href is not checked or resolved here.
    /// </summary>
    [DataContract]
    public class LinkItem
    {
        [DataMember(Name = "rel")]
        public string rel { get; set; }
        [DataMember(Name = "type")]
        public string type { get; set; }
        [DataMember(Name = "href")]
        public string href{ get; set; }
    }
    [DataContract]
    public class Id
    {
        [DataMember(Name = "$t")]
        public string t { get; set; }
    }

    [DataContract]
    public class CategoryItem
    {
        [DataMember(Name = "scheme")]
        public string scheme { get; set; }
        [DataMember(Name = "term")]
        public string term { get; set; }
    }
    [DataContract]
    public class Content
    {
        [DataMember(Name = "$t")]
        public string t { get; set; }
    }
    /// <summary>
    /// primary is a string on emails and phone numbers but a bool on addresses, websites and
    /// organizations, so each expects the matching JSON type.
    /// </summary>
    [DataContract]
    public class EmailItem
    {
        [DataMember(Name = "primary")]
        public string primary { get; set; }
        [DataMember(Name = "rel")]
        public string rel { get; set; }
        [DataMember(Name = "address")]
        public string address { get; set; }
    }
    /// <summary>
    /// The number text itself sits under "$t" and lands in t.
    /// </summary>
    [DataContract]
    public class PhoneNumberItem
    {
        [DataMember(Name = "primary")]
        public string primary { get; set; }
        [DataMember(Name = "rel")]
        public string rel { get; set; }
        [DataMember(Name = "$t")]
        public string t { get; set; }
    }
    [DataContract]
    public class Address
    {
        /// <summary>
        /// Newtonsoft.Json reads this property through FormattedTextConverter; serializers that do
        /// not know that attribute ignore it.
        /// </summary>
        [DataMember(Name = "gd$formattedAddress")]
        [JsonConverter(typeof(FormattedTextConverter))]
        public string formattedAddressString { get; set; }
        [DataMember(Name = "rel")]
        public string rel{ get; set; }
        [DataMember(Name = "primary")]
        public bool primary { get; set; }

        private class FormattedTextConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(string);
            }

            /// <summary>
            /// Accepts both shapes: {"$t":"abc"} and "abc" each yield "abc", while an object
            /// without "$t" or a JSON null yields null.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                return token.Type == JTokenType.Object ? (string)token["$t"] : (string)token;
            }

            /// <summary>
            /// Always writes the bare string form, so a value read from a "$t" object is not
            /// written back in that shape.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue((string)value);
            }
        }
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
        [DataMember(Name = "primary")]
        public bool primary { get; set; }
    }
    /// <summary>
    /// Every name-like part of an organization is a "$t" wrapper, while rel and primary are plain
    /// keys.
    /// </summary>
    [DataContract]
    public class OrganizationItem
    {
        [DataMember(Name = "rel")]
        public string rel { get; set; }
        [DataMember(Name = "gd$orgName")]
        public NameValue orgName { get; set; }
        [DataMember(Name = "gd$orgTitle")]
        public NameValue orgTitle { get; set; }
        [DataMember(Name = "primary")]
        public bool primary { get; set; }
        [DataMember(Name = "gd$orgJobDescription")]
        public NameValue orgJobDescription { get; set; }
        [DataMember(Name = "gd$orgDepartment")]
        public NameValue orgDepartment { get; set; }

    }
}
