/*
 * Row shape holding an int Z_VERSION, a Z_UUID string and a raw Z_PLIST byte array, all without
 * conversion.
 */
namespace calriVio.DB.Line.Entity
{
    public class Z_METADATA
    {
        public Z_METADATA()
        {
        }

        public int Z_VERSION { get; set; }
        public string Z_UUID { get; set; }
        public byte[] Z_PLIST { get; set; }
    }
}
