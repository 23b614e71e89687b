/*
 * Holds one jid row split into user and server strings, nullable agent, device and type numbers,
 * and a raw_string; nothing here keeps raw_string in step with the other fields.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class jid
    {
        long __id;
        string _user;
        string _server;
        long? _agent;
        long? _device;
        long? _type;
        string _raw_string;

        public long _id { get => __id; set => __id = value; }
        public string user { get => _user; set => _user = value; }
        public string server { get => _server; set => _server = value; }
        public long? agent { get => _agent; set => _agent = value; }
        public long? device { get => _device; set => _device = value; }
        public long? type { get => _type; set => _type = value; }
        public string raw_string { get => _raw_string; set => _raw_string = value; }
    }

}
