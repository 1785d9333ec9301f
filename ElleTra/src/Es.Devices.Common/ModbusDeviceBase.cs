/*
 * Layers Modbus request and reply handling on DeviceBase, using a Modbus processor when none is
 * given. Register reads and writes first validate the address. They then loop over chunks no
 * larger than the per-request limits, moving the register address forward by the number of words
 * each chunk covered. Each chunk goes through SendRequestAndReadReply, which sends the request,
 * waits 10 ms and reads the reply. A reply is read as a fixed 5-byte header and then, if the
 * processor needs more, the rest of ResponseLength. A serial provider's SkipArtifacts is switched
 * on for the header and off for the body. Separate paths send raw packets through SendMagicPacket
 * and read device identification objects.
 */
using System;
using System.Collections.Generic;

using Es.Devices.Common.Protocols;
using Es.Devices.Common.Protocols.Modbus;

namespace Es.Devices.Common
{
	public abstract class ModbusDeviceBase : DeviceBase
	{
		/// <summary>
		/// Every reply read starts with this many bytes. The body read is ResponseLength minus
		/// this, and identification objects start at HeaderLength - 1 = 4.
		/// </summary>
		private const Int32 HeaderLength = 5;

		/// <summary>
		/// Per-request caps: a single read asks for at most 125 registers and a single write sends
		/// at most 123.
		/// </summary>
		private const UInt16 ReadHoldingRegistersMaxCount = 125;
		private const UInt16 WriteMultipleRegistersMaxCount = 123;

		public Byte Address
		{
			get;
			set;
		}

		protected ModbusDeviceBase(IProvider provider)
			: this(provider, new Modbus())
		{
		}

		protected ModbusDeviceBase(IProvider provider, DataProcessor processor)
			: base(provider, processor)
		{
			// Command bytes 0x64 and 0x65 are used by ReadSpecialRegisters and
			// WriteSpecialRegisters. They are registered as aliases of the standard read and write
			// commands only when the processor is a Modbus instance; any other processor gets no
			// alias.
			Modbus modbus = processor as Modbus;

			if (modbus != null)
			{
				modbus.AddCommandAlias((Byte)0x64, (Byte)Command.ReadHoldingRegisters);
				modbus.AddCommandAlias((Byte)0x65, (Byte)Command.PresetMultipleRegisters);
			}
		}

		protected virtual void SendMagicPacket(UInt32 deviceId, MagicCommand command)
		{
			SendMagicPacket(deviceId, command, false);
		}

		protected virtual void SendMagicPacket(UInt32 deviceId, MagicCommand command, Boolean addFillerBytes)
		{
			Int32 index = 0;

			// The 10 header bytes, 4 id bytes, the address and the command fill the 16-byte buffer
			// exactly.
			Byte[] bytes = new Byte[16];

			Byte[] header = new Byte[] { 0x9E, 0x0B, 0xA7, 0x9C, 0x53, 0xB0, 0xA2, 0x30, 0x4C, 0x8C };

			header.CopyTo(bytes, index);
			index += header.Length;

			// The id is laid out in BitConverter's platform byte order.
			BitConverter.GetBytes(deviceId).CopyTo(bytes, index);
			index += 4;

			bytes[index++] = Address;
			bytes[index++] = (Byte)command;

			if (addFillerBytes)
				bytes = GetPacketWithFillerBytes(bytes);

			// Write bypasses SendRequest, so no reply is read, the processor is not notified and
			// no 10 ms wait follows.
			Write(bytes);
		}

		/// <summary>
		/// Puts 0xFF between consecutive bytes but not after the last one. For example, {A, B, C}
		/// becomes {A, FF, B, FF, C}, and a 16-byte packet becomes 31 bytes.
		/// </summary>
		private Byte[] GetPacketWithFillerBytes(byte[] packet)
		{
			Byte[] bytes = new Byte[(packet.Length * 2) - 1];

			for (Int32 i = 0; i < packet.Length; i++)
			{
				bytes[i * 2] = packet[i];

				if (i < packet.Length - 1)
					bytes[i * 2 + 1] = 0xFF;
			}

			return bytes;
		}

		protected Byte[] ReadSpecialRegisters(Int32 address, Int32 count)
		{
			return ReadHoldingRegisters(address, count, (Byte)0x64);
		}

		protected Byte[] ReadHoldingRegisters(Int32 address, Int32 count)
		{
			return ReadHoldingRegisters(address, count, (Byte)Command.ReadHoldingRegisters);
		}

		protected Byte[] ReadHoldingRegisters(Int32 address, Int32 count, Command command)
		{
			return ReadHoldingRegisters(address, count, (Byte)command);
		}

