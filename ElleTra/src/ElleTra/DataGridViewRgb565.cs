/*
 * A DataGridView column and cell for editing RGB565 colours: the cell edits ColorRgb565 values
 * through an Rgb565ColorBox and shows them as strings. When editing starts, the cell's value is
 * pushed into the editor. When editing ends, the result is read back from the editor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SolvoZa;

namespace ElleTra {

    public class DataGridViewRgb565Cell : DataGridViewColorCell {

        #region Overrides

        public override Type EditType { get { return typeof(Rgb565ColorBox); } }

        public override Type ValueType { get { return typeof(ColorRgb565); } }

        public override Type FormattedValueType { get { return typeof(string); } }

        public override object DefaultNewRowValue { get { return new ColorRgb565(); } }

        /// <summary>
        /// The base call comes first so that DataGridView.EditingControl exists. Then the cell's
        /// ColorRgb565 value is loaded into the editor. A Value that is not a ColorRgb565 fails the
        /// cast.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle cellStyle) {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, cellStyle);
            (DataGridView.EditingControl as Rgb565ColorBox).SetColor((ColorRgb565)Value);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
                                                   TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter) {
            // Ignores formattedValue and both converters. The parsed value is a fresh ColorRgb565
            // built from the editor's current colour.
            return (DataGridView.EditingControl as Rgb565ColorBox).Rgb565;
        }

        #endregion

    }

    public class DataGridViewRgb565Column : DataGridViewColumn {

        public DataGridViewRgb565Column()
            : base(new DataGridViewRgb565Cell()) {
        }

        public override DataGridViewCell CellTemplate {
            get { return base.CellTemplate; }
            set {
                // Null is allowed through. Any other template must be a DataGridViewRgb565Cell or
                // a subclass of it.
                if ((value != null) && !typeof(DataGridViewRgb565Cell).IsAssignableFrom(value.GetType()))
                    throw new InvalidCastException("Cell must be a DataGridViewRgb565Cell");
                base.CellTemplate = value;
            }
        }
    }
}
