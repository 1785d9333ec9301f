/*
 * Converts between .NET numbers and Modbus byte order by rearranging BitConverter output, either
 * by swapping the bytes in each pair or by reversing the whole array. Values of 16 bits are always
 * pair-swapped. Values of 32 bits and floats use WordOrder: LowFirst reverses all four bytes, and
 * HighFirst swaps within each pair. The To* readers apply the inverse of the GetBytes writers, so
 * a value written with one WordOrder reads back with the same WordOrder.
 */
using System;

namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusBitConverter
    {
        /// <summary>
        /// On a little-endian host the short 0x1234 becomes 12 34.
        /// </summary>
        public static byte[] GetBytes(short value)
        {
            return GetTransposed(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// On a little-endian host, 0x11223344 gives 11 22 33 44 with LowFirst and 33 44 11 22 with
        /// HighFirst.
        /// </summary>
        public static byte[] GetBytes(int value, WordOrder wordOrder = WordOrder.LowFirst)
        {
            var bytes = BitConverter.GetBytes(value);
            return wordOrder == WordOrder.LowFirst
                                    ? GetReversed(bytes)
                                    : GetTransposed(bytes);
        }

        public static byte[] GetBytes(ushort value)
        {
            return GetTransposed(BitConverter.GetBytes(value));
        }

        public static byte[] GetBytes(uint value, WordOrder wordOrder = WordOrder.LowFirst)
        {
            var bytes = BitConverter.GetBytes(value);
            return wordOrder == WordOrder.LowFirst
                                    ? GetReversed(bytes)
                                    : GetTransposed(bytes);
        }

        public static byte[] GetBytes(float value, WordOrder wordOrder = WordOrder.LowFirst)
        {
            var bytes = BitConverter.GetBytes(value);
            return wordOrder == WordOrder.LowFirst
                                    ? GetReversed(bytes)
                                    : GetTransposed(bytes);
        }

        public static short ToInt16(byte[] value, int startIndex)
        {
            if (value == null) { throw new ArgumentNullException("bytes"); }
            return BitConverter.ToInt16(GetTransposed(value, startIndex, 2), 0);
        }

        /// <summary>
        /// The bytes are rearranged into a new four-byte array first, so value itself is never
        /// changed. Fewer than four bytes after startIndex throw ArgumentException from
        /// GetTransposed or from Array.Copy.
        /// </summary>
        public static int ToInt32(byte[] value, int startIndex, WordOrder wordOrder = WordOrder.LowFirst)
        {
            if (value == null) { throw new ArgumentNullException("bytes"); }
            return BitConverter.ToInt32(wordOrder == WordOrder.HighFirst
                                            ? GetTransposed(value, startIndex, 4)
                                            : GetReversed(value, startIndex, 4), 0);
        }

        public static ushort ToUInt16(byte[] value, int startIndex)
        {
            if (value == null) { throw new ArgumentNullException("bytes"); }
            return BitConverter.ToUInt16(GetTransposed(value, startIndex, 2), 0);
        }

        public static uint ToUInt32(byte[] value, int startIndex, WordOrder wordOrder = WordOrder.LowFirst)
        {
            if (value == null) { throw new ArgumentNullException("bytes"); }
            return BitConverter.ToUInt32(wordOrder == WordOrder.HighFirst
                                             ? GetTransposed(value, startIndex, 4)
                                             : GetReversed(value, startIndex, 4), 0);
        }

        public static float ToSingle(byte[] value, int startIndex, WordOrder wordOrder = WordOrder.LowFirst)
        {
            if (value == null) { throw new ArgumentNullException("bytes"); }
            return BitConverter.ToSingle(wordOrder == WordOrder.HighFirst
                                              ? GetTransposed(value, startIndex, 4)
                                              : GetReversed(value, startIndex, 4), 0);
        }

        /// <summary>
        /// Pair-swaps the whole array. An odd length throws ArgumentException.
        /// </summary>
        public static byte[] GetTransposed(byte[] bytes)
        {
            if (bytes == null) { throw new ArgumentNullException("bytes"); }
            return GetTransposed(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Swaps each byte pair into a new array. Example: 01 02 03 04 becomes 02 01 04 03. An odd
        /// or negative length, or a range that runs past the end, throws ArgumentException.
        /// </summary>
        public static byte[] GetTransposed(byte[] bytes, int startIndex, int length)
        {
            if (bytes == null) { throw new ArgumentNullException("bytes"); }
            if (length < 0) { throw new ArgumentException(); }
            if (length % 2 != 0) { throw new ArgumentException(); }
            if (startIndex + length > bytes.Length) { throw new ArgumentException(); }
            var transposed = new byte[length];
            for (int i = 0, j = startIndex; i < length - 1; i += 2, j += 2)
            {
                transposed[i] = bytes[j + 1];
                transposed[i + 1] = bytes[j];
            }
            return transposed;
        }

        private static byte[] GetReversed(byte[] value)
        {
            return GetReversed(value, 0, value.Length);
        }

        /// <summary>
        /// Copies the slice and then reverses it. Array.Copy throws if the slice runs past the end
        /// of value.
        /// </summary>
        private static byte[] GetReversed(byte[] value, int startIndex, int length)
        {
            if (value == null) { throw new ArgumentNullException("bytes"); }
            var subValue = new byte[length];
            Array.Copy(value, startIndex, subValue, 0, length);
            Array.Reverse(subValue);
            return subValue;
        }
    }
}
