/*
 * Event data that carries one byte value, set once when it is created.
 */
using System;

namespace ElleTra
{
    public class ByteEventArgs : EventArgs
    {
        public ByteEventArgs(byte value)
        {
            Value = value;
        }

        public byte Value { get; private set; }
    }
}
