/*
 * Builds an FT3 packet of up to 250 value bytes, spread over CRC-protected blocks, whose third
 * byte holds the data length; the constructor fills the whole packet.
 */
namespace Es.Devices.Common.Protocols.FT3
{
    public class FT3DataPacketBuilder : FT3RequestBase
    {
        private const int MaximumValuesLength = 250;
        private const bool UseLengthByte = true;

        // Constructors

        public FT3DataPacketBuilder(ushort address, byte command) : this(address, command, null)
        {
        }

        public FT3DataPacketBuilder(ushort address, byte command, byte[] values) : base(MaximumValuesLength, UseLengthByte)
        {
            Initialize(address, command, values);
        }
    }
}
