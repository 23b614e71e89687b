/*
 * Request-side models for creating a contact, marked as DataContract so only DataMember properties
 * are serialized, each under its given key. The root GoogleContactInsertData mixes plain keys such
 * as name, email, phoneNumber, im and structuredPostalAddress with gd$ and gContact$ prefixed
 * keys. The prefixed keys reuse the read-side types OrganizationItem, Website, ContactRelation,
 * ContactBirthday, ContactEvent and ContactNickName, so those parts are written in the same shape
 * in which they are read, "$t" wrappers included.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Core.Google.Data.Model.contact
{
    /// <summary>
    /// Each name part is a plain string here, not the "$t" wrapper used when reading a contact, and
    /// the phonetic fields have no read-side counterpart.
    /// </summary>
    [DataContract]
    public class Name
    {
        [DataMember(Name = "givenName")]
        public string GivenName { get; set; }
        [DataMember(Name = "givenNamePhonetics")]
        public string GivenNamePhonetics { get; set; }
        [DataMember(Name = "additionalName")]
        public string AdditionalName { get; set; }
        [DataMember(Name = "additionalNamePhonetics")]
        public string AdditionalNamePhonetics { get; set; }
        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }
        [DataMember(Name = "familyNamePhonetics")]
        public string FamilyNamePhonetics { get; set; }
        [DataMember(Name = "namePrefix")]
        public string NamePrefix { get; set; }
        [DataMember(Name = "nameSuffix")]
        public string NameSuffix { get; set; }
        [DataMember(Name = "fullName")]
        public string FullName { get; set; }
    }

    /// <summary>
    /// Primary is a bool, so every email entry carries a primary key, false unless set.
    /// </summary>
    [DataContract]
    public class EMail
    {
        [DataMember(Name = "primary")]
        public bool Primary { get; set; }
        [DataMember(Name = "rel")]
        public string Rel { get; set; }
        [DataMember(Name = "address")]
        public string Address { get; set; }
    }

    /// <summary>
    /// The number text goes under "$t", as on the read side, but Primary is a bool here where
    /// PhoneNumberItem keeps it as a string.
    /// </summary>
    [DataContract]
    public class PhoneNumber
    {
        [DataMember(Name = "primary")]
        public bool Primary { get; set; }
        [DataMember(Name = "rel")]
        public string Rel { get; set; }
        [DataMember(Name = "$t")]
        public string Value { get; set; }
    }

    /// <summary>
    /// IM entries add Primary, which the read-side ContactIM lacks.
    /// </summary>
    [DataContract]
    public class IMAddress
    {
        [DataMember(Name = "primary")]
        public bool Primary { get; set; }
        [DataMember(Name = "rel")]
        public string Rel { get; set; }
        [DataMember(Name = "protocol")]
        public string Protocol { get; set; }
        [DataMember(Name = "address")]
        public string Address { get; set; }
    }

    /// <summary>
    /// Each address part is a separate string; FormattedAddress is written as a plain string,
    /// although on the read side it may also arrive as a "$t" object.
    /// </summary>
    [DataContract]
    public class StructuredPostalAddress
    {
        [DataMember(Name = "postcode")]
        public string Postcode { get; set; }
        [DataMember(Name = "region")]
        public string Region { get; set; }
        [DataMember(Name = "subregion")]
        public string Subregion { get; set; }
        [DataMember(Name = "city")]
        public string City { get; set; }
        [DataMember(Name = "neighborhood")]
        public string Neighborhood { get; set; }
        [DataMember(Name = "pobox")]
        public string Pobox { get; set; }
        [DataMember(Name = "country")]
        public string Country { get; set; }
        [DataMember(Name = "street")]
        public string Street { get; set; }
        [DataMember(Name = "agent")]
        public string Agent { get; set; }
        [DataMember(Name = "mailClass")]
        public string MailClass { get; set; }
        [DataMember(Name = "usage")]
        public string Usage { get; set; }
        [DataMember(Name = "label")]
        public string Label { get; set; }
        [DataMember(Name = "rel")]
        public string Rel { get; set; }
        [DataMember(Name = "primary")]
        public bool Primary { get; set; }
        [DataMember(Name = "housename")]
        public string Housename { get; set; }
        [DataMember(Name = "formattedAddress")]
        public string FormattedAddress { get; set; }
    }

    [DataContract]
    public class Category
    {
        [DataMember(Name = "scheme")]
        public string scheme { get; set; }
        [DataMember(Name = "term")]
        public string term { get; set; }
    }

    /// <summary>
    /// A single membership rather than a list; deleted is a bool and so is always written.
    /// </summary>
    [DataContract]
    public class ContactGroupMembershipInfo
    {
        [DataMember(Name = "deleted")]
        public bool deleted { get; set; }
        [DataMember(Name = "href")]
        public string href { get; set; }
    }

    /// <summary>
    /// Root body; reference members left unset are still emitted, while bool members inside nested
    /// items fall back to false.
    /// </summary>
    [DataContract]
    public class GoogleContactInsertData
    {
        [DataMember(Name = "name")]
        public Name Name { get; set; }
        /// <summary>
        /// Content is a plain string here, while the read-side EntryItem wraps it as a "$t" object.
        /// </summary>
        [DataMember(Name = "content")]
        public string Content { get; set; }
        [DataMember(Name = "email")]
        public IList<EMail> Emails { get; set; }
        [DataMember(Name = "phoneNumber")]
        public IList<PhoneNumber> Phonenumbers { get; set; }
        [DataMember(Name = "im")]
        public IList<IMAddress> IMs { get; set; }
        [DataMember(Name = "structuredPostalAddress")]
        public IList<StructuredPostalAddress> PostalAddresses { get; set; }


        /// <summary>
        /// These prefixed members keep the feed's key names and lowercase property names, unlike
        /// the Pascal-cased plain-key members above.
        /// </summary>
        [DataMember(Name = "gd$organization")]
        public List<OrganizationItem> organization { get; set; }

        [DataMember(Name = "gContact$website")]
        public List<Website> websites { get; set; }

        [DataMember(Name = "gContact$relation")]
        public List<ContactRelation> contactRelations { get; set; }

        [DataMember(Name = "gContact$groupMembershipInfo")]
        public ContactGroupMembershipInfo contactGroupMembershipInfo { get; set; }

        /// <summary>
        /// Birthday reuses the read-side type, so its date goes out as the raw when string.
        /// </summary>
        [DataMember(Name = "gContact$birthday")]
        public ContactBirthday contactBirthday { get; set; }

        [DataMember(Name = "gContact$event")]
        public List<ContactEvent> contactEvent { get; set; }

        /// <summary>
        /// The nickname goes out as an object with its text under "$t", just as it is read.
        /// </summary>
        [DataMember(Name = "gContact$nickname")]
        public ContactNickName contactNickName { get; set; }
    }
}
