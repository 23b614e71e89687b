/*
 * Holds three object-typed columns, content, fts_jid and fts_namespace, each declared beside its
 * own property, so each can store a value of any type.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class message_ftsv2
    {
        object _content;
        public object content { get => _content; set => _content = value; }

        object _fts_jid;
        public object fts_jid { get => _fts_jid; set => _fts_jid = value; }

        object _fts_namespace;
        public object fts_namespace { get => _fts_namespace; set => _fts_namespace = value; }
    }

}
