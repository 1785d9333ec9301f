/*
 * Builds a 12-byte read-file-record request for one sub-request. Byte 2 is the byte count 7 and
 * byte 3 the reference type 6. File number, record number and record length follow as 16-bit
 * big-endian values at bytes 4, 6 and 8. GetBytes fills bytes 10–11 with the CRC.
 */
using System;
using Es.Devices.Common.Protocols.Modbus;

namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusReadFileRecordRequest : ModbusRequestBase
    {
        private const byte ReferenceType = 0x06;

        /// <summary>
        /// Overloads without recordLength write 0 there. The Command overloads only cast the enum
        /// to byte.
        /// </summary>
        public ModbusReadFileRecordRequest(byte address, Command command, ushort fileNumber, ushort recordNumber)
            : this(address, (byte)command, fileNumber, recordNumber, 0)
        {
        }

        public ModbusReadFileRecordRequest(byte address, Command command, ushort fileNumber, ushort recordNumber, ushort recordLength)
            : this(address, (byte)command, fileNumber, recordNumber, recordLength)
        {
        }

        public ModbusReadFileRecordRequest(byte address, byte command, ushort fileNumber, ushort recordNumber)
            : this(address, command, fileNumber, recordNumber, 0)
        {
        }

        public ModbusReadFileRecordRequest(byte address, byte command, ushort fileNumber, ushort recordNumber, ushort recordLength)
            : base(12, address, command)
        {
            Packet[2] = 7;
            Packet[3] = ReferenceType;
            ModbusBitConverter.GetBytes(fileNumber).CopyTo(Packet, 4);
            ModbusBitConverter.GetBytes(recordNumber).CopyTo(Packet, 6);
            ModbusBitConverter.GetBytes(recordLength).CopyTo(Packet, 8);
        }
    }
}
