/*
 * Response whose length is not fixed. It is the 16-bit value at bytes 2–3 (BitConverter order)
 * plus 6, so a value of 10 means 16 bytes; with three or fewer bytes received it reports 0.
 */
namespace IED
{
    using System;
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;

    public class ModbusReadMimicElementResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            return 0;
        }

        protected override int GetActualLength(byte[] bytes)
        {
            if (bytes.Length <= 3)
            {
                return 0;
            }

            return BitConverter.ToUInt16(bytes, 2) + 6;
        }
    }
}
