/*
 * Holds serial port settings and checks them. IsValid requires a non-empty port name starting with
 * COM in any letter case and a positive baud rate; Parity is not checked. ToString gives, for
 * example, COM3:9600,None.
 */
using System;
using System.IO.Ports;
using SolvoZa;

namespace Es.Devices.Common.Serial
{
    public class SerialConnection : IValidatable
    {
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public Parity Parity { get; set; }

        public virtual bool IsValid()
        {
            bool result = true;

            result &= (!string.IsNullOrEmpty(PortName) && PortName.StartsWith("COM", StringComparison.InvariantCultureIgnoreCase));
            result &= (BaudRate > 0);

            return result;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1},{2}", PortName, BaudRate, Parity);
        }
    }
}
