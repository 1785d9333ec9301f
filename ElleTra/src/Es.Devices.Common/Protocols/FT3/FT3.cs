using System;

namespace Es.Devices.Common.Protocols.FT3
{
    /// <summary>
    /// Frame layout: 0x05 0x64 header, then the length byte and data cut into 14-byte blocks, each
    /// followed by a 2-byte CRC. A short last block is followed by its CRC at once.
    /// </summary>
    public class FT3 : DataProcessor
    {
        public const byte HeaderByte1 = 0x05;
        public const byte HeaderByte2 = 0x64;
        public const byte ControlByte = 0x00;

        private static readonly DateTime Year2K = DateTime.Parse("01.01.2000 00:00:00");

        public const int HeaderLength = 2;
        public const int MetaDataLength = 4;

        public int DataBlocksCount { get; private set; }

        /// <summary>
        /// Rounds up to whole 14-byte blocks, e.g. 20 gives 2, 14 gives 1 and 0 gives 0.
        /// </summary>
        public static int GetDataBlocksCount(int length)
        {
            var result = length / 14;
            if ((length % 14) > 0)
            {
                result++;
            }
            return result;
        }

        /// <summary>
        /// Example: dataLength 11 gives a total of 15, which is one full block (16) and a 1-byte
        /// tail (1 + 2), so 2 + 16 + 3 = 21. Example: dataLength 5 gives 2 + 0 + 11 = 13, which is
        /// raised to 18.
        /// </summary>
        public static int GetPacketLength(int dataLength)
        {   
            // Общая длина данных
            var totalDataLength = dataLength + MetaDataLength;

            // Количество целых блоков
            var fullDataBlocksCount = totalDataLength / 14;

            // Количество байт в не целом блоке
            var length = totalDataLength % 14;

            // Длина заголовка
            var packetLength = HeaderLength;

            // Добавляем целые блоки
            packetLength += fullDataBlocksCount * 16;

            // Если остался хвост, то блок частично заполнен
            if (length > 0)
            {
                // The tail's bytes plus its own 2-byte CRC.
                packetLength += length + 2;
            }

            // Минимальная длина 18 байт
            return Math.Max(18, packetLength);
        }

        protected override DataProcessResult DoProcess(byte[] data)
        {
            var length = data.Length;

            // Если нечего обрабатывать
            if (length == 0)
            {
                return DataProcessResult.None;
            }

            // Если первый байт равен 0xFF, то удаляется 
            if (Response == null)
            {
                // A leading 0xFF is only stripped before a frame starts. A lone 0xFF returns None
                // and does not start a frame.
                if (data[0] == 0xFF)
                {
                    if (data.Length == 1) { return DataProcessResult.None; }
                    var buffer = new byte[data.Length - 1];
                    Array.Copy(data, 1, buffer, 0, buffer.Length);
                    data = buffer;
                    length = data.Length;
                }

                // Если данных меньше 3 и нет буфера, значит все данные в буфере
                if ((length < 3) || (Buffer != null))
                {
                    // Если нет начала буфера, то ошибка
                    if (Buffer == null)
                    {
                        if (data[0] == HeaderByte1)
                        {
                            Buffer = data;
                            return DataProcessResult.Part;
                        }
                        return DataProcessResult.Fail;
                    }
                    // Once a partial header is held, each later chunk is joined to it until the
                    // header and length byte (3 bytes) are present together.
                    var bufferAndData = new byte[Buffer.Length + length];
                    Buffer.CopyTo(bufferAndData, 0);
                    data.CopyTo(bufferAndData, Buffer.Length);

                    if (bufferAndData.Length < 3)
                    {
                        Buffer = bufferAndData;
                        return DataProcessResult.Part;
                    }

                    Buffer = null;
                    data = bufferAndData;
                    length = data.Length;
                }

                // A zero length byte is rejected like a bad header.
                if (data[0] == FT3.HeaderByte1 && data[1] == FT3.HeaderByte2 && data[2] > 0)
                {
                    // Считаем количество необходимых блоков, каждый блок либо 18, либо 16 байт, в зависимости от остатка
                    DataBlocksCount = GetDataBlocksCount(data[2]);

                    // Ответ - это 2 байта заголовка, данные, 2 байта контрольной суммы
                    ResponseLength = HeaderLength + data[2] + 2 * DataBlocksCount;
                    // Example: a length byte of 20 needs 2 blocks, so 2 + 20 + 4 = 26 bytes.
                    Response = new byte[ResponseLength];
                }
                else
                {
                    return DataProcessResult.Fail;
                }
            }

            // Если ответ уже есть или только что инициализирован
            if (Response != null)
            {
                // Если входящих данных еще меньше чем надо, то принимаем и ждем дальше
                if (length + ReceivedLength <= ResponseLength)
                {
                    Array.Copy(data, 0, Response, ReceivedLength, data.Length);
                    ReceivedLength += length;

                    // Если теперь ответ готов, то проверяем CRC блоки и возвращаем true
                    if (ReceivedLength == ResponseLength)
                    {
                        Check(Response);
                        return DataProcessResult.Full;
                    }
                    return DataProcessResult.Part;
                }

                // Если данных больше, то копируем только то, что нужно, остальное будет обработано в следующей итерации
                var remainingLength = ResponseLength - ReceivedLength;
                // Only the bytes that complete the frame are copied; the rest of the chunk is not
                // stored here.
                Array.Copy(data, 0, Response, ReceivedLength, remainingLength);

                Check(Response);
                return DataProcessResult.Full;
            }

            return DataProcessResult.None;
        }

