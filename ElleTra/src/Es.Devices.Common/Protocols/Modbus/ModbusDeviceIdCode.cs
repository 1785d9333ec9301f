/*
 * Byte codes selecting a Modbus device identification category.
 */
namespace Es.Devices.Common.Protocols.Modbus
{
    public enum ModbusDeviceIdCode : byte
    {
        None = 0x00,
        Basic = 0x01,
        Regular = 0x02,
        Extended = 0x03,
        /// <summary>
        /// Implicitly 0x04, one past Extended.
        /// </summary>
        SpecificObject,
    }
}
