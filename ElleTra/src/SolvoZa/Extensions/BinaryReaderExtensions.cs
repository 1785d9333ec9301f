/*
 * Reads fixed-size values from a BinaryReader: a four-byte IPv4 address, a sixteen-byte Guid, and
 * a string stored in a fixed number of zero-padded bytes. These match what BinaryWriterExtensions
 * writes.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace SolvoZa.Extensions
{
    public static class BinaryReaderExtensions
    {
        public static IPAddress ReadIPAddress(this BinaryReader reader)
        {
            return new IPAddress(reader.ReadBytes(4));
        }

        public static Guid ReadGuid(this BinaryReader reader)
        {
            return new Guid(reader.ReadBytes(16));
        }

        public static string ReadString(this BinaryReader reader, int fixedLength)
        {
            // Consumes all fixedLength bytes even when the text ends earlier, which keeps the
            // stream aligned. The string is cut at the first zero byte, so A, B, 0, 0 with length
            // 4 gives AB.
            var buffer = reader.ReadBytes(fixedLength);

            int bufferSize = buffer.Length;
            for (int i = 0; i < buffer.Length; i++)
            {
                if (buffer[i] == '\0')
                {
                    bufferSize = i;
                    break;
                }
            }

            return Encoding.Default.GetString(buffer, 0, bufferSize);
        }
    }
}
