/*
 * Holds one record's values as four properties, each a plain pass-through to its own private field
 * with no conversion or checks. Only docid has a fixed type; the other three are object, so they
 * accept any value and callers cast on read.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// DocId
    /// </summary>
    public class message_ftsv2_content
    {
        public message_ftsv2_content()
        {
        }

        private long _docid;
        /// <summary>
        /// DocId
        /// </summary>
        public long docid
        {
            get { return _docid; }
            set { _docid = value; }
        }

        /// <summary>
        /// Typed object, so a string, a number, a byte array or null all fit. The getter returns
        /// exactly what was set, so a wrong cast fails at the caller, not here.
        /// </summary>
        private object _c0content;
        /// <summary>
        /// C0Content
        /// </summary>
        public object c0content
        {
            get { return _c0content; }
            set { _c0content = value; }
        }

        private object _c1fts_jid;
        /// <summary>
        /// C1Fts_Jid
        /// </summary>
        public object c1fts_jid
        {
            get { return _c1fts_jid; }
            set { _c1fts_jid = value; }
        }

        private object _c2fts_namespace;
        /// <summary>
        /// C2Fts_NameSpace
        /// </summary>
        public object c2fts_namespace
        {
            get { return _c2fts_namespace; }
            set { _c2fts_namespace = value; }
        }

    }
}
