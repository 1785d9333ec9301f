/*
 * Tests Modbus RTU framing in ModbusDeviceBase against RegisterProvider. Write builds a complete
 * reply for each request and queues it. Read takes exactly the requested bytes from that queue, so
 * request and reply stay paired through the shared queue. RegisterDevice exposes
 * ReadHoldingRegisters and does nothing at identification. A further test checks length fields in
 * request and response classes and ByteWriter's byte order.
 */
using System;
using System.Collections.Generic;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Modbus;
using Xunit;

namespace ElleTra.Tests
{
    /// <summary>A Modbus RTU slave in memory: FC3 reads of registers whose value is their address.</summary>
    class RegisterProvider : IProvider
    {
        /// <summary>
        /// Write fills this queue and Read drains it; bytes that Read doesn't take stay for the
        /// next read.
        /// </summary>
        readonly Queue<byte> _reply = new Queue<byte>();
        public List<int> RequestedCounts = new List<int>();
        public bool CorruptCrc;
        public byte ExceptionCode;

        public void Open() { }
        public void Close() { }
        public void Dispose() { }

        public byte[] Read(int count)
        {
            // Asking for more bytes than are queued behaves like a serial timeout.
            if (_reply.Count < count) throw new TimeoutException();
            var bytes = new byte[count];
            for (int i = 0; i < count; i++) bytes[i] = _reply.Dequeue();
            return bytes;
        }

        public void Write(byte[] request)
        {
            // The reply echoes the slave address and function code from the request.
            var reply = new List<byte> { request[0], request[1] };
            if (ExceptionCode != 0)
            {
                // An exception reply sets the top bit of the function code (3 becomes 0x83) and
                // carries the code as its only data byte.
                reply[1] |= 0x80;
                reply.Add(ExceptionCode);
            }
            else
            {
                // Address and count are big-endian. Each register's value is its own address, so
                // address 0x1000 with count 2 yields 10 00 10 01.
                int address = request[2] << 8 | request[3], count = request[4] << 8 | request[5];
                RequestedCounts.Add(count);
                // The byte count fits in one byte only up to 127 registers, which the 125-register
                // chunks stay within.
                reply.Add((byte)(count * 2));
                for (int i = 0; i < count; i++) reply.AddRange(new[] { (byte)((address + i) >> 8), (byte)(address + i) });
            }
            ushort crc = Modbus.Crc(reply.ToArray());
            // The CRC goes low byte first. CorruptCrc flips only the low byte, which is enough to
            // fail the check.
            reply.Add((byte)(CorruptCrc ? ~crc : crc));
            reply.Add((byte)(crc >> 8));
            foreach (var b in reply) _reply.Enqueue(b);
        }
    }

    class RegisterDevice : ModbusDeviceBase
    {
        public RegisterDevice(IProvider provider) : base(provider) { SkipTimeouts = true; }
        /// <summary>
        /// Empty, so building the device sends no request and every queued reply belongs to the
        /// test's read.
        /// </summary>
        protected override void ReadIdentifier() { }
        public byte[] Read(int address, int count) => ReadHoldingRegisters(address, count);
    }

    public class ModbusFramingTests
    {
        [Fact]
        public void ReadsRegistersInChunksOfAtMost125()
        {
            var provider = new RegisterProvider();
            byte[] data = new RegisterDevice(provider).Read(0x1000, 300);

            // 300 registers split as 125 + 125 + 50, the most an FC3 request may ask for each
            // time.
            Assert.Equal(new[] { 125, 125, 50 }, provider.RequestedCounts);
            Assert.Equal(600, data.Length);
            Assert.Equal(new byte[] { 0x10, 0x00, 0x10, 0x01 }, new[] { data[0], data[1], data[2], data[3] });
            // The last register is 0x1000 + 299 = 0x112B, and its bytes sit at offsets 598 and
            // 599.
            Assert.Equal(new byte[] { 0x11, 0x2B }, new[] { data[598], data[599] });
        }

        [Fact]
        public void BadCrcIsRefused()
        {
            var device = new RegisterDevice(new RegisterProvider { CorruptCrc = true });
            Assert.Throws<CrcException>(() => device.Read(0, 2));
        }

        [Fact]
        public void ExceptionReplyBecomesModbusException()
        {
            var device = new RegisterDevice(new RegisterProvider { ExceptionCode = 2 });
            var e = Assert.Throws<ModbusException>(() => device.Read(0, 2));
            Assert.Equal(ModbusExceptionErrorCode.IllegalDataAddress, e.ErrorCode);
            // The message gives the function and the code as two hex digits, followed by the enum
            // name.
            Assert.Equal("Command 03 failed with error code 02 (IllegalDataAddress)", e.Message);
        }

        [Fact]
        public void LengthsAndBuffersCountAllTheirBytes()
        {
            ushort start = 0;
            // Byte 6 of the request holds the payload length, 10 here.
            Assert.Equal(10, new IED.ModbusWriteMimicTouchDataRequest(0x27, new byte[10], ref start).GetBytes()[6]);
            // Request bytes 4 and 5 ask for 0x012C = 300 coils, which is ceil(300 / 8) = 38 data
            // bytes. The 5 is address, function, byte count and two CRC bytes.
            Assert.Equal(5 + 38, new ModbusReadCoilsResponse { Request = new byte[] { 0, 1, 0, 0, 1, 44, 0, 0 } }.ExpectedLength);
            var writer = new SolvoZa.IO.ByteWriter(new byte[4]);
            writer.Write((ushort)0x1234);
            // ByteWriter writes little-endian, the reverse of Modbus register order, and GetBuffer
            // returns the whole 4-byte buffer, unused bytes included.
            Assert.Equal(new byte[] { 0x34, 0x12, 0, 0 }, writer.GetBuffer());
        }
    }
}
