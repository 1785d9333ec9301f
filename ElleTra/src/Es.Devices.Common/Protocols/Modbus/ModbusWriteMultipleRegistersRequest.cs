using System;

namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusWriteMultipleRegistersRequest : ModbusRequestBase
    {
        /// <summary>
        /// Запись регистра
        /// </summary>
        /// <param name="address">Адрес устройства</param>
        /// <param name="command">Код команды</param>
        /// <param name="registerAddress">Адрес регистра</param>
        /// <param name="values">Значения</param>
        public ModbusWriteMultipleRegistersRequest(byte address, Command command, ushort registerAddress, byte[] values)
            : this(address, (byte)command, registerAddress, values)
        {
        }

        /// <summary>
        /// Запись регистра
        /// </summary>
        /// <param name="address">Адрес устройства</param>
        /// <param name="command">Код команды</param>
        /// <param name="registerAddress">Адрес регистра</param>
        /// <param name="values">Значения</param>
        public ModbusWriteMultipleRegistersRequest(byte address, byte command, ushort registerAddress, byte[] values)
            : base(9 + values.Length, address, command)
        {
            // Layout: start register at 2, register count at 4-5 (byte 4 stays 0), byte count at
            // 6, then the values and CRC. 9 is 7 header bytes plus 2 CRC bytes, so 4 value bytes
            // give 2 registers and a 13-byte packet.
            ModbusBitConverter.GetBytes(registerAddress).CopyTo(Packet, 2);
            Packet[5] = (byte)(values.Length / 2);
            Packet[6] = (byte)values.Length;
            values.CopyTo(Packet, 7);
        }
    }
}