        /// <summary>
        /// Расчет контрольных сумм
        /// </summary>
        /// <param name="bytes">Проверяемые байты</param>
        private void Check(byte[] bytes)
        {
            // Checks the blocks in order and stops at the first CRC mismatch. Data gets the
            // payload without the CRCs, or null if any block fails.
            var result = true;
            var startIndex = HeaderLength;
            var count = 14;

            // Контрольные суммы занимают 2 байта после каждых 14 байт
            Data = new byte[bytes.Length - startIndex - DataBlocksCount * 2];

            // Если последний блок короткий, то вторая контрольная сумма будет сразу после данных
            for (var i = 0; i < DataBlocksCount; i++)
            {
                // For a short last block, the CRC is the frame's final two bytes and count shrinks
                // to the bytes before it.
                var crcIndex = startIndex + 14;
                if (crcIndex >= ResponseLength)
                {
                    crcIndex = ResponseLength - 2;
                    count = crcIndex - startIndex;
                }

                // Полученное контрольное сумма
                var receivedCrc = BitConverter.ToUInt16(bytes, crcIndex);

                // Копируем данные из наборов во временный буфер
                for (var j = 0; j < count; j++) 
                { 
                    // CRCs are stripped, so block i lands at offset i * 14 in Data.
                    Data[i * 14 + j] = bytes[startIndex + j];
                }

                // Сравнение контрольных сумм
                if (receivedCrc != Crc(bytes, startIndex, count))
                {
                    result = false;
                    break;
                }

                // Сдвиг к началу следующего блока
                startIndex += 16;
            }

            // Если CRC не прошла, то данные в буфере недостоверны
            if (!result) { Data = null; }

            CrcCheck = result;
        }

        public static System.DateTime GetTime(int secondsSinceYear2K)
        {
            // A tick is 100 ns, so there are 10,000,000 per second; e.g. 86400 gives exactly one
            // day after Year2K.
            return new System.DateTime(Year2K.Ticks + secondsSinceYear2K * 10000000L);
        }

        /// <summary>
        /// Bitwise CRC fed most significant bit first, starting from 0. An empty range returns 0.
        /// </summary>
        public static ushort Crc(byte[] buffer, int startIndex, int length)
        {
            ushort result = 0;
            ushort swapped;
            for (var i = startIndex; i < length + startIndex; i++)
            {
                swapped = buffer[i];
                for (var j = 0; j < 8; j++)
                {
                    // Moves the current data bit (0x80) up to bit 15 before the test.
                    result ^= (ushort)((swapped & 0x80) * 0x100);
                    if ((result & 0x8000) == 0x8000)
                    {
                        result = (ushort)((result << 1) | 1);
                        result ^= 0x9eb2;
                    }
                    else
                    {
                        result <<= 1;
                    }

                    swapped <<= 1;
                }
            }
            // With n = 8 both shifts are 8, so the two bytes swap, e.g. 0x1234 becomes 0x3412.
            return RotateBitsLeft(result, 8);
        }

        private static ushort RotateBitsLeft(ushort x, short n)
        {
            return (ushort) ((x << n) | (x >> n));
        }        
    }
}
