/*
 * Exposes a SerialPort through ISerialPortAdapter by forwarding each explicitly implemented member
 * to the inherited SerialPort member of the same name. SerialProvider talks only to that
 * interface, so another adapter can be passed to its constructor in place of a real port. Because
 * the implementations are explicit, they are reachable only through an ISerialPortAdapter
 * reference.
 */
using System.IO.Ports;

namespace Es.Devices.Common.Serial
{
    public class SerialPortAdapter : SerialPort, ISerialPortAdapter
    {
        string ISerialPortAdapter.PortName
        {
            get { return PortName; }
            set { PortName = value; }
        }

        int ISerialPortAdapter.BaudRate
        {
            get { return BaudRate; }
            set { BaudRate = value; }
        }

        Parity ISerialPortAdapter.Parity
        {
            get { return Parity; }
            set { Parity = value; }
        }

        int ISerialPortAdapter.ReadTimeout
        {
            get { return ReadTimeout; }
            set { ReadTimeout = value; }
        }

        void ISerialPortAdapter.Open()
        {
            Open();
        }

        void ISerialPortAdapter.Close()
        {
            Close();
        }
        
        int ISerialPortAdapter.ReadByte()
        {
            return ReadByte();
        }

        int ISerialPortAdapter.Read(byte[] buffer, int offset, int count)
        {
            return Read(buffer, offset, count);
        }

        void ISerialPortAdapter.Write(byte[] buffer, int offset, int count)
        {
            Write(buffer, offset, count);
        }
    }
}
