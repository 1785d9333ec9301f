/*
 * Builds Modbus read requests for mimic touch data, either one chunk of a chunked service transfer
 * or a single fixed request of 123 registers.
 */
namespace IED
{
    using System;
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;

    public class ModbusReadMimicTouchDataRequest : ModbusRequestBase
    {
        public const byte MAX_REG_MODBUS = 0x7B; // Максимум 123 регистра в ответе Modbus
        //  Запрос Service
        public ModbusReadMimicTouchDataRequest(byte command, ref UInt16 startAddress, ref UInt16 length, ref UInt16 chunkLength)
            : base(8, 0, command)
        {
            // The register address is the byte offset halved, written high byte first, so start 10
            // gives 0x00, 0x05. Each call moves startAddress past the chunk it asks for and
            // reports that chunk's size, so the caller repeats until startAddress equals length.
            Packet[2] = (byte)((startAddress >> 1) >> 8 & 0xFF);
            Packet[3] = (byte)((startAddress >> 1) & 0xFF);
            Packet[5] = MAX_REG_MODBUS;
            // A full chunk keeps the default count of 123 registers in byte 5. The last, shorter
            // chunk writes half the remaining bytes as its register count.
            if (length - startAddress >= Modbus.MAX_BYTES_MODBUS)
            {
                startAddress += Modbus.MAX_BYTES_MODBUS;
                chunkLength = Modbus.MAX_BYTES_MODBUS;
            }
            else
            {
                Packet[4] = (byte)(((length - startAddress) >> 1) >> 8 & 0xFF);
                Packet[5] = (byte)(((length - startAddress) >> 1) & 0xFF);
                chunkLength = (ushort)(length - startAddress);
                startAddress = length;
            }
        }

        //  Запрос Data
        public ModbusReadMimicTouchDataRequest(byte command)
            : base(8, 0, command)
        {
            Packet[5] = MAX_REG_MODBUS;
        }
    }
}
