/*
 * Modbus RTU reply parser built on DataProcessor. It sends each reply to a ModbusResponse object
 * chosen by the function code of the current request. OnRequest checks the request's CRC and picks
 * the parser from a table keyed by function code or alias. DoProcess then gathers chunks: into
 * Buffer while the reply length is still unknown, and into a Response array of fixed size once the
 * parser knows the length. It asks the parser after each chunk whether the reply is complete. It
 * also holds the standard Modbus CRC-16 routine that request builders use.
 */
using System;
using System.Collections.Generic;

namespace Es.Devices.Common.Protocols.Modbus
{
    public class Modbus : DataProcessor
    {
        #region Специальные константы для протокола Modbus

        /// <summary>
        /// Максимальная длина в байтах, которую можно передать за одну
        /// транзакцию (при стандартной реализации Modbus)
        /// </summary>
        public const int MAX_BYTES_MODBUS = 246;
        
        public const int MNEMO_LEN = 12288;

        /// <summary>
        /// Максимальное количество регистров, которое можно считать
        /// или записать в устройство за один сеанс связи (при
        /// стандартной реализации Modbus)
        /// </summary>
        public const int MAX_REG_MODBUS = 123;

        #endregion

        /// <summary>
        /// Function code or alias mapped to the parser for that reply. An alias points to the same
        /// parser object as its command, so both share that parser's Request, Data and
        /// ExpectedLength.
        /// </summary>
        private Dictionary<byte, ModbusResponse> _responses;
        private ModbusResponse _response;

        public Modbus()
        {
            // Each parser is registered under its own code as an alias, so its Process also
            // accepts replies with that code. Codes 0x05 and 0x06 get separate instances of the
            // same parser type.
            _responses = new Dictionary<byte, ModbusResponse>
                             {
                                 { 0x01, new ModbusReadCoilsResponse() },
                                 { 0x03, new ModbusReadRegistersResponse() },
                                 { 0x05, new ModbusWriteSingleCoilOrRegisterResponse() },
                                 { 0x06, new ModbusWriteSingleCoilOrRegisterResponse() },
                                 { 0x10, new ModbusWriteMultipleRegistersResponse() },
                                 { 0x14, new ModbusGenericReadResponse() },
                                 { 0x2b, new ModbusReadDeviceIdResponse() }
                             };
            foreach (var kvp in _responses)
            {
                var command = kvp.Key;
                kvp.Value.AddAlias(command);
            }
        }

        /// <summary>
        /// Lets another function code reuse an existing parser. Example: AddCommandAlias(0x41,
        /// 0x03) sends requests with code 0x41 to the register-read parser, and that parser then
        /// accepts replies coded 0x41 or 0x03. Zero, an alias that is already used, or an unknown
        /// command throw ArgumentException.
        /// </summary>
        public void AddCommandAlias(byte alias, byte command)
        {
            if (alias == 0) { throw new ArgumentException("Invalid alias"); }
            if (_responses.ContainsKey(alias)) { throw new ArgumentException("Cannot replace a response that has already been added"); }
            if (!_responses.ContainsKey(command)) { throw new ArgumentException("Unknown command"); }
            _responses[command].AddAlias(alias);
            _responses[alias] = _responses[command];
        }

        /// <summary>
        /// Unlike the constructor, this does not add the code as an alias. The parser then matches
        /// the reply code only against Request[1].
        /// </summary>
        public void RegisterResponse(byte command, ModbusResponse response)
        {
            if (command == 0) { throw new ArgumentException("Invalid command value"); }
            if (_responses.ContainsKey(command)) { throw new ArgumentException("Cannot replace a response that has already been registered"); }
            if (response == null) { throw new ArgumentNullException("response"); }
            _responses[command] = response;
        }

