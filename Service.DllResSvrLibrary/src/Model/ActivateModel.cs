/*
 * Two plain models. ActivateModel holds a set of integer indexes plus a date behind ordinary
 * get/set properties with no validation. NewActivateModel holds string-valued bind and use counts,
 * an expiry and the list of used devices, with an error code and message alongside.
 */
using System;

namespace Service.DllResSvrLibrary.Model
{
    public class ActivateModel
    {



        /// <summary>
        /// Each backing field is read and written only through its matching property; none is
        /// range-checked, so any int is accepted.
        /// </summary>
        private int _activiateIndex;
        private int _licenseIndex;
        private int _quotaIndex;
        private int _durationIndex;
        private int _limitationIndex;
        private int _versionIndex;
        private int _versionIndex1;
        private int _versionIndex2;
        private int _versionIndex3;
        /// <summary>
        /// Holds DateTime.MinValue until a value is set.
        /// </summary>
        private DateTime _dateTimePicker;

        public int ActiviateIndex
        {
            get
            {
                return _activiateIndex;
            }
            set
            {
                _activiateIndex = value;
            }
        }
        public int LicenseIndex
        {
            get { return _licenseIndex; }
            set
            {
                _licenseIndex = value;
            }
        }
        public int QuotaIndex
        {
            get
            {
                return _quotaIndex;
            }
            set
            {
                _quotaIndex = value;
            }
        }
        public int DurationIndex
        {
            get
            {
                return _durationIndex;
            }
            set
            {
                _durationIndex = value;
            }
        }
        public int LimitationIndex
        {
            get
            {
                return _limitationIndex;
            }
            set
            {
                _limitationIndex = value;
            }
        }
        public int VersionIndex
        {
            get
            {
                return _versionIndex;
            }
            set
            {
                _versionIndex = value;
            }
        }
        public int VersionIndex1
        {
            get
            {
                return _versionIndex1;
            }
            set
            {
                _versionIndex1 = value;
            }
        }
        public int VersionIndex2
        {
            get
            {
                return _versionIndex2;
            }
            set
            {
                _versionIndex2 = value;
            }
        }
        public int VersionIndex3
        {
            get
            {
                return _versionIndex3;
            }
            set
            {
                _versionIndex3 = value;
            }
        }
        public DateTime DateTimePicker
        {
            get
            {
                return _dateTimePicker;
            }
            set
            {
                _dateTimePicker = value;
            }
        }
    }


    //激活信息模型

    public class NewActivateModel
    {
        //bind count
        public string max_bind;
        /// <summary>
        /// Counts are kept as strings, so comparing already_bind against max_bind needs parsing
        /// first.
        /// </summary>
        public string already_bind;
        //use count
        public string max_device;
        public string already_used;

        //alltime time
        public string expiration_at;
        //Advanced usage equipment
        public string[] used_device;


        /// <summary>
        /// Marked NonSerialized, so serializers that honour that attribute skip this field.
        /// </summary>
        [NonSerialized]
        public string errorCode;
        /// <summary>
        /// The setter is internal, so only code in this assembly can fill errorMsg; other callers
        /// can only read it.
        /// </summary>
        public string errorMsg { internal set; get; }
    }
}
