/*
 * Read request for mimic data, built entirely by the base request from a fixed size of 6 and the
 * given command.
 */
namespace IED
{
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;

    public class ModbusReadMimicDataRequest : ModbusRequestBase
    {
        public ModbusReadMimicDataRequest(byte command)
            : base(6, 0, command)
        {
        }
    }
}
