/*
 * Builds a 7-byte read-device-identification request: address, function, 0x0E at byte 2, the id
 * code, the starting object id, and two CRC bytes that GetBytes fills in. The overloads take the
 * command as an enum or as a byte, and those without objectId start at object 0.
 */
namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusReadDeviceIdRequest : ModbusRequestBase
    {
        public ModbusReadDeviceIdRequest(byte address, Command command, ModbusDeviceIdCode idCode)
            : this(address, (byte)command, idCode, 0)
        {
        }

        public ModbusReadDeviceIdRequest(byte address, Command command, ModbusDeviceIdCode idCode, byte objectId)
            : this(address, (byte)command, idCode, objectId)
        {
        }

        public ModbusReadDeviceIdRequest(byte address, byte command, ModbusDeviceIdCode idCode)
            : this(address, command, idCode, 0)
        {
        }

        public ModbusReadDeviceIdRequest(byte address, byte command, ModbusDeviceIdCode idCode, byte objectId)
            : base(7, address, command)
        {
            Packet[2] = 0x0E;
            Packet[3] = (byte)idCode;
            Packet[4] = objectId;
        }
    }
}
