/*
 * Writes the counterparts that BinaryReaderExtensions reads: address bytes, the sixteen bytes of a
 * Guid, and a string in exactly fixedLength bytes.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace SolvoZa.Extensions
{
    public static class BinaryWriterExtensions
    {
        public static void Write(this BinaryWriter writer, IPAddress ipAddress)
        {
            // IPv4 gives four bytes and IPv6 sixteen; ReadIPAddress reads four, so only IPv4
            // round-trips.
            var buffer = ipAddress.GetAddressBytes();
            writer.Write(buffer);
        }

        public static void Write(this BinaryWriter writer, Guid guid)
        {
            var buffer = guid.ToByteArray();
            writer.Write(buffer);
        }

        public static void Write(this BinaryWriter writer, string s, int fixedLength)
        {
            var sBuffer = string.IsNullOrEmpty(s)
                            ? new byte[]{}
                            : Encoding.Default.GetBytes(s);

            // The zero-filled array pads short strings with zero bytes, and longer encodings are
            // cut at fixedLength; null or empty strings write only zeros.
            var buffer = new byte[fixedLength];
            Array.Copy(sBuffer, buffer, Math.Min(sBuffer.Length, fixedLength));
            writer.Write(buffer);
        }
    }
}
