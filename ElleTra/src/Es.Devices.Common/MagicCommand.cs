/*
 * Single-byte command codes, with obsolete alternatives kept alongside, typed as byte values.
 */
using Es.Devices.Common.Protocols;

namespace Es.Devices.Common
{
    public enum MagicCommand : byte
    {
        SwitchToModbus = 0x01,
        SwitchToModbusAndLeaveParity = 0x81,
        SwitchToDefault = 0x02,
        ReadVersion = 0x03,
        Reset = 0x7F,

        /// <summary>
        /// Equal to ReadVersion's 0x03, so converting 0x03 back to a name is ambiguous.
        /// </summary>
        ObsoleteSwitchToModbusAndLeaveParity = 0x03,
        ObsoleteReset = 0xFF,
    }
}
