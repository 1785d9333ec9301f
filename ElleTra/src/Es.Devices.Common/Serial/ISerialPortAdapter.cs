using System;
using System.IO.Ports;

namespace Es.Devices.Common.Serial
{
    /// <summary>
    /// Serial port members behind an interface, so the port can be substituted.
    /// </summary>
    public interface ISerialPortAdapter : IDisposable
    {
        string PortName { get; set; }
        int BaudRate { get; set; }
        Parity Parity { get; set; }
        int ReadTimeout { get; set; }

        void Open();
        void Close();
        int ReadByte();
        int Read(byte[] buffer, int offset, int count);
        void Write(byte[] buffer, int offset, int count);
    }
}
