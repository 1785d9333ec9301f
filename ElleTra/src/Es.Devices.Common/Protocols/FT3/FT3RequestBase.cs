/*
 * Assembles an FT3 packet during construction of a derived class, which fixes the value limit and
 * whether the length byte is filled. Initialize writes a fixed header and then fills the packet as
 * blocks, each followed by a two-byte CRC. The first block spans from the length byte through up
 * to nine values, and each later block carries up to fourteen values. AppendValues and AppendCrc
 * share the _packet array and return counts and positions that Initialize threads through.
 * GetBytes returns the array itself, not a copy.
 */
using System;

namespace Es.Devices.Common.Protocols.FT3
{
    public abstract class FT3RequestBase : IRequest
    {
        private int _maxValuesLength;
        private bool _useDataLength;
        private byte[] _packet;

        protected FT3RequestBase(int maxValuesLength, bool useLengthByte)
        {
            _maxValuesLength = maxValuesLength;
            _useDataLength = useLengthByte;
        }

        protected void Initialize(ushort address, byte command, byte[] values)
        {
            if (values == null)
            {
                values = new byte[0];
            }
            if (values.Length > _maxValuesLength)
            {
                throw new ArgumentException("Parameters array is too long");
            }

            const byte length = 0;
            // Values plus five. With the 250-byte limit of FT3DataPacketBuilder the largest is
            // 255, which still fits the byte.
            var dataLength = (byte)(values.Length + 4 + 1);
            var packetLength = FT3.GetPacketLength(values.Length + 1);

            var index = 0;
            var valuesIndex = 0;

            _packet = new byte[packetLength];

            _packet[index++] = FT3.HeaderByte1;
            _packet[index++] = FT3.HeaderByte2;
            _packet[index++] = _useDataLength ? dataLength : length;
            _packet[index++] = FT3.ControlByte;
            // The address takes two bytes in the machine's byte order, low byte first on
            // little-endian hosts.
            BitConverter.GetBytes(address).CopyTo(_packet, index);
            index += 2;
            _packet[index++] = command;

            valuesIndex += AppendValues(index, values, valuesIndex, 9);

            // CRC over the first block, starting at the length byte. With nine or more values that
            // is bytes 2 to 15, the CRC goes to 16 and 17, and index becomes 18.
            index = AppendCrc(2);

            while (index < packetLength)
            {
                valuesIndex += AppendValues(index, values, valuesIndex, 14);

                index = AppendCrc(index);
            }
        }

        protected int AppendCrc(int index)
        {
            // Covers up to fourteen bytes but stops two short of the array end, so the CRC of a
            // final, shorter block lands in the last two bytes.
            var length = Math.Min(14, _packet.Length - index - 2);

            var crc = FT3.Crc(_packet, index, length);
            BitConverter.GetBytes(crc).CopyTo(_packet, index + length);

            return index + length + 2;
        }

        protected int AppendValues(int index, byte[] values, int startIndex, int length)
        {
            // Copies fewer bytes once values run out, and nothing once they are exhausted; the
            // return value lets the caller advance its read position.
            var valuesLength = Math.Min(length, values.Length - startIndex);
            Array.Copy(values, startIndex, _packet, index, valuesLength);

            return valuesLength;
        }

        public byte[] GetBytes()
        {
            return _packet;
        }
    }
}
