/*
 * Base exception for protocol errors. ModbusException derives from it and replaces Message.
 */
using System;

namespace Es.Devices.Common.Protocols
{
    public class ProtocolException : Exception
    {
        public ProtocolException()
        {
        }

        public ProtocolException(string message) : base(message)
        {
        }
    }
}
