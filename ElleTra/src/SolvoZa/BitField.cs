/*
 * Stores a 32-bit value that derived readers and writers change and inspect one bit or one bit
 * range at a time, with bit 0 the least significant. An optional list of usable bits restricts the
 * value: an empty list allows all 32 bits. With a non-empty list, single-bit writes outside it
 * throw and whole-value writes copy only the listed bits. Insert and Extract build on the
 * single-bit and whole-value operations, and the explicit conversions expose the stored value
 * truncated to the target width.
 */
using System;
using System.Collections.Generic;

namespace SolvoZa
{
    /// <summary>
    /// Base class for reading and writing from an unsigned 32-bit integer.
    /// </summary>
    public abstract class BitField
    {
        private uint _value;
        private IList<int> _bitsUsed;

        protected BitField()
        {
            Initialize();
        }

        protected BitField(params int[] bitsUsed)
        {
            Initialize(bitsUsed);
        }

        private void Initialize(params int[] bitsUsed)
        {
            // A null argument becomes an empty list, which means every bit is usable.
            _bitsUsed = bitsUsed ?? new int[0];
        }

        protected void SetValue(uint value)
        {
            for (int i = 0; i < 32; i++)
            {
                // Each usable bit is set or cleared from value, so bits outside a non-empty list
                // keep their current state.
                if ((_bitsUsed.Count == 0) || _bitsUsed.Contains(i))
                {
                    SetValue(i, GetValue(value, i));
                }
            }
        }

        protected virtual void SetValue(int bit, bool value)
        {
            if ((bit < 0) || (bit > 31))
            {
                throw new ArgumentOutOfRangeException();
            }

            if ((_bitsUsed.Count > 0) && (!_bitsUsed.Contains(bit)))
            {
                throw new ArgumentException();
            }

            // Example: setting bit 3 on 0x01 gives 0x09, and clearing it again gives 0x01.
            _value = value
                         ? _value | (uint)1 << bit
                         : _value & ~((uint)1 << bit);
        }

        protected uint GetValue()
        {
            return _value;
        }

        protected bool GetValue(int bit)
        {
            return GetValue(_value, bit);
        }

        private bool GetValue(uint value, int bit)
        {
            return (value & ((uint)1 << bit)) > 0;
        }

        protected void Insert(int length, int index, int value)
        {
            if ((length < 1) || (length > 32))
            {
                throw new ArgumentOutOfRangeException();
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (index + length > 32)
            {
                throw new InvalidOperationException();
            }

            // Keeps only the low length bits, so Insert(3, 4, 13) stores 0b101.
            value &= GetMask(length);

            // Clears the target range first so the OR below replaces it rather than merging. With
            // a non-empty bit list, every bit in the range must be listed or this throws.
            for (int i = 0; i < length; i++)
            {
                SetValue(index + i, false);
            }

            // Continuing the example, 0b101 shifted by 4 is 0x50, ORed into the cleared bits 4 to
            // 6.
            SetValue(GetValue() | (uint)(value << index));
        }

        protected int Extract(int length, int index)
        {
            if ((length < 1) || (length > 32))
            {
                throw new ArgumentOutOfRangeException();
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (index + length > 32)
            {
                throw new InvalidOperationException();
            }

            // The shift runs before the AND, and the mask also drops the sign bits that an
            // arithmetic shift of a negative int brings in. Example: Extract(3, 4) on 0x50 returns
            // 5.
            return GetMask(length) & (int)GetValue() >> index;
        }

        public static explicit operator byte(BitField field)
        {
            // Keeps only the low eight bits: 0x1234 converts to 0x34.
            return (byte)field._value;
        }

        public static explicit operator ushort(BitField field)
        {
            return (ushort)field._value;
        }

        public static explicit operator int(BitField field)
        {
            return (int)field._value;
        }

        public static explicit operator uint(BitField field)
        {
            return field._value;
        }

        private static int GetMask(int length)
        {
            int result = 0;
            for (int i = 0; i < length; i++)
            {
                // Length 3 gives 0b111; length 32 sets every bit, giving -1.
                result |= 1 << i;
            }

            return result;
        }
    }
}
