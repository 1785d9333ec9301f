/*
 * A BinaryWriter over a MemoryStream that either grows as needed or writes straight into a given
 * array, optionally from an index. GetBuffer returns a copy of the stream's contents. For the
 * growing stream that is everything written; for an array-backed stream it is the whole array
 * segment, written or not.
 */
using System;
using System.IO;

namespace SolvoZa.IO
{
    public class ByteWriter : BinaryWriter
    {
        public ByteWriter() : base(new MemoryStream())
        {
        }

        public ByteWriter(byte[] buffer) : base(new MemoryStream(buffer))
        { 
        }

        public ByteWriter(byte[] buffer, int index) : base(new MemoryStream(buffer, index, buffer.Length - index))
        {
        }

        public ByteWriter(MemoryStream stream) : base(stream)
        {
        }

        public byte[] GetBuffer()
        {
            var buffer = ((MemoryStream)BaseStream).ToArray();

            return buffer;
        }
    }
}
