/*
 * Holds a required _id plus two string ids, quick_reply_id and keyword_id, which link the two by
 * value only.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    ///quick_reply_keywords
    /// </summary>
    public class quick_reply_keywords
    {

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        private long __id;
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
        private string _quick_reply_id;
        /// <summary>
        /// A string, while quick_replies uses a long _id, so joining them means converting one
        /// side.
        /// </summary>
        public string quick_reply_id
        {
            get { return _quick_reply_id; }
            set { _quick_reply_id = value; }
        }

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:True
        /// </summary>           
        private string _keyword_id;
        /// <summary>
        /// Null or empty is accepted. This class does not prevent duplicates of the same pair.
        /// </summary>
        public string keyword_id
        {
            get { return _keyword_id; }
            set { _keyword_id = value; }
        }
    }
}
