/*
 * Byte writer that is the counterpart of ModbusByteReader. Each numeric override turns the value
 * into Modbus-ordered bytes with ModbusBitConverter and writes them through the base ByteWriter.
 * WordOrder affects only the 32-bit and float overloads.
 */
using SolvoZa.IO;

namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusByteWriter : ByteWriter
    {
        public WordOrder WordOrder { get; set; }

        public ModbusByteWriter()
        {
        }

        public ModbusByteWriter(byte[] buffer, int index) : base(buffer, index)
        {
        }

        public override void Write(short value)
        {
            base.Write(ModbusBitConverter.GetBytes(value));
        }

        /// <summary>
        /// The current WordOrder is read on every call, so set it before writing the values it
        /// should apply to.
        /// </summary>
        public override void Write(int value)
        {
            base.Write(ModbusBitConverter.GetBytes(value, WordOrder));
        }

        public override void Write(ushort value)
        {
            base.Write(ModbusBitConverter.GetBytes(value));
        }

        public override void Write(uint value)
        {
            base.Write(ModbusBitConverter.GetBytes(value, WordOrder));
        }

        public override void Write(float value)
        {
            base.Write(ModbusBitConverter.GetBytes(value, WordOrder));
        }
    }
}
