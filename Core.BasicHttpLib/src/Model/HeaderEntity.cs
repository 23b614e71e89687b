namespace Core.BasicHttpLib
{
    public class HeaderEntity
    {
        public string Header { get; set; }
        public string Value { get; set; }

        public HeaderEntity(string header, string value)
        {
            Header = header;
            Value = value;
        }
    }
}
