/*
 * Three device actions: connecting, and reading or writing configuration.
 */
namespace ElleTra
{
    public enum DeviceActionType
    {
        Connect,
        ReadConfiguration,
        WriteConfiguration,
    }
}
