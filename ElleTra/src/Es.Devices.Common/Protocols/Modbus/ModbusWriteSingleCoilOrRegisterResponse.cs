using System;

namespace Es.Devices.Common.Protocols.Modbus
{
    /// <summary>
    /// The reply is an 8-byte echo of the request: address, command, register, value, CRC.
    /// </summary>
    public class ModbusWriteSingleCoilOrRegisterResponse : ModbusResponse
    {
        protected override int GetExpectedLength()
        {
            return 8;
        }

        public override DataProcessResult Process(byte[] bytes, int length)
        {
            // Получить результат базового класса
            var result = base.Process(bytes, length);

            // Если результат провальный или содержит исключение, то провал
            if ((result == DataProcessResult.Fail) || (result == DataProcessResult.Exception))
            {
                return result;
            }

            // Если не провал, то проверяем ответ - первые 6 байт должны совпадать с запросом           
            for (var i = 2; i < length - 2; i++)
            {
                // The last two bytes received so far are skipped as possible CRC. With a full
                // frame, bytes 2 to 5 are compared.
                if (bytes[i] != Request[i])
                {
                    return DataProcessResult.Fail;
                }
            }

            // Если не проверяет или их менее 8, то ждем следующую порцию
            if (length < ExpectedLength)
            {
                return DataProcessResult.Part;
            }

            // Скопировать
            Data = new byte[bytes.Length - 4];
            // From the 8-byte frame this keeps 4 bytes: the register address and the value.
            Array.Copy(bytes, 2, Data, 0, Data.Length);

            // Все окей
            return DataProcessResult.Full;
        }
    }
}
