using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///props
    /// </summary>
    public class props
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long __id;
        /// <summary>
        /// Own row key.
        /// </summary>
        public long _id
        {
            get { return __id; }
            set { __id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _key;
        /// <summary>
        /// Nullable; this class does not enforce unique keys.
        /// </summary>
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _value;
        /// <summary>
        /// Value kept as text whatever it represents.
        /// </summary>
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
