/*
 * Factory helpers that build table, row, cell and screen objects with a default layout and
 * non-null collections, ready to be filled and written by TableSerializer.
 */
using SolvoZa.IO;
using System.Collections.Generic;

namespace IED.MimicDiagram
{
    public static class Initializer
    {
        public static Table CreateTable()
        {
            // The default layout is a row height of 14 and three columns 150, 45 and 45 wide,
            // matching the three cells CreateRow builds.
            return new Table()
                    {
                        RowHeight = 14,
                        Columns = new List<byte> { 150, 45, 45 },
                        Rows = new List<Row>(),
                        Screens = new List<Screen>(),
                    };
        }

        /// <summary>
        /// Both state cells watch the same discrete: the first is bound to its false value and the
        /// second to its true value.
        /// </summary>
        public static Row CreateRow(string title, string state1, string state2, int discreteNumber)
        {
            return new Row()
            {
                Cells = new List<Cell>()
                {
                    CreateCell(title, Align.Left),
                    CreateCell(state1, Align.Center, discreteNumber, false),
                    CreateCell(state2, Align.Center, discreteNumber, true),
                }
            };
        }

        public static Cell CreateCell(string text, Align textAlign = Align.Left, int discrete = 0, bool state = false)
        {
            var discretes = new HashSet<Discrete>();

            // A discrete number of zero or below means no binding, leaving an empty set rather
            // than null.
            if (discrete > 0)
                discretes.Add(new Discrete(discrete, state));

            return new Cell()
            {
                TextAlign = textAlign,
                Text = text,
                Discretes = discretes,
            };
        }

        public static Screen CreateScreen(string header)
        {
            return new Screen()
            {
                Header = header,
                RowIndices = new List<int>()
            };
        }
    }
}
