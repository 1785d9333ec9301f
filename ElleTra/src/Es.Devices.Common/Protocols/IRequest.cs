/*
 * Outcome states for processing data, plus a request contract that serializes itself to bytes.
 */
using System;

namespace Es.Devices.Common.Protocols
{
    public enum DataProcessResult
    {
        None,
        Part,
        Full,
        Fail,
        Exception,
    }

    public interface IRequest
    {
        byte[] GetBytes();
    }
}
