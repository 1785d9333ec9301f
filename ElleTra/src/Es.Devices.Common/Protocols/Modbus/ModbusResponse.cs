/*
 * Reply parser for one Modbus function. Setting Request computes ExpectedLength from the request.
 * Process is then called with the bytes received so far and returns Fail, Part, Exception or Full.
 * When the length depends on the reply, GetExpectedLength returns 0 and GetActualLength works it
 * out from the received bytes. On Full, Data holds the bytes between the three header bytes and
 * the two CRC bytes.
 */
using System;
using System.Collections.Generic;

namespace Es.Devices.Common.Protocols.Modbus
{
    public abstract class ModbusResponse
    {
        private byte[] _request;
        protected List<int> _aliases;

        protected ModbusResponse()
        {
            _aliases = new List<int>();
        }

        /// <summary>
        /// Получить данные
        /// </summary>
        public byte[] Data { get; protected set; }

        /// <summary>
        /// Zero means the length is not known yet.
        /// </summary>
        public int ExpectedLength { get; private set; }
                
        /// <summary>
        /// Запрос
        /// </summary>
        public virtual byte[] Request
        {
            get { return _request; }
            set
            {
                _request = value;
                Data = null;
                ExpectedLength = GetExpectedLength();
            }
        }

        protected abstract int GetExpectedLength();

        /// <summary>
        /// Default for fixed-length replies.
        /// </summary>
        protected virtual int GetActualLength(byte[] bytes)
        {
            return ExpectedLength;
        }
        
        internal void AddAlias(byte alias)
        {
            _aliases.Add(alias);
        }

        /// <summary>
        /// Обработать данные
        /// </summary>
        /// <param name="bytes">Принятые байты</param>
        public virtual DataProcessResult Process(byte[] bytes, int length)
        {
            // Data points at the raw input until a Full result replaces it. ExpectedLength is
            // worked out only while it is still 0, and then stays fixed for the rest of this
            // request.
            Data = bytes;
            if (ExpectedLength == 0)
            {
                ExpectedLength = GetActualLength(bytes);
            }
            // A request address of 0 accepts a reply from any address.
            if ((Request[0] > 0) && (bytes[0] != Request[0]))
            {
                return DataProcessResult.Fail;
            }
            if (bytes.Length < 2)
            {
                return DataProcessResult.Part;
            }
            // The 0x80 error bit is masked off, and any registered alias is accepted as well as
            // the request's own code.
            if (((bytes[1] & 0x7f) != Request[1]) && !_aliases.Contains(bytes[1] & 0x7f))
            {
                return DataProcessResult.Fail;
            }
            // An error reply counts only when exactly five bytes (address, function, error code,
            // CRC) are valid.
            if (((bytes[1] & 0x80) > 0) && (length == 5))
            {
                return DataProcessResult.Exception;
            }
            if ((ExpectedLength == 0) || (length < ExpectedLength))
            {
                return DataProcessResult.Part;
            }
            // Example: a 25-byte reply for 10 registers gives 20 data bytes starting at index 3.
            // The size comes from bytes.Length, not from length.
            Data = new byte[bytes.Length - 5];
            Array.Copy(bytes, 3, Data, 0, Data.Length);
            return DataProcessResult.Full;
        }
    }
}
