/*
 * Reads integers stored least-significant byte first, reversing the bytes only on a big-endian
 * host. On a little-endian host, each reader passes the array and offset straight to BitConverter.
 * ToLittleEndianBytes uses the same host check to decide whether to return the array as it is or a
 * reversed copy.
 */
using System;

namespace Utilities.BitConverterUtil
{
    public class LittleEndianBitConverter
    {
        public static short ToInt16(byte[] value, int startIndex)
        {
            if (!BitConverter.IsLittleEndian)
                return BitConverter.ToInt16(ReverseBytes(value, startIndex, 2), 0);
            return BitConverter.ToInt16(value, startIndex);
        }

        public static ushort ToUInt16(byte[] value, int startIndex)
        {
            if (!BitConverter.IsLittleEndian)
                return BitConverter.ToUInt16(ReverseBytes(value, startIndex, 2), 0);
            return BitConverter.ToUInt16(value, startIndex);
        }

        public static int ToInt32(byte[] value, int startIndex)
        {
            if (!BitConverter.IsLittleEndian)
                return BitConverter.ToInt32(ReverseBytes(value, startIndex, 4), 0);
            return BitConverter.ToInt32(value, startIndex);
        }

        public static uint ToUInt32(byte[] value, int startIndex)
        {
            if (!BitConverter.IsLittleEndian)
                return BitConverter.ToUInt32(ReverseBytes(value, startIndex, 4), 0);
            return BitConverter.ToUInt32(value, startIndex);
        }

        public static long ToInt64(byte[] value, int startIndex)
        {
            if (!BitConverter.IsLittleEndian)
                return BitConverter.ToInt64(ReverseBytes(value, startIndex, 8), 0);
            return BitConverter.ToInt64(value, startIndex);
        }

        /// <summary>
        /// Get bytes in little-endian order
        /// </summary>
        /// <param name="value">source value</param>
        /// <param name="startIndex">start start</param>
        /// <returns></returns>
        public static byte[] ToLittleEndianBytes(byte[] value, int startIndex)
        {
            // On a little-endian host, this returns the same array instance and ignores
            // startIndex. Otherwise it reverses value.Length bytes from startIndex, so only a
            // startIndex of 0 stays in bounds.
            if (!BitConverter.IsLittleEndian)
                return ReverseBytes(value, startIndex, value.Length);
            return value;
        }

        /// <summary>
        /// Copies count bytes from offset into a new array in reversed order; the input array is
        /// left unchanged.
        /// </summary>
        private static byte[] ReverseBytes(byte[] inArray, int offset, int count)
        {
            int highCtr = count;
            byte[] array = new byte[count];
            for (int i = offset; i < offset + count; i++)
                array[--highCtr] = inArray[i];

            return array;
        }
    }
}
