using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///sqlite_sequence
    /// </summary>
    public class sqlite_sequence
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private object _name;
        /// <summary>
        /// Typed object, so callers must cast to get the table name.
        /// </summary>
        public object name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private object _seq;
        /// <summary>
        /// Also object, so the runtime type depends on what the provider returns.
        /// </summary>
        public object seq
        {
            get { return _seq; }
            set { _seq = value; }
        }
    }
}
