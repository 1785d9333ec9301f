/*
 * Extends DataGridView with designer defaults: no adding, deleting or resizing rows, no row
 * headers or cell borders, and a dash for null cells. On Mono it reproduces .NET editing behaviour
 * the runtime lacks. Edited text goes through CellParsing before CellValidated. The value
 * CellValidated handlers leave is recorded in validatedCell and validatedValue and written back in
 * OnCellEndEdit. Dirty-state events are raised for check boxes and ColorBox edits, MaxInputLength
 * is applied to text editors, and cell context menus open on right click.
 */
namespace SolvoZa
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class EsDataGridView : DataGridView
    {
        /// <summary>
        /// True on Mono, detected by the Mono.Runtime type that only that runtime defines. Every
        /// workaround below is gated on it.
        /// </summary>
        static readonly bool mono = Type.GetType("Mono.Runtime") != null;
        /// <summary>
        /// Holds the last cell passed to OnCellValidated and its value after the handlers ran.
        /// OnCellEndEdit consumes and clears the cell.
        /// </summary>
        DataGridViewCell validatedCell;
        object validatedValue;

        // Public methods

        public EsDataGridView()
        {
            // Initialize inherited properties
            this.AllowUserToAddRows         = false;
            // Each of these inherited properties is redeclared below with a DefaultValue equal to
            // the value set here. The designer then treats them as defaults and serializes them
            // only when changed.
            this.AllowUserToDeleteRows      = false;
            this.AllowUserToOrderColumns    = true;
            this.AllowUserToResizeRows      = false;
            this.BackgroundColor            = SystemColors.Window;
            this.BorderStyle                = BorderStyle.Fixed3D;
            this.CellBorderStyle            = DataGridViewCellBorderStyle.None;
            this.ColumnHeadersBorderStyle   = DataGridViewHeaderBorderStyle.None;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.InactiveCellStyle          = new DataGridViewCellStyle();
            this.RowHeadersVisible          = false;

            // Specify for null value
            this.DefaultCellStyle.NullValue = "—";
            this.InactiveCellStyle.NullValue = this.DefaultCellStyle.NullValue;

            // Specify inactive style
            this.InactiveCellStyle.BackColor = SystemColors.ControlLight;
        }

        // Public properties

        #region AddRows
        [DefaultValue(false)]
        public new bool AllowUserToAddRows
        {
            get { return base.AllowUserToAddRows; }
            set { base.AllowUserToAddRows = value; }
        }
        #endregion

        #region DeleteRows
        [DefaultValue(false)]
        public new bool AllowUserToDeleteRows
        {
            get { return base.AllowUserToDeleteRows; }
            set { base.AllowUserToDeleteRows = value; }
        }
        #endregion

        #region OrderColumns

        [DefaultValue(true)]
        public new bool AllowUserToOrderColumns
        {
            get { return base.AllowUserToOrderColumns; }
            set { base.AllowUserToOrderColumns = value; }
        }

        #endregion

        #region ResizeRows
        [DefaultValue(false)]
        public new bool AllowUserToResizeRows
        {
            get { return base.AllowUserToResizeRows; }
            set { base.AllowUserToResizeRows = value; }
        }
        #endregion

        #region BorderStyle
        [DefaultValue(BorderStyle.Fixed3D)]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
        #endregion

        #region CellBorderStyle
        [DefaultValue(DataGridViewCellBorderStyle.None)]
        public new DataGridViewCellBorderStyle CellBorderStyle
        {
            get { return base.CellBorderStyle; }
            set { base.CellBorderStyle = value; }
        }
        #endregion

        #region ColumnHeadersBorderStyle
        [DefaultValue(DataGridViewHeaderBorderStyle.None)]
        public new DataGridViewHeaderBorderStyle ColumnHeadersBorderStyle
        {
            get { return base.ColumnHeadersBorderStyle; }
            set { base.ColumnHeadersBorderStyle = value; }
        }
        #endregion

        #region ColumnHeaderSizeMode
        [DefaultValue(DataGridViewColumnHeadersHeightSizeMode.AutoSize)]
        public new DataGridViewColumnHeadersHeightSizeMode ColumnHeadersHeightSizeMode
        {
            get { return base.ColumnHeadersHeightSizeMode; }
            set { base.ColumnHeadersHeightSizeMode = value; }
        }
        #endregion

        #region InactiveCellStyle
        public DataGridViewCellStyle InactiveCellStyle
        {
            get; set;
        }
        #endregion

        #region RowHeadersVisible
        [DefaultValue(false)]
        public new bool RowHeadersVisible
        {
            get { return base.RowHeadersVisible; }
            set { base.RowHeadersVisible = value; }
        }
        #endregion


        // Protected methods

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // base runs first so CellValidating handlers can cancel.
            base.OnCellValidating(e);

            // Mono raises CellValidated before it commits the edited value (and raises no CellParsing):
            // commit it here, through CellParsing, so that CellValidated handlers read the new value
            DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];
            if (e.Cancel || !cell.IsInEditMode || !mono)
                return;
            // A parse failure is swallowed. cell.Value is then not assigned, and validation goes
            // on.
            try
            {
                Parse(cell);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mono: stores the edited value as .NET does, text through CellParsing; true if a handler parsed it
        /// </summary>
        bool Parse(DataGridViewCell cell)
        {
            // The parsing arguments target the column's ValueType, or string when it has none.
            // Only text box cells raise CellParsing. For other cells, or when no handler sets
            // ParsingApplied, the cell's own ParseFormattedValue converts the value with the
            // inherited style and no converters passed.
            object value = cell.EditedFormattedValue;
            var parsing = new DataGridViewCellParsingEventArgs(cell.RowIndex, cell.ColumnIndex, value,
                Columns[cell.ColumnIndex].ValueType ?? typeof(string), cell.InheritedStyle);
            if (cell is DataGridViewTextBoxCell)
                OnCellParsing(parsing);
            cell.Value = parsing.ParsingApplied ? parsing.Value : cell.ParseFormattedValue(value, cell.InheritedStyle, null, null);
            return parsing.ParsingApplied;
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // Mono converts typed text before CellParsing and reports a failure here: hand the text to
            // CellParsing, as .NET does, show the value it gives and let CellValidated handlers store it
            try
            {
                // Handled here only on Mono, for the cell being edited where the error occurred,
                // and only if a CellParsing handler accepted the text. Otherwise, or if Parse
                // throws, the error goes to base as usual.
                if (mono && IsCurrentCellInEditMode && CurrentCell.ColumnIndex == e.ColumnIndex && CurrentCell.RowIndex == e.RowIndex && Parse(CurrentCell))
                {
                    // RefreshEdit reloads the editor from the parsed cell value. CellValidated is
                    // raised by hand and base is skipped, so no error is reported.
                    RefreshEdit();
                    OnCellValidated(new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
                    return;
                }
            }
            catch (Exception)
            {
            }
            base.OnDataError(displayErrorDialogIfNoHandler, e);
        }

        /// <summary>
        /// CellValidated handlers run only while the cell is in edit mode. The cell and its value
        /// are recorded either way, after the handlers, so a value they corrected can be restored
        /// later.
        /// </summary>
        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            // Do if the row is current
            if (this[e.ColumnIndex, e.RowIndex].IsInEditMode)
                base.OnCellValidated(e);

            // Mono then stores the edited value over a correction of the handlers: OnCellEndEdit shows it again
            validatedCell = this[e.ColumnIndex, e.RowIndex];
            validatedValue = validatedCell.Value;
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = validatedCell;
            validatedCell = null;
            // On Mono, a cell whose value no longer matches the recorded one gets the recorded
            // value back. For example, the user types 150, a CellValidated handler clamps it to
            // 100, and Mono then stores 150. Here the cell returns to 100 before CellEndEdit
            // handlers run. Clearing validatedCell first keeps an old record from applying to a
            // later edit.
            if (mono && cell != null && cell.ColumnIndex == e.ColumnIndex && cell.RowIndex == e.RowIndex && !Equals(cell.Value, validatedValue))
                cell.Value = validatedValue;
            base.OnCellEndEdit(e);
        }

        // Mono raises no CurrentCellDirtyStateChanged: raise it where .NET does, for a check box and a colour

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            // A content click toggles a check box in edit mode, so on Mono the dirty-state change
            // is raised here as .NET would.
            if (mono && CurrentCell is DataGridViewCheckBoxCell && IsCurrentCellInEditMode)
                OnCurrentCellDirtyStateChanged(EventArgs.Empty);
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            // nor does it limit the text to the column's MaxInputLength
            var column = CurrentCell.OwningColumn as DataGridViewTextBoxColumn;
            if (mono && column != null && e.Control is TextBox)
                ((TextBox)e.Control).MaxLength = column.MaxInputLength;
            // On Mono, a ColorBox editor's ValueChanged is forwarded as a dirty-state change.
            // Unsubscribing first keeps a single subscription when the grid shows the same editor
            // again.
            var colorBox = e.Control as ColorBox;
            if (mono && colorBox != null)
            {
                colorBox.ValueChanged -= ColorChanged;
                colorBox.ValueChanged += ColorChanged;
            }
        }

        void ColorChanged(object sender, EventArgs e)
        {
            OnCurrentCellDirtyStateChanged(e);
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);

            // Mono doesn't show a cell's own context menu on a right click
            if (mono && e.Button == MouseButtons.Right && e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                // Applies only to data cells, since headers have index -1. The grid's own
                // ContextMenuStrip is skipped, leaving it to the control's usual right-click
                // handling. A cell, row or column menu is shown at the mouse position.
                ContextMenuStrip menu = this[e.ColumnIndex, e.RowIndex].GetInheritedContextMenuStrip(e.RowIndex);
                if (menu != null && menu != ContextMenuStrip)
                    menu.Show(Cursor.Position);
            }
        }
    }
}
