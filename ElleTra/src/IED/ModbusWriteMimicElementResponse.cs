/*
 * Fixed-length replies to mimic writes. An element write is answered in 6 bytes and an image write
 * in 7, and neither overrides the actual length.
 */
namespace IED
{
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;

    public class ModbusWriteMimicElementResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            return 6;
        }
    }

    public class ModbusWriteMimicElementImageResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            return 7;
        }
    }
}
