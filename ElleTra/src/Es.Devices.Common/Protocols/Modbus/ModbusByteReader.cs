/*
 * Byte reader that reads numbers in Modbus byte order. Each override takes raw bytes from the base
 * ByteReader with ReadBytes and converts them with ModbusBitConverter. WordOrder is used only for
 * 32-bit integers and floats. 16-bit reads always use the plain pair swap.
 */
using SolvoZa.IO;

namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusByteReader : ByteReader
    {
        public WordOrder WordOrder { get; set; }

        public ModbusByteReader(byte[] buffer) : base(buffer)
        {
        }

        public ModbusByteReader(byte[] buffer, int index) : base(buffer, index)
        {
        }

        public override short ReadInt16()
        {
            return ModbusBitConverter.ToInt16(base.ReadBytes(2), 0);
        }

        public override int ReadInt32()
        {
            // Uses the current WordOrder each time it is called, so changing the property between
            // reads changes how the next value is decoded.
            return ModbusBitConverter.ToInt32(base.ReadBytes(4), 0, WordOrder);
        }

        public override ushort ReadUInt16()
        {
            return ModbusBitConverter.ToUInt16(base.ReadBytes(2), 0);
        }

        public override uint ReadUInt32()
        {
            return ModbusBitConverter.ToUInt32(base.ReadBytes(4), 0, WordOrder);
        }

        public override float ReadSingle()
        {
            return ModbusBitConverter.ToSingle(base.ReadBytes(4), 0, WordOrder);
        }
    }
}
