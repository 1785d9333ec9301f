/*
 * Byte count is the coil quantity from request bytes 4–5, rounded up to whole bytes, plus five.
 * Example: 10 coils give 2 + 5 = 7.
 */
namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusReadCoilsResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            var quantity = Request[4] << 8 | Request[5];
            var length = quantity / 8;
            if ((quantity % 8) > 0)
            {
                length++;
            }
            return length + 5;
        }
    }
}
