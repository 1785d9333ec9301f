using System;

namespace Es.Devices.Common.Protocols.Modbus
{
    /// <summary>
    /// Eight-byte frame: address, command, register address, value, then CRC. Both 16-bit fields
    /// are written high byte first.
    /// </summary>
    public class ModbusRequest : ModbusRequestBase
    {
        /// <param name="address">Адрес устройства</param>
        /// <param name="command">Код команды</param>
        /// <param name="registerAddress">Адрес первого регистра для считывания</param>
        /// <param name="value">Значение регистра</param>
        public ModbusRequest(byte address, Command command, ushort registerAddress, ushort value)
            : this(address, (byte)command, registerAddress, value)
        {
        }

        /// <param name="address">Адрес устройства</param>
        /// <param name="command">Код команды</param>
        /// <param name="registerAddress">Адрес первого регистра для считывания</param>
        /// <param name="value">Значение регистра</param>
        public ModbusRequest(byte address, byte command, ushort registerAddress, ushort value)
            : base(8, address, command)
        {
            ModbusBitConverter.GetBytes(registerAddress).CopyTo(Packet, 2);
            ModbusBitConverter.GetBytes(value).CopyTo(Packet, 4);
        }
    }
}
