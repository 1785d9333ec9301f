/*
 * Length is unknown until byte 2 (the byte count) arrives. After that it is the count plus five:
 * address, function, count byte and two CRC bytes.
 */
namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusGenericReadResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            return 0;
        }

        protected override int GetActualLength(byte[] bytes)
        {
            if (bytes.Length <= 2)
            {
                return 0;
            }
            return bytes[2] + 5;
        }
    }
}
