/*
 * Reads and writes a table layout as a flat byte stream: column widths, row height, rows of cells,
 * and then screens that list row indices. Serialize and Deserialize walk the same fields in the
 * same order, with each count stored in one byte before its items. Any change to a writer must
 * therefore be mirrored in the matching reader. Texts carry a length byte and a trailing zero, and
 * each bound discrete packs into one byte.
 */
using SolvoZa.IO;
using SolvoZa.Extensions;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;

namespace IED.MimicDiagram
{
    public class Table
    {
        public List<byte> Columns { get; set; }
        public byte RowHeight { get; set; }
        public List<Row> Rows { get; set; }
        public List<Screen> Screens { get; set; }
    }

    public class Screen
    {
        /// <summary>
        /// Headers longer than this are cut to this many characters when written.
        /// </summary>
        public static readonly int MaxHeaderLength = 32;
        public string Header { get; set; }
        public List<int> RowIndices { get; set; }
    }

    public class Row
    {
        public List<Cell> Cells { get; set; }
    }

    public class Cell
    {
        /// <summary>
        /// Cell text beyond this many characters is cut off by WriteText.
        /// </summary>
        public static readonly int MaxTextLength = 32;

        public Align TextAlign { get; set; }

        public string Text { get; set; }

        public HashSet<Discrete> Discretes { get; set; }
    }

    public class TableSerializer
    {
        /// <summary>
        /// Reading starts at the given offset into bytes, so a table can sit inside a larger
        /// buffer.
        /// </summary>
        public static Table Deserialize(byte[] bytes, int index)
        {
            using (var reader = new ByteReader(bytes, index))
                return new TableSerializer().Deserialize(reader);
        }

        public Table Deserialize(BinaryReader reader)
        {
            var view = new Table();

            byte columnCount = reader.ReadByte();
            view.Columns = new List<byte>(columnCount);
            for (var i = 0; i < columnCount; i++)
                view.Columns.Add(reader.ReadByte());
            // Skips the four reserved bytes that Serialize writes as zeros after the widths.
            reader.ReadBytes(columnSpace);

            view.RowHeight = reader.ReadByte();

            view.Rows = ReadRows(reader);
            view.Screens = ReadScreens(reader);

            return view;
        }

        static List<Row> ReadRows(BinaryReader reader)
        {
            byte rowCount = reader.ReadByte();
            var result = new List<Row>(rowCount);

            for (var i = 0; i < rowCount; i++)
                result.Add(ReadRow(reader));

            return result;
        }

        static List<Screen> ReadScreens(BinaryReader reader)
        {
            byte screenCount = reader.ReadByte();
            var result = new List<Screen>(screenCount);

            for (var i = 0; i < screenCount; i++)
                result.Add(ReadScreen(reader));

            return result;
        }

        static Row ReadRow(BinaryReader reader)
        {
            var row = new Row();

            byte cellCount = reader.ReadByte();
            row.Cells = new List<Cell>(cellCount);

            for (var i = 0; i < cellCount; i++)
                row.Cells.Add(ReadCell(reader));

            return row;
        }

        static Cell ReadCell(BinaryReader reader)
        {
            var cell = new Cell();

            cell.TextAlign = (Align)reader.ReadByte();
            cell.Text = ReadText(reader);

            // Discretes with the same number and state collapse into one entry in the set.
            byte discreteCount = reader.ReadByte();
            cell.Discretes = new HashSet<Discrete>();

            for (var i = 0; i < discreteCount; i++)
            {
                var discrete = ReadDiscrete(reader);
                cell.Discretes.Add(discrete);
            }

            return cell;
        }

        private static Discrete ReadDiscrete(BinaryReader reader)
        {
            // Each discrete takes one byte. The state bit is read first and then a 7-bit number,
            // matching the order WriteDiscrete uses, so numbers range from 0 to 127.
            var flagsValue = BitReader.ReadByte(reader);

            bool state = flagsValue.Read();
            var number = flagsValue.Read(7);

            return new Discrete(number, state);
        }

