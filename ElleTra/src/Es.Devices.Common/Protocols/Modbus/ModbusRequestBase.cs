/*
 * Base for outgoing Modbus packets. The constructor allocates the full packet and writes the
 * address and function code, and subclasses fill the body. GetBytes then writes the CRC into the
 * last two bytes and returns the same array, so a later change to Packet needs another GetBytes
 * call.
 */
namespace Es.Devices.Common.Protocols.Modbus
{
    public abstract class ModbusRequestBase : IRequest
    {
        protected byte[] Packet { get; private set; }

        protected ModbusRequestBase(int length, byte address, byte command)
        {
            Packet = new byte[length];
            Packet[0] = address;
            Packet[1] = command;
        }

        public byte[] GetBytes()
        {
            InsertCrc();
            return Packet;
        }

        private void InsertCrc()
        {
            var crcIndex = Packet.Length - 2;
            var crc = Modbus.Crc(Packet, 0, crcIndex);
            System.BitConverter.GetBytes(crc).CopyTo(Packet, crcIndex);
        }
    }
}
