/*
 * Reply to a mimic touch write, expected to be exactly 8 bytes long.
 */
namespace IED
{
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;

    public class ModbusWriteMimicTouchResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            return 8;
        }
    }
}
