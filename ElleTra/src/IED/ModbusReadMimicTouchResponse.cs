/*
 * Response sized by its byte-count field. The length is bytes[2] plus 5, so a count of 246 means
 * 251 bytes; while three or fewer bytes have arrived it reports 0.
 */
namespace IED
{
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;

    public class ModbusReadMimicTouchResponse : ModbusResponse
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

            return bytes[2] + 5;
        }
    }
}
