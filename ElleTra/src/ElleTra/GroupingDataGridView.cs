/*
 * Draws group header rows across the full width of a grid and keeps the current cell off them.
 * DataGridViewGroupRow carries a read-only title and keeps it when cloned. GroupingDataGridView
 * paints those rows itself. When the current cell is set by keyboard or code, a header row is
 * skipped downward to the next data row; a mouse click on a header is refused.
 */
using System.Drawing;
using System.Windows.Forms;
using SolvoZa;

namespace ElleTra
{
    /// <summary>
    /// Строка-заголовок группы строк GroupingDataGridView
    /// </summary>
    public class DataGridViewGroupRow : DataGridViewRow
    {
        // DataGridViewRow.Clone creates the row through this one
        public DataGridViewGroupRow() : this(null)
        {
        }

        public DataGridViewGroupRow(string groupTitle)
        {
            Title = groupTitle;
            // Header rows take no edits; the title is the only content they show.
            ReadOnly = true;
        }

        public string Title { get; private set; }

        public override object Clone()
        {
            // The copy that base.Clone returns starts with a null Title, so the title is carried
            // over here.
            var row = (DataGridViewGroupRow)base.Clone();
            row.Title = Title;
            return row;
        }
    }

    /// <summary>
    /// Таблица, строки которой разбиты на группы строками DataGridViewGroupRow;
    /// заголовки групп не выбираются и рисуются во всю ширину
    /// </summary>
    public class GroupingDataGridView : EsDataGridView
    {
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            var group = Rows[e.RowIndex] as DataGridViewGroupRow;
            if (group == null)
            {
                base.OnRowPrePaint(e);
                return;
            }
            Rectangle bounds = e.RowBounds; // Mono's Columns.GetColumnsWidth gives 0
            // The background is filled first, then the bold title is drawn at the bottom left,
            // then a dark line along the last pixel row separates the header from its rows.
            e.Graphics.FillRectangle(SystemBrushes.Window, bounds);
            using (var font = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, group.Title, font, bounds, SystemColors.WindowText,
                    TextFormatFlags.Bottom | TextFormatFlags.Left);
            e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            // Setting Handled keeps the grid from painting the header's cells over the custom
            // drawing.
            e.Handled = true;
        }

        protected override void OnCurrentCellChanged(System.EventArgs e)
        {
            // Mono also reports the current cell cleared while a cell stays selected
            if (CurrentCell != null)
                base.OnCurrentCellChanged(e);
        }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress,
                                                          bool validateCurrentCell, bool throughMouseClick)
        {
            // Example: if rows 0 and 1 are headers and row 2 holds data, a keyboard move to row 0
            // lands on row 2. A negative index passes straight to the base.
            while (rowIndex >= 0 && rowIndex < Rows.Count && Rows[rowIndex] is DataGridViewGroupRow)
            {
                if (throughMouseClick)
                    return false;
                rowIndex++;
            }
            // Headers that run to the end of the grid leave no row to land on, so the current cell
            // stays unchanged.
            if (rowIndex >= Rows.Count)
                return false;
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }
    }
}
