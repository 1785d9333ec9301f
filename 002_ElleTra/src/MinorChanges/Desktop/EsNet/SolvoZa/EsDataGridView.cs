namespace SolvoZa
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class EsDataGridView : DataGridView
    {
        // Public methods

        public EsDataGridView()
        {
            // Initialize inherited properties
            this.AllowUserToAddRows         = false;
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
            base.OnCellValidating(e);

            // Mono raises CellValidated before it commits the edited value (and raises no CellParsing):
            // commit it here, through CellParsing, so that CellValidated handlers read the new value
            DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];
            if (e.Cancel || !cell.IsInEditMode || !(cell is DataGridViewTextBoxCell) || Type.GetType("Mono.Runtime") == null)
                return;
            var parsing = new DataGridViewCellParsingEventArgs(e.RowIndex, e.ColumnIndex, cell.EditedFormattedValue,
                Columns[e.ColumnIndex].ValueType ?? typeof(string), cell.InheritedStyle);
            OnCellParsing(parsing);
            try
            {
                cell.Value = parsing.ParsingApplied ? parsing.Value : cell.ParseFormattedValue(parsing.Value, cell.InheritedStyle, null, null);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            // Do if the row is current
            if (this[e.ColumnIndex, e.RowIndex].IsInEditMode)
                base.OnCellValidated(e);
        }
    }
}