		protected Byte[] ReadHoldingRegisters(Int32 address, Int32 count, Byte command)
		{
			if (address < 0 || address > 65535)
				throw new ArgumentOutOfRangeException("Address must be specified in range between 0 and 65535");

			if (count < 0 || count > 65535)
				throw new ArgumentOutOfRangeException("Register count must be specified in range between 0 and 65535");

			// Example: count 300 gives 600 bytes, read as 125, 125 and 50 registers at address,
			// address+125 and address+250. A count of 0 returns an empty array without sending
			// anything.
			Int32 totalLength = count * 2;
			Int32 readLength = 0;

			Byte[] bytes = new Byte[totalLength];

			while (readLength < totalLength)
			{
				Int32 chunkLength = ReadChunk(address, command, bytes, readLength);

				readLength += chunkLength;
				// Each register is two bytes, so the address advances by chunkLength / 2.
				address += chunkLength / 2;
			}

			return bytes;
		}

		/// <exception cref="ArgumentException"></exception>
		/// <exception cref="ProviderException"></exception>
		/// <exception cref="ProtocolException"></exception>
		protected virtual Int32 ReadChunk(Int32 address, Byte command, Byte[] bytes, Int32 readLength)
		{
			IRequest request;

			// Asks for the registers still missing, capped by GetRegisterCount at 125. The reply
			// is copied into bytes at readLength, and the returned length assumes the reply held
			// wordCount * 2 bytes.
			Int32 wordCount = GetRegisterCount((bytes.Length - readLength) / 2, ReadHoldingRegistersMaxCount);
			Int32 chunkLength = wordCount * 2;

			request = new ModbusRequest(Address, command, (UInt16)address, (UInt16)wordCount);

			SendRequestAndReadReply(request).CopyTo(bytes, readLength);

			return chunkLength;
		}

		protected void WriteSpecialRegisters(Int32 address, Byte[] values)
		{
			WriteMultipleRegisters(address, values, (Byte)0x65);
		}

		protected void WriteMultipleRegisters(Int32 address, Byte[] values)
		{
			WriteMultipleRegisters(address, values, (Byte)Command.PresetMultipleRegisters);	
		}

		protected void WriteMultipleRegisters(Int32 address, Byte[] values, Command command)
		{
			WriteMultipleRegisters(address, values, (Byte)command);	
		}

		protected void WriteMultipleRegisters(Int32 address, Byte[] values, Byte command)
		{
			if (address < 0 || address > 65535)
				throw new ArgumentOutOfRangeException("Address must be specified in range between 0 and 65535");

			// Each register takes two bytes, so an odd length is rejected before anything is sent.
			if (values.Length % 2 > 0)
				throw new ArgumentOutOfRangeException("Values array must contain even number of elements");

			if (values.Length > 65535 * 2)
				throw new ArgumentOutOfRangeException("Values length must not exeed 131070");

			Int32 writtenLength = 0;

			// Example: 250 bytes (125 registers) are sent as 123 registers at address and then 2
			// at address+123. An empty array sends nothing.
			while (writtenLength < values.Length)
			{
				Int32 chunkLength = WriteChunk(address, command, values, writtenLength);

				writtenLength += chunkLength;
				address += chunkLength / 2;
			}
		}

		/// <exception cref="ProtocolException"></exception>
		/// <exception cref="ProviderException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ArgumentOutOfRangeException"></exception>
		/// <exception cref="ModbusException"></exception>
		protected virtual Int32 WriteChunk(Int32 address, Byte command, Byte[] bytes, Int32 writtenLength)
		{
			IRequest request;

			Int32 length = GetRegisterCount((bytes.Length - writtenLength) / 2,
				WriteMultipleRegistersMaxCount) * 2;

			Byte[] values = new Byte[length];

			// Only this chunk's slice is copied into the request; the reply content is not used.
			Array.Copy(bytes, writtenLength, values, 0, length);

			request = new ModbusWriteMultipleRegistersRequest(Address, command, (UInt16)address, values);

			SendRequestAndReadReply(request);

			return length;
		}

		protected void WriteRegistersOneByOne(Int32 address, Byte[] values)
		{
			if (address < 0 || address > 65535)
				throw new ArgumentOutOfRangeException("Address must be specified in range between 0 and 65535");

			if (values.Length > 65535 * 2)
				throw new ArgumentOutOfRangeException("Values length must not exeed 131070");

			// Splits values into 16-bit words in platform byte order and sends one
			// PresetSingleRegister request per word, at address, address+1 and so on.
			foreach (UInt16 value in GetRegisterValues(values))
				WriteSingleRegister(address++, value);
		}

		protected void WriteSingleRegister(Int32 address, UInt16 value)
		{
			if (address < 0 || address > 65535)
				throw new ArgumentOutOfRangeException("Address must be specified in range between 0 and 65535");

			SendRequestAndReadReply(new ModbusRequest(Address, (Byte)Command.PresetSingleRegister, (UInt16)address, value));
		}

		private IEnumerable<UInt16> GetRegisterValues(Byte[] bytes)
		{
			for (Int32 i = 0; i < bytes.Length; i += 2)
				yield return BitConverter.ToUInt16(bytes, i);
		}

		/// <summary>
		/// Subclasses can override this to use fewer registers per request than the protocol caps.
		/// </summary>
		protected virtual Int32 GetRegisterCount(Int32 remaining, Int32 maximum)
		{
			return Math.Min(remaining, maximum);
		}

