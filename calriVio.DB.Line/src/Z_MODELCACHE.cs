/*
 * Row shape holding a single raw byte-array column, Z_CONTENT, which this class does not decode.
 */
namespace calriVio.DB.Line.Entity
{
    public class Z_MODELCACHE
    {
        public Z_MODELCACHE()
        {
        }

        public byte[] Z_CONTENT { get; set; }
    }
}
