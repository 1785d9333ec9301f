/*
 * Works out the reply length by walking the object list. Byte 7 holds the object count. Each
 * object is an id byte, a length byte and that many value bytes.
 */
namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusReadDeviceIdResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            return 0;
        }

        protected override int GetActualLength(byte[] bytes)
        {
            if (bytes.Length < 8)
            {
                return 0;
            }
            const int STRING_LENGTH_OFFSET = 9;
            var index = STRING_LENGTH_OFFSET;
            var objectIndex = 0;
            var objectCount = bytes[7];
            // Example: one 3-byte object takes index from 9 to 14 and gives 15, which is ten
            // header bytes, three value bytes and two CRC bytes. The result is 0 until the length
            // byte of every object has arrived.
            while (objectIndex < objectCount && bytes.Length > index + 1)
            {
                index += bytes[index];
                index += 2;
                objectIndex++;
            }
            return objectCount == objectIndex
                                    ? index + 1
                                    : 0;
        }
    }
}
