/*
 * Builds one chunk of a Modbus write of mimic touch data. It addresses registers by half the byte
 * offset and copies the chunk's bytes into the packet from offset 7.
 */
namespace IED
{
    using System;
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;

    public class ModbusWriteMimicTouchDataRequest : ModbusRequestBase
    {
        public const byte MAX_REG_MODBUS = 0x7B; // Максимум 123 регистра в запросе Modbus
        /// <summary>
        /// Sends the part of data starting at startAddress and moves startAddress past it, so
        /// callers loop until it reaches data.Length. A full chunk gives packet size 0xFF and
        /// copies MAX_BYTES_MODBUS bytes; a shorter tail gives the remaining count plus 9.
        /// </summary>
        public ModbusWriteMimicTouchDataRequest(byte command, byte[] data, ref UInt16 startAddress)
            : base((data.Length - startAddress) >= Modbus.MAX_BYTES_MODBUS ? 0xFF : data.Length - startAddress + 9, 0, command)
        {
            Packet[2] = (byte)((startAddress >> 1) >> 8 & 0xFF);
            Packet[3] = (byte)((startAddress >> 1) & 0xFF);
            Packet[5] = MAX_REG_MODBUS;
            Packet[6] = Modbus.MAX_BYTES_MODBUS;
            if (data.Length - startAddress >= Modbus.MAX_BYTES_MODBUS)
            {
                Array.Copy(data, startAddress, Packet, 7, Modbus.MAX_BYTES_MODBUS);
                startAddress += Modbus.MAX_BYTES_MODBUS;
            }
            else
            {
                // The tail's register count rounds up and its byte count is exact: 5 bytes left
                // give 3 registers, count byte 5 and packet size 14.
                Packet[4] = (byte)(((data.Length - startAddress + 1) >> 1) >> 8 & 0xFF);
                Packet[5] = (byte)(((data.Length - startAddress + 1) >> 1) & 0xFF);
                Packet[6] = (byte)(data.Length - startAddress);
                Array.Copy(data, startAddress, Packet, 7, data.Length - startAddress);
                startAddress = (ushort)data.Length;
            }
        }
    }
}