		protected override void SendRequest(byte[] request)
		{
			// Every request, including the identification request, is followed by a 10 ms pause
			// unless SkipTimeouts is set.
			base.SendRequest(request);

			Wait(10);
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ModbusException"></exception>
		/// <exception cref="ProtocolException"></exception>
		/// <exception cref="ProviderException"></exception>
		protected Byte[] SendRequestAndReadReply(IRequest request)
		{
			SendRequest(request);

			return ReadAndProcessPacket();
		}

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ModbusException"></exception>
		/// <exception cref="ProtocolException"></exception>
		/// <exception cref="ProviderException"></exception>
		protected Byte[] SendRequestAndReadReplyTouch(IRequest request)
		{
			// Works like SendRequestAndReadReply, except that any failure other than a
			// TimeoutException while reading or decoding the reply yields an empty array.
			SendRequest(request);

			try
			{
				return ReadAndProcessPacket();
			}
			catch (Exception e) when (!(e is TimeoutException)) // a device that stopped replying is reported
			{/* ignore */}

			return new byte[] { };
		}

        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="ProviderException"></exception>
        /// <exception cref="ProtocolException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        /// <exception cref="ModbusException"></exception>
        protected virtual ModbusDeviceId ReadDeviceIdentification(ModbusDeviceIdCode idCode)
        {
            ModbusReadDeviceIdRequest request = new ModbusReadDeviceIdRequest(Address, (Byte)Command.EncapsulatedInterfaceTransport, idCode);
            SendRequest(request);

            DataProcessResult result;

            // Only the first byte is read with SkipArtifacts on. The reply is then read one byte
            // at a time until the processor stops reporting Part, so its length need not be known
            // in advance.
            SetSerialProviderSkipArtifacts(true);

            try
            {
                result = Process(Read(1));
            }
            finally
            {
                SetSerialProviderSkipArtifacts(false);
            }

            while (result == DataProcessResult.Part)
                result = Process(Read(1));

            EnsureFull(result);
            
            Wait(10);

            // Identification objects start four bytes into the processor's Data.
            return GetModbusDeviceId(_processor.Data, HeaderLength - 1);
		}

        /// <exception cref="ArgumentNullException"></exception>
        protected ModbusDeviceId GetModbusDeviceId(Byte[] bytes, Int32 index)
		{
            Int32 length;

            // The layout from index is a count byte, then for each object a key byte, a length
            // byte and that many text bytes. The byte after the count is read without advancing
            // and passed to the constructor, then read again as the first key. Example: {2, 1, 2,
            // 'A', 'B', 3, 1, 'C'} at index 0 gives key 1 with "AB" and key 3 with "C".
            Byte objectCount = bytes[index++];
            Byte lastKey = bytes[index];

            ModbusDeviceId deviceId = new ModbusDeviceId(objectCount, lastKey);

			for (Int32 i = 0; i < objectCount; i++)
			{
                lastKey = bytes[index++];
                length = bytes[index++];

				// Each value is decoded with code page 1251.
				deviceId[lastKey] = System.Text.Encoding.GetEncoding(1251).GetString(bytes, index, length);

                index += length;
			}

            return deviceId;
		}

		/// <exception cref="ProviderException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="ModbusException"></exception>
		/// <exception cref="ProtocolException"></exception>
		protected Byte[] ReadAndProcessPacket()
		{
			Byte[] header;
			DataProcessResult result;

			// The header is read with SkipArtifacts on, and the flag is left on when this method
			// returns.
			SetSerialProviderSkipArtifacts(true);

			header = Read(HeaderLength);
			result = Process(header);
			
			// A Modbus exception reply is raised from the 5 header bytes alone, without reading
			// further.
			if (result == DataProcessResult.Exception)
				throw new ModbusException(header);

			// Full here means the whole reply fit in the header. Otherwise the remaining bytes are
			// read; for example, ResponseLength 9 reads 4 more.
			if (result != DataProcessResult.Full)
				EnsureFull(ReadAndProcessBody());

			Wait(10);

			return _processor.Data;
		}

		/// <exception cref="ProviderException"></exception>
		/// <exception cref="ProtocolException"></exception>
		/// <exception cref="ArgumentNullException"></exception>
		private DataProcessResult ReadAndProcessBody()
		{
			DataProcessResult result = DataProcessResult.None;

			SetSerialProviderSkipArtifacts(false);

			try
			{
				// ResponseLength is read after the header has been processed. The finally block
				// turns skipping back on even if the read throws.
				result = Process(Read(_processor.ResponseLength - HeaderLength));
			}
			finally
			{
				SetSerialProviderSkipArtifacts(true);
			}

			return result;
		}

		private void SetSerialProviderSkipArtifacts(Boolean value)
		{
			// Only a SerialProvider has SkipArtifacts; for any other provider this does nothing.
			Serial.SerialProvider serialProvider = _provider as Serial.SerialProvider;

			if (serialProvider != null)
				serialProvider.SkipArtifacts = value;
		}
	}
}