        static Screen ReadScreen(BinaryReader reader)
        {
            var screen = new Screen();

            screen.Header = ReadText(reader);

            byte rowCount = reader.ReadByte();
            screen.RowIndices = new List<int>(rowCount);

            // Indices are stored as single bytes, so they can refer only to rows 0 to 255 of Rows.
            for (var i = 0; i < rowCount; i++)
                screen.RowIndices.Add(reader.ReadByte());

            return screen;
        }

        static string ReadText(BinaryReader reader)
        {
            var text = "";

            // A zero length byte means empty text with nothing more to read. A value n above zero
            // means n-1 characters follow, then one more byte.
            var textLength = reader.ReadByte();
            if (textLength > 0)
            {
                text = reader.ReadString(textLength-1);
                reader.ReadByte();// для того, чтоб выравнивать по 2 байта
            }
            return text;
        }

        public static byte[] Serialize(Table view)
        {
            using (var writer = new ByteWriter())
            {
                // Counts are cast to a byte, so each list must hold at most 255 items to
                // round-trip.
                writer.Write((byte)view.Columns.Count);
                foreach (var column in view.Columns)
                    writer.Write(column);
                // These are four zero bytes of reserved space; columnSpace sets the count, and the
                // same count is skipped again on read.
                writer.Write(new byte[columnSpace]);

                writer.Write(view.RowHeight);

                WriteRows(view.Rows, writer);
                WriteScreens(view.Screens, writer);

                return writer.GetBuffer();
            }
        }

        private const int columnSpace = 4;

        static void WriteRows(List<Row> rows, BinaryWriter writer)
        {
            writer.Write((byte)rows.Count);
            foreach (var row in rows)
                WriteRow(writer, row);
        }

        static void WriteScreens(List<Screen> screens, BinaryWriter writer)
        {
            writer.Write((byte)screens.Count);
            foreach (var screen in screens)
                WriteScreen(writer, screen);
        }

        static void WriteRow(BinaryWriter writer, Row row)
        {
            writer.Write((byte)row.Cells.Count);
            foreach (var cell in row.Cells)
                WriteCell(writer, cell);
        }

        static void WriteCell(BinaryWriter writer, Cell cell)
        {
            // A null Discretes set is written as a count of zero.
            var discretes = cell.Discretes ?? new HashSet<Discrete>();

            writer.Write((byte)cell.TextAlign);
            WriteText(writer, cell.Text, Cell.MaxTextLength);
            writer.Write((byte)discretes.Count);

            foreach (var discrete in discretes)
                WriteDiscrete(writer, discrete);
        }

        /// <summary>
        /// The number gets a 7-bit field next to the state bit, so it must lie between 0 and 127.
        /// </summary>
        private static void WriteDiscrete(BinaryWriter writer, Discrete discrete)
        {
            using (var bw = BitWriter.WriteByte(writer))
            {
                bw.Write(discrete.State);
                bw.Write(discrete.Number, 7);
            }
        }

        static void WriteScreen(BinaryWriter writer, Screen screen)
        {
            WriteText(writer, screen.Header, Screen.MaxHeaderLength);
            writer.Write((byte)screen.RowIndices.Count);

            foreach (var c in screen.RowIndices)
                writer.Write((byte)c);
        }

        /// <summary>
        /// Non-empty text becomes a length byte of n+1, the first n characters (n capped at
        /// maxLength), and then a zero byte. Null or empty text becomes just the zero byte. For
        /// example, a 40-character cell text is cut to 32 characters and written as 33, the
        /// characters, and 0.
        /// </summary>
        static void WriteText(BinaryWriter writer, string text, int maxLength) 
        {
            if (!string.IsNullOrEmpty(text))
            {
                int length = Math.Min(maxLength, text.Length);
                writer.Write((byte)(length + 1));
                writer.Write(text, length);
            }
            writer.Write((byte)0);
        }
    }
}
