/*
 * Holds one history row for a group participant: a timestamp, the gjid and jid strings, a long
 * action value, and the old and new phash strings, each stored as given.
 */
using System;

namespace Project.DB.WhatsApp.AndroidEntity
{
    public class group_participants_history
    {
        long __id;
        /// <summary>
        /// DateTime is not nullable, so an unset timestamp reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        DateTime _timestamp;
        string _gjid;
        string _jid;
        long _action;
        string _old_phash;
        string _new_phash;

        public long _id { get => __id; set => __id = value; }
        public DateTime timestamp { get => _timestamp; set => _timestamp = value; }
        public string gjid { get => _gjid; set => _gjid = value; }
        public string jid { get => _jid; set => _jid = value; }
        public long action { get => _action; set => _action = value; }
        public string old_phash { get => _old_phash; set => _old_phash = value; }
        public string new_phash { get => _new_phash; set => _new_phash = value; }
    }

}
