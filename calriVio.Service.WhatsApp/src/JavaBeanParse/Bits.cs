/*
 * Reads and writes primitive values in a byte array at a given offset, using big-endian order with
 * the most significant byte first. Each reader touches bytes off through off+size-1 and throws
 * IndexOutOfRangeException if any of them lies past the array end.
 */
namespace calriVio.Service.WhatsApp.JavaBeanParse
{
    public class Bits
    {
        public static bool getBoolean(byte[] b, int off)
        {
            return b[off] != 0;
        }

        public static char getChar(byte[] b, int off)
        {
            // Bytes {0x01, 0x02} give 0x0102, which is 258.
            return (char)(((b[off + 1] & 0xFF) + (b[off] << 8)));
        }

        public static short getShort(byte[] b, int off)
        {
            // The sum can reach 0xFFFF, and the unchecked cast turns values of 0x8000 and above
            // negative, so {0xFF, 0xFE} gives -2.
            return (short)(((b[off + 1] & 0xFF) + (b[off] << 8)));
        }

        public static int getInt(byte[] b, int off)
        {
            return ((b[off + 3] & 0xFF) + ((b[off + 2] & 0xFF) << 8) + ((b[off + 1] & 0xFF) << 16) + (b[off] << 24));
        }

        public static long getLong(byte[] b, int off)
        {
            return ((b[off + 7] & 0xFFL) + ((b[off + 6] & 0xFFL) << 8) + ((b[off + 5] & 0xFFL) << 16) + ((b[off + 4] & 0xFFL) << 24) + ((b[off + 3] & 0xFFL) << 32) + ((b[off + 2] & 0xFFL) << 40) + ((b[off + 1] & 0xFFL) << 48) + (((long)b[off]) << 56));
        }

        public static void putBoolean(byte[] b, int off, bool val)
        {
            // True is stored as 1 and false as 0, and getBoolean treats any nonzero byte as true.
            b[off] = (byte)(val ? 1 : 0);
        }

    }
}
