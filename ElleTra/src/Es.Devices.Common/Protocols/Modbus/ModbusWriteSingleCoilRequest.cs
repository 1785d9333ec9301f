/*
 * Builds an 8-byte write-single-coil request: coil address at bytes 2–3, value FF 00 at bytes 4–5,
 * and the CRC at bytes 6–7 written by GetBytes. This constructor never sets the coil off.
 */
using System;

namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusWriteSingleCoilRequest : ModbusRequestBase
    {
        public ModbusWriteSingleCoilRequest(byte address, Command command, ushort registerAddress)
            : this(address, (byte)command, registerAddress)
        {
        }

        public ModbusWriteSingleCoilRequest(byte address, byte command, ushort registerAddress)
            : base(8, address, command)
        {
            ModbusBitConverter.GetBytes(registerAddress).CopyTo(Packet, 2);
            Packet[4] = 0xFF;
        }
    }
}
