/*
 * Write request carrying a raw data block. The packet is 6 bytes longer than the data, holds the
 * data length as a ushort at offset 2 and the data from offset 4, so 10 data bytes give 16.
 */
namespace IED
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;

    public class ModbusWriteMimicDataRequest : ModbusRequestBase
    {
        public ModbusWriteMimicDataRequest(byte command, byte[] data)
            : base(6 + data.Length, 0, command)
        {

            BitConverter.GetBytes((ushort)data.Length).CopyTo(Packet, 2);
            data.CopyTo(Packet, 4);
        }
    }
}