        /// <summary>
        /// The base call throws on null before request.Length is read here. A Modbus packet that
        /// ends with its own CRC gives a CRC of zero when the whole packet is checked, which is the
        /// validity test used. request[1] is the function code and chooses the parser.
        /// </summary>
        public override void OnRequest(byte[] request)
        {
            base.OnRequest(request);
            if (Crc(request, 0, request.Length) != 0) { throw new ArgumentException("Request must be a valid Modbus packet"); }
            if (!_responses.ContainsKey(request[1])) { throw new ArgumentException("Unknown command"); }
            _response = _responses[request[1]];
            // Setting Request makes the parser clear Data and recompute ExpectedLength for this
            // request.
            _response.Request = Request;
        }

        protected override DataProcessResult DoProcess(byte[] bytes)
        {
            if (_response == null)
            {
                throw new InvalidOperationException("OnRequest must be called first");
            }
            if (bytes.Length == 0)
            {
                return DataProcessResult.None;
            }
            // First chunk. If the parser still reports length 0, the chunk is held in Buffer.
            // Otherwise Response is allocated at the known length and the call repeats itself, so
            // the copy branch below stores this chunk.
            if (Response == null && Buffer == null)
            {
                var result = _response.Process(bytes, bytes.Length);
                if (_response.ExpectedLength == 0)
                {
                    Buffer = bytes;
                }
                else
                {
                    ResponseLength = _response.ExpectedLength;
                    Response = new byte[ResponseLength];
                    result = DoProcess(bytes);
                }
                return result;
            }
            // Joins the held bytes with the new chunk and starts over through Process. The joined
            // bytes are therefore logged again as one entry and go back through the first-chunk
            // branch.
            if (Response == null && Buffer != null)
            {
                var buffer = new byte[Buffer.Length + bytes.Length];
                Buffer.CopyTo(buffer, 0);
                bytes.CopyTo(buffer, Buffer.Length);
                Buffer = null;
                return Process(buffer);
            }
            // Bytes beyond ResponseLength are dropped. Example: ResponseLength 7, ReceivedLength 5
            // and a 4-byte chunk copy only 2 bytes.
            var length = Math.Min(bytes.Length, ResponseLength - ReceivedLength);
            Array.Copy(bytes, 0, Response, ReceivedLength, length);
            ReceivedLength += length;
            // The parser always sees the full-size Response array, with ReceivedLength as the
            // count of valid bytes.
            var responseResult = _response.Process(Response, ReceivedLength);
            // Data and CrcCheck are set only when the parser reports Full or Exception. For Part
            // or Fail they keep their previous values.
            if (responseResult == DataProcessResult.Full || responseResult == DataProcessResult.Exception)
            {
                Data = _response.Data;
                Check(Response);
            }
            return responseResult;
        }

        /// <summary>
        /// Compares the CRC computed over all bytes except the last two with those two bytes, read
        /// through BitConverter.ToUInt16.
        /// </summary>
        private void Check(byte[] bytes)
        {
            var crcIndex = bytes.Length - 2;
            CrcCheck = BitConverter.ToUInt16(bytes, crcIndex) == Crc(bytes, 0, crcIndex);
        }

        #region Статические методы

        /// <summary>
        /// Вычисление контрольной суммы
        /// </summary>
        /// <param name="buffer">Буфер, на основании которого необходимо оценивать CRC</param>
        /// <returns>Контрольная сумма</returns>
        public static ushort Crc(byte[] buffer)
        {
            return Crc(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Вычисление контрольной суммы
        /// </summary>
        public static ushort Crc(byte[] buffer, int startIndex, int count)
        {
            // Modbus CRC-16. It starts at 0xFFFF and works through each byte least significant bit
            // first, using the reflected polynomial 0xA001. When count is zero the result stays
            // 0xFFFF.
            var result = 0xFFFF;
            for (var i = startIndex; i < startIndex + count; i++)
            {
                result ^= buffer[i];
                for (var j = 0; j < 8; j++)
                {
                    var first = (result & 0x0001) > 0;
                    result >>= 1;
                    if (first)
                        result ^= 0xA001;
                }
            }
            return (ushort)result;
        }
        #endregion
    }
}
