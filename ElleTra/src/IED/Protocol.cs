/*
 * Describes the serial protocols an indicator can use, FT3 and Modbus, each with its supported
 * baud rates. Two shared instances are created once and exposed through FT3, Modbus and Protocols.
 * The implicit conversion from ProtocolType looks a type up among them, and GetBaudRates merges
 * both rate lists into one.
 */
namespace IED
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using SolvoZa;

    public class Protocol
    {
        /// <summary>
        /// These lists must stay declared above ft3 and modbus, because static initializers run in
        /// text order. If they were moved below, both protocols would be built with null rate
        /// lists.
        /// </summary>
        private static ReadOnlyCollection<int> FT3BaudRates =
                new ReadOnlyCollection<int>(new[] { 38400, 19200, 9600 });
        private static ReadOnlyCollection<int> ModbusBaudRates =
            new ReadOnlyCollection<int>(new[] { 57600, 38400, 19200, 9600 });

        private static Protocol ft3 = new Protocol(ProtocolType.FT3, FT3BaudRates);
        private static Protocol modbus = new Protocol(ProtocolType.Modbus, ModbusBaudRates);
        private static ReadOnlyCollection<Protocol> protocols =
            new ReadOnlyCollection<Protocol>(new[] { ft3, modbus });

        public static Protocol FT3
        {
            get
            {
                return ft3;
            }
        }

        public static Protocol Modbus
        {
            get
            {
                return modbus;
            }
        }

        public static ReadOnlyCollection<Protocol> Protocols
        {
            get
            {
                return protocols;
            }
        }

        /// <summary>
        /// Starts from the FT3 rates and appends the Modbus rates not already present, giving
        /// 38400, 19200, 9600, 57600 before the sort. The final order is set by Int32Comparer with
        /// false.
        /// </summary>
        public static int[] GetBaudRates()
        {
            List<int> result = new List<int>(FT3.BaudRates);
            foreach (var baudrate in Modbus.BaudRates)
            {
                if (!result.Contains(baudrate))
                {
                    result.Add(baudrate);
                }
            }
            result.Sort(new Int32Comparer(false));
            return result.ToArray();
        }

        /// <summary>
        /// The name defaults to the enum name, and every protocol is marked as a serial connection.
        /// </summary>
        public Protocol(ProtocolType type, IList<int> baudRates)
        {
            this.Name = type.ToString();
            this.Type = type;
            this.BaudRates = baudRates;
            this.ConnectionType = ConnectionType.Serial;
        }

        public Protocol(string name, ProtocolType type, IList<int> baudRates)
            : this(type, baudRates)
        {
            this.Name = name;
        }

        public string Name
        {
            get;
            private set;
        }

        public IList<int> BaudRates
        {
            get;
            private set;
        }

        public ProtocolType Type
        {
            get;
            private set;
        }

        public ConnectionType ConnectionType
        {
            get;
            private set;
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Returns the shared FT3 or Modbus instance whose type matches, so each conversion yields
        /// the same object. Any other type value gives null.
        /// </summary>
        public static implicit operator Protocol(ProtocolType type)
        {
            for (int i = 0; i < Protocols.Count; i++)
            {
                if (Protocols[i].Type == type)
                {
                    return Protocols[i];
                }
            }
            return null;
        }
    }
}
