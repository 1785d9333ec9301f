/*
 * Only the low byte of the register quantity (Request[5]) is used. Example: 10 registers give 10 ×
 * 2 + 5 = 25.
 */
namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusReadRegistersResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            return Request[5] * 2 + 5;
        }
    }
}
