/*
 * Reads integers stored most-significant byte first from any offset in a byte array. On a
 * little-endian host, each reader copies the needed bytes into a new array in reverse order with
 * ReverseBytes and converts that array from index 0. On a big-endian host, it converts the
 * original array in place.
 */
using System;

namespace Utilities.BitConverterUtil
{
    /// <summary>
    /// Big-endian bit-converter
    /// </summary>
    public class BigEndianBitConverter 
    {
        public static short ToInt16(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
                return BitConverter.ToInt16(ReverseBytes(value, startIndex, 2), 0);
            return BitConverter.ToInt16(value, startIndex);
        }


        public static ushort ToUInt16(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
                return BitConverter.ToUInt16(ReverseBytes(value, startIndex, 2), 0);
            return BitConverter.ToUInt16(value, startIndex);
        }


        public static int ToInt32(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
                return BitConverter.ToInt32(ReverseBytes(value, startIndex, 4), 0);
            return BitConverter.ToInt32(value, startIndex);
        }


        public static uint ToUInt32(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
                return BitConverter.ToUInt32(ReverseBytes(value, startIndex, 4), 0);
            return BitConverter.ToUInt32(value, startIndex);
        }


        public static long ToInt64(byte[] value, int startIndex)
        {
            if (BitConverter.IsLittleEndian)
                return BitConverter.ToInt64(ReverseBytes(value, startIndex, 8), 0);
            return BitConverter.ToInt64(value, startIndex);
        }

        /// <summary>
        /// Copies count bytes starting at offset into a new array, last byte first. Example:
        /// {0x12,0x34,0x56} with offset 1 and count 2 gives {0x56,0x34}, which a little-endian
        /// ToInt16 reads as 0x3456. A range past the end of inArray throws.
        /// </summary>
        public static byte[] ReverseBytes(byte[] inArray, int offset, int count)
        {
            int highCtr = count;
            byte[] array = new byte[count];
            for (int i = offset; i < offset + count; i++)
                array[--highCtr] = inArray[i];
            return array;
        }
    }
}
