using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolvoZa
{
    /// <summary>
    /// Ячейка таблицы с цветом; редактируется элементом ColorBox
    /// </summary>
    public class DataGridViewColorCell : DataGridViewCell
    {
        public override Type EditType { get { return typeof(ColorBox); } }

        public override Type ValueType { get { return typeof(Color); } }

        /// <summary>
        /// Text appears only through GetFormattedValue. Paint draws a patch instead of text.
        /// </summary>
        public override Type FormattedValueType { get { return typeof(string); } }

        public override object DefaultNewRowValue { get { return Color.White; } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle cellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, cellStyle);
            // The cast relies on EditType being ColorBox.
            var colorBox = (ColorBox)DataGridView.EditingControl;
            // A value that is not a Color, including a ColorRgb565 or null, leaves the editor's
            // current colour unchanged.
            if (Value is Color)
                colorBox.SetColor((Color)Value);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
                                                   TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // Ignores formattedValue and takes the colour from the active editor, so a ColorBox
            // must be editing this cell.
            return ((ColorBox)DataGridView.EditingControl).Value;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
                                                    TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter,
                                                    DataGridViewDataErrorContexts context)
        {
            return Convert.ToString(value);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                                      DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
                                      DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
                                      DataGridViewPaintParts paintParts)
        {
            // The base paints everything except the text, and the patch is drawn in its place.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                       cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            var rgb565 = value as ColorRgb565;
            // Accepts either ColorRgb565 or Color. Any other value, or null, leaves only the
            // background.
            Color? color = rgb565 != null ? rgb565.Color : value as Color?;
            if (color == null)
                return;
            // The patch is at most 40 px wide, inset 3 px. Example: a 100x22 cell gives a 40x15
            // patch, and a 30 px wide cell gives width 24.
            var patch = new Rectangle(cellBounds.X + 3, cellBounds.Y + 3, Math.Min(40, cellBounds.Width - 6), cellBounds.Height - 7);
            // A flashing colour is drawn hatched.
            bool flashing = (value as ColorRgb565f)?.Flashing ?? false;
            ColorBox.Draw(graphics, patch, color.Value, cellStyle.BackColor, flashing);
        }
    }
}
