namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusReadCoilsResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            var length = Request[5] / 8;
            if ((Request[5] % 8) > 0)
            {
                length++;
            }
            return length + 5;
        }
    }
}
