namespace Es.Devices.Common.Protocols.Modbus
{
    /// <summary>
    /// Modbus function codes; 0x2B carries read device identification.
    /// </summary>
    public enum Command : byte
    {
        ReadHoldingRegisters = 0x03,
        PresetSingleRegister = 0x06,
        PresetMultipleRegisters = 0x10,
        EncapsulatedInterfaceTransport = 0x2B
    }

    /// <summary>
    /// Exception codes a device returns in place of data after a failed request.
    /// </summary>
    public enum ModbusExceptionErrorCode : byte
    {
        IllegalFunction = 0x01,
        IllegalDataAddress = 0x02,
        IllegalDataValue = 0x03,
        SlaveDeviceFailure = 0x04,
        Acknowledge = 0x05,
        SlaveDeviceBusy = 0x06,
        NegativeAcknowledge = 0x07,
        MemoryParityError = 0x08,
        GatewayPathUnavailable = 0x0A,
        GatewayTargetDeviceFailedToRespond = 0x0B
    }
}
