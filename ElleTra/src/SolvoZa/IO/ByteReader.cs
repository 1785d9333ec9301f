/*
 * A BinaryReader over a MemoryStream wrapping the given array; with an index, reading starts at
 * that element and runs to the end of the array.
 */
using System.IO;

namespace SolvoZa.IO
{
    public class ByteReader : BinaryReader
    {
        public ByteReader(byte[] buffer) : base(new MemoryStream(buffer))
        {
        }

        public ByteReader(byte[] buffer, int index) : base(new MemoryStream(buffer, index, buffer.Length - index))
        {
        }
    }
}
