namespace IED
{
    using System;
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;

    public class ModbusReadMimicTouchDataRequest : ModbusRequestBase
    {
        public const byte MAX_REG_MODBUS = 0x7B; // Максимум 123 регистра в ответе Modbus
        //  Запрос Service
        public ModbusReadMimicTouchDataRequest(byte command, ref UInt16 startAddress, ref UInt16 MNEMO_LEN, ref UInt16 len_reg)
            : base(8, 0, command)
        {
            Packet[2] = (byte)((startAddress >> 1) >> 8 & 0xFF);
            Packet[3] = (byte)((startAddress >> 1) & 0xFF);
            Packet[5] = 0x7B;
            if (MNEMO_LEN - startAddress >= 246)
            {
                startAddress += 246;
                len_reg = 246;
            }
            else
            {
                Packet[4] = (byte)(((MNEMO_LEN - startAddress) >> 1) >> 8 & 0xFF);
                Packet[5] = (byte)(((MNEMO_LEN - startAddress) >> 1) & 0xFF);
                len_reg = (ushort)(MNEMO_LEN - startAddress);
                startAddress = MNEMO_LEN;
            }
        }

        //  Запрос Data
        public ModbusReadMimicTouchDataRequest(byte command)
            : base(8, 0, command)
        {
            Packet[5] = 0x7B;
        }
    }
}
