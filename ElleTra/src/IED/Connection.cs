using System;
using System.Net;

namespace IED
{
    /// <summary>
    /// Представляет настройки подключения
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// Адрес устройства
        /// </summary>
        public Byte Address { get; set; }

        /// <summary>
        /// Скорость подключения
        /// </summary>
        public Int32 BaudRate { get; set; }

        /// <summary>
        /// Порт подключения
        /// </summary>
        public Int32 Port { get; set; }

        /// <summary>
        /// IP-адрес подключения
        /// </summary>
        public IPAddress IPAddress { get; set; }

        /// <summary>
        /// Протокол
        /// </summary>
        public Protocol Protocol { get; private set; }

        /// <summary>
        /// Создает объект с заданными свойствами
        /// </summary>
        /// <param name="protocol">Протокол</param>
        /// <param name="baudRate">Скорость соединения</param>
        /// <param name="address">Адрес устройства</param>
        /// <param name="ipAddress">IP-адрес</param>
        /// <param name="port">Порт</param>
        public Connection(Protocol protocol, int baudRate, byte address, IPAddress ipAddress, int port)
        {
            // Protocol has a private setter, so it is fixed once built; the other properties may
            // still change later. Arguments are stored unchecked, including a null ipAddress.
            this.Protocol = protocol;
            this.BaudRate = baudRate;
            this.Address = address;
            this.IPAddress = ipAddress;
            this.Port = port;
        }

        /// <summary>
        /// Создает объект с заданными свойствами
        /// </summary>
        /// <param name="protocol">Протокол</param>
        /// <param name="baudRate">Скорость соединения</param>
        /// <param name="address">Адрес устройства</param>
        public Connection(Protocol protocol, int baudRate, byte address)
        {
            // IPAddress stays null and Port stays 0 with this constructor, so code reading them
            // must allow for an object built without network settings.
            this.Protocol = protocol;
            this.BaudRate = baudRate;
            this.Address = address;
        }

    }
}
