/*
 * Holds one call log entry: the tagged properties name the columns they match (date, duration,
 * name, number, city_id, countryiso, type), while DateText, DurationText and CallingType have no
 * column name and start at their defaults.
 */
using System;

namespace DB.AndroidDataBase.Model.InfomationModel
{
    public class CallHistoryDALModel
    {
        private long _date = 0;

        [PropertyMapping(MatchName = "date")]
        public long Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// "--" is the placeholder until formatted text is assigned; DurationText and Address start
        /// with it too.
        /// </summary>
        private string _dateText = "--";
        public string DateText
        {
            get { return _dateText; }
            set { _dateText = value; }
        }
        private long _duration = 0;

        [PropertyMapping(MatchName = "duration")]
        public long Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }
        private string _durationText = "--";
        public string DurationText
        {
            get { return _durationText; }
            set { _durationText = value; }
        }

        private string _name = "";
        [PropertyMapping(MatchName = "name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _address = "--";
        /// <summary>
        /// Filled from the number column.
        /// </summary>
        [PropertyMapping(MatchName = "number")]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        private string _countryCode = "";

        /// <summary>
        /// CountryCode matches city_id and GeoLocationCode matches countryiso, as their attributes
        /// state.
        /// </summary>
        [PropertyMapping(MatchName = "city_id")]
        public string CountryCode
        {
            get { return _countryCode; }
            set { _countryCode = value; }
        }
        private string _geoLocationCode = "";

        [PropertyMapping(MatchName = "countryiso")]
        public string GeoLocationCode
        {
            get { return _geoLocationCode; }
            set { _geoLocationCode = value; }
        }
        private long _type = 0;

        [PropertyMapping(MatchName = "type")]
        public long Type
        {
            get { return _type; }
            set { _type = value; }
        }
        
        /// <summary>
        /// Not tagged with a column, so it stays at its default until assigned and is kept apart
        /// from the raw Type value.
        /// </summary>
        private CallingFlags _callingType;

        public CallingFlags CallingType
        {
            get { return _callingType; }
            set { _callingType = value; }
        }
    }
}
