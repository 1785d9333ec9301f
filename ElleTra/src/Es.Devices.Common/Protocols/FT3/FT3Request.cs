/*
 * Builds a short FT3 request of at most nine value bytes, which fit in the first CRC block, with a
 * zero in the length byte.
 */
namespace Es.Devices.Common.Protocols.FT3
{
    public class FT3Request : FT3RequestBase
    {
        private const int MaximumValuesLength = 9;
        private const bool UseLengthByte = false;

        // Constructors

        public FT3Request(ushort address, byte command) : this(address, command, null)
        {
        }

        public FT3Request(ushort address, byte command, byte[] values) : base(MaximumValuesLength, UseLengthByte)
        {
            Initialize(address, command, values);
        }
    }
}
