/*
 * Describes a contact in two layers. The tagged properties carry column names of one generic data
 * row (mimetype_id, raw_contact_id, data1 to data3 and data7 to data10), so a ContactDALModel can
 * stand for a single row; the untagged ones hold the assembled contact, with names, notes and
 * lists of phone numbers, e-mail addresses and other multi-valued entries. ContactValueModel is
 * the entry type of those lists, ContactPostalAddress holds a structured address, and
 * ContactMimeTypeModel pairs a mimetype id with its text.
 */
using System.Collections.Generic;

namespace DB.AndroidDataBase.Model.InfomationModel
{
    public class ContactDALModel
    {
        private long _mimetypeId = 0;
        [PropertyMapping(MatchName = "mimetype_id")]
        public long MimetypeId
        {
            get { return _mimetypeId; }
            set { _mimetypeId = value; }
        }
        private long _rawContactId = 0;
        [PropertyMapping(MatchName = "raw_contact_id")]
        public long RawContactId
        {
            get { return _rawContactId; }
            set { _rawContactId = value; }
        }
        private string _contactValue = "";
        /// <summary>
        /// ContactValue takes the data1 column; Data2 and Data3 keep data2 and data3 as raw text.
        /// </summary>
        [PropertyMapping(MatchName = "data1")]
        public string ContactValue
        {
            get { return _contactValue; }
            set { _contactValue = value; }
        }
        private string _data2 = "";
        [PropertyMapping(MatchName = "data2")]
        public string Data2
        {
            get { return _data2; }
            set { _data2 = value; }
        }
        private string _data3 = "";
        [PropertyMapping(MatchName = "data3")]
        public string Data3
        {
            get { return _data3; }
            set { _data3 = value; }
        }
        /// <summary>
        /// Properties without PropertyMapping have no column name and start as empty text until
        /// assigned.
        /// </summary>
        private string _lastName = "";

        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }
        private string _firstName = "";

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }
        private string _country = "";

        /// <summary>
        /// Address parts map to data10 for Country, data8 for Province, data7 for City and data9
        /// for PostCode, as the attributes show.
        /// </summary>
        [PropertyMapping(MatchName = "data10")]
        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }
        private string _province = "";

        [PropertyMapping(MatchName = "data8")]
        public string Province
        {
            get { return _province; }
            set { _province = value; }
        }
        private string _city = "";

        [PropertyMapping(MatchName = "data7")]
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }
        private string _postCode = "";

        [PropertyMapping(MatchName = "data9")]
        public string PostCode
        {
            get { return _postCode; }
            set { _postCode = value; }
        }
        /// <summary>
        /// Separate from FirstName and LastName; nothing in this class keeps them in step.
        /// </summary>
        private string _contactName = "";

        public string ContactName
        {
            get { return _contactName; }
            set { _contactName = value; }
        }
        /// <summary>
        /// List properties start as empty lists, so entries can be added without a null check;
        /// assigning null through the setter removes that guarantee.
        /// </summary>
        private List<ContactValueModel> _emailAddress = new List<ContactValueModel>();

        public List<ContactValueModel> EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }
        private List<ContactValueModel> _imAddress = new List<ContactValueModel>();

        public List<ContactValueModel> ImAddress
        {
            get { return _imAddress; }
            set { _imAddress = value; }
        }
        private List<ContactValueModel> _webSites = new List<ContactValueModel>();

        public List<ContactValueModel> WebSites
        {
            get { return _webSites; }
            set { _webSites = value; }
        }
        private List<ContactValueModel> _eventDatas = new List<ContactValueModel>();

        public List<ContactValueModel> EventDatas
        {
            get { return _eventDatas; }
            set { _eventDatas = value; }
        }
        private List<ContactValueModel> _relationsDatas = new List<ContactValueModel>();

        public List<ContactValueModel> RelationsDatas
        {
            get { return _relationsDatas; }
            set { _relationsDatas = value; }
        }
        private string _nickName = "";

        public string NickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
        private string _organization = "";

        public string Organization
        {
            get { return _organization; }
            set { _organization = value; }
        }
        private List<ContactValueModel> _phoneNumber = new List<ContactValueModel>();

        public List<ContactValueModel> PhoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value; }
        }
        /// <summary>
        /// Sip_address, NickName, Organization, Identity and Note are single strings, unlike the
        /// list-valued fields.
        /// </summary>
        private string _sip_address = "";

        public string Sip_address
        {
            get { return _sip_address; }
            set { _sip_address = value; }
        }
        /// <summary>
        /// Unlike the other lists, Postal_address has no initializer and is null until assigned.
        /// </summary>
        private List<ContactPostalAddress> _postal_address;

        public List<ContactPostalAddress> Postal_address
        {
            get { return _postal_address; }
            set { _postal_address = value; }
        }
        private string _identity = "";

        public string Identity
        {
            get { return _identity; }
            set { _identity = value; }
        }
        private string _note = "";

        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }
    }

    /// <summary>
    /// Structured postal address; MineType starts as the text "0" and every other part as empty
    /// text.
    /// </summary>
    public class ContactPostalAddress
    {
        private string _mineType = "0";
        public string MineType
        {
            get { return _mineType; }
            set { _mineType = value; }
        }
        private string _potalCode = "";

        public string PotalCode
        {
            get { return _potalCode; }
            set { _potalCode = value; }
        }
        private string _countryCode = "";

        public string CountryCode
        {
            get { return _countryCode; }
            set { _countryCode = value; }
        }
        private string _country = "";

        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }
        private string _province = "";

        public string Province
        {
            get { return _province; }
            set { _province = value; }
        }
        private string _street = "";

        public string Street
        {
            get { return _street; }
            set { _street = value; }
        }
        private string _city = "";

        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

    }

    /// <summary>
    /// Pairs a numeric mimetype id, -1 until set, with its mimetype text.
    /// </summary>
    public class ContactMimeTypeModel
    {
        private int _id = -1;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _mimetype = "";

        public string Mimetype
        {
            get { return _mimetype; }
            set { _mimetype = value; }
        }
    }

    /// <summary>
    /// One entry of a multi-valued contact field; MineType defaults to the text "0", Value and
    /// Lable to empty text.
    /// </summary>
    public class ContactValueModel
    {
        private string _mineType = "0";
        public string MineType
        {
            get { return _mineType; }
            set { _mineType = value; }
        }
        private string _value = "";

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        private string _lable = "";

        public string Lable
        {
            get { return _lable; }
            set { _lable = value; }
        }
    }
}
