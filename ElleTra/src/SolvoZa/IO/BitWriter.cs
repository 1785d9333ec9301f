/*
 * Builds a 32-bit value bit by bit from bit 0 upward, with a cursor advanced by each Write or
 * Skip. When the writer is made through WriteByte, WriteUInt16 or WriteUInt32, Dispose writes the
 * accumulated value to the BinaryWriter at the chosen width, so it belongs in a using block. The
 * public constructors have no writer, and their value is read back through the BitField explicit
 * conversions. Example: Write(true) then Write(5, 3) gives 0x0B.
 */
using System;
using System.IO;

namespace SolvoZa.IO
{
    public class BitWriter : BitField, IDisposable
    {
        private int _currentIndex;

        /// <summary>
        /// Width chosen by the static factory; any type other than byte or ushort is written as
        /// four bytes.
        /// </summary>
        private Type _type;
        private BinaryWriter _writer;

        public BitWriter()
        {
        }

        public BitWriter(uint value)
        {
            SetValue(value);
        }

        private BitWriter(Type type, BinaryWriter writer)
        {
            _type = type;
            _writer = writer;
        }

        public void Dispose()
        {
            if (_writer != null)
            {
                // The casts below drop bits above the chosen width.
                var value = GetValue();

                if (_type == typeof (byte))
                {
                    _writer.Write((byte)value);
                    return;
                }

                if (_type == typeof (ushort))
                {
                    _writer.Write((ushort)value);
                    return;
                }

                _writer.Write(value);
            }
        }

        public void Write(bool value)
        {
           SetValue(_currentIndex++, value);
        }

        public void Write(int value, int bits)
        {
            // Insert masks value to bits, so Write(0x1F, 3) stores 0b111.
            Insert(bits, _currentIndex, value);
            _currentIndex += bits;
        }

        public void Skip(int bits)
        {
            // Skipped bits keep their current value, which is zero for a writer made without an
            // initial value.
            _currentIndex += bits;
        }

        public static BitWriter WriteByte(BinaryWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            return new BitWriter(typeof(byte), writer);
        }

        public static BitWriter WriteUInt16(BinaryWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            return new BitWriter(typeof(ushort), writer);
        }

        public static BitWriter WriteUInt32(BinaryWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            return new BitWriter(typeof(uint), writer);
        }
    }
}
