/*
 * Exception built from a Modbus error reply. Command is byte 1 with the 0x80 error bit cleared,
 * ErrorCode is byte 2, and Message shows both in hex along with the code's enum name.
 */
namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusException : ProtocolException
    {
        public byte Command { get; private set; }
        
        public ModbusExceptionErrorCode ErrorCode { get; private set; }

        public override string Message
        {
            get { return string.Format("Command {0:X2} failed with error code {1:X2} ({2})", Command, (byte)ErrorCode, ErrorCode); }
        }

        public ModbusException(byte[] packet)
        {
            // Example: reply 01 83 02 gives Command 0x03 and ErrorCode 0x02. A packet shorter than
            // three bytes throws.
            Command = (byte)(packet[1] & 0x7f);
            ErrorCode = (ModbusExceptionErrorCode)packet[2];
        }
    }
}
