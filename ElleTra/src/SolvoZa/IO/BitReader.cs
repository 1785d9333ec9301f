/*
 * Reads bits in order from a 32-bit value, starting at bit 0 and moving a cursor forward with each
 * Read or Skip. The static helpers load the value from a BinaryReader as one, two or four
 * little-endian bytes. Example: for 0xD6, Read() returns false, and Read(3) then returns 3 from
 * bits 1 to 3.
 */
using System;
using System.IO;

namespace SolvoZa.IO
{
    public class BitReader : BitField
    {
        private int _currentIndex;

        public BitReader(uint value)
        {
            SetValue(value);
        }

        public bool Read()
        {
            return GetValue(_currentIndex++);
        }

        public int Read(int bits)
        {
            // Extract throws when the range passes bit 31, before the cursor moves.
            int value = Extract(bits, _currentIndex);
            _currentIndex += bits;

            return value;
        }

        public void Skip(int bits)
        {
            // Moves only the cursor; nothing is checked until the next read.
            _currentIndex += bits;
        }

        public static BitReader ReadByte(BinaryReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            return new BitReader(reader.ReadByte());
        }

        public static BitReader ReadUInt16(BinaryReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            return new BitReader(reader.ReadUInt16());
        }

        public static BitReader ReadUInt32(BinaryReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            return new BitReader(reader.ReadUInt32());
        }
    }
}
