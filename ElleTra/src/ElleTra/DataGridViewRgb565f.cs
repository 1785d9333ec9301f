/*
 * Adds a flashing flag to the RGB565 colour cell. Cell values are ColorRgb565f objects; their flag
 * survives colour edits and is toggled in place from a context menu or with the space key.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleTra.Properties;
using SolvoZa;

namespace ElleTra {

    /// <summary>
    /// Ячейка цвета RGB565 с признаком мигания: цвет выбирается как в DataGridViewRgb565Cell,
    /// мигание переключается пунктом контекстного меню ячейки или клавишей пробела
    /// (мигающий цвет показан штриховкой).
    /// </summary>
    public class DataGridViewRgb565fCell : DataGridViewRgb565Cell {

        public override Type ValueType { get { return typeof(ColorRgb565f); } }

        public override object DefaultNewRowValue { get { return new ColorRgb565f(); } }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
                                                   TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter) {
            var color = (ColorRgb565)base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            // The parsed colour keeps the flashing flag of the cell's current value, so choosing a
            // new colour does not clear it. When there is no current ColorRgb565f, flashing starts
            // off.
            return new ColorRgb565f { Value = color.Value, Flashing = (Value as ColorRgb565f)?.Flashing ?? false };
        }

        /// <summary>
        /// A new one-item menu is built on every request so its check mark matches the row's
        /// current flag. Cells that hold no ColorRgb565f get the inherited menu.
        /// </summary>
        public override ContextMenuStrip GetInheritedContextMenuStrip(int rowIndex) {
            var color = GetValue(rowIndex) as ColorRgb565f;
            if (color == null)
                return base.GetInheritedContextMenuStrip(rowIndex);
            var item = new ToolStripMenuItem(Localization.TouchBlinking) { Checked = color.Flashing };
            item.Click += (sender, e) => ToggleFlashing(rowIndex);
            var menu = new ContextMenuStrip();
            menu.Items.Add(item);
            return menu;
        }

        protected override void OnKeyDown(KeyEventArgs e, int rowIndex) {
            base.OnKeyDown(e, rowIndex);
            // Space toggles flashing only after the base cell has handled the key.
            if (e.KeyCode == Keys.Space)
                ToggleFlashing(rowIndex);
        }

        void ToggleFlashing(int rowIndex) {
            var color = GetValue(rowIndex) as ColorRgb565f;
            if (color == null)
                return;
            // The flag is changed on the object held in the cell, so the cell only needs
            // repainting to show it.
            color.Flashing = !color.Flashing;
            DataGridView.InvalidateCell(ColumnIndex, rowIndex);
        }
    }

    public class DataGridViewRgb565fColumn : DataGridViewColumn {

        /// <summary>
        /// The template cell is the flashing colour cell, so every new cell in this column is one
        /// too.
        /// </summary>
        public DataGridViewRgb565fColumn()
            : base(new DataGridViewRgb565fCell()) {
        }
    }
}
