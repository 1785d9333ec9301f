/*
 * Provides a compact colour picker: a fixed 70×22 control that paints the selected colour as a
 * bordered patch beside a "..." button. It opens a ColorDialog from the button, from Enter on the
 * focused button, or from a double-click on the patch. The colour lives in colorValue. Value and
 * SetColor change it, repaint, and mark the grid's current cell dirty when the control edits a
 * DataGridView cell. Only a change made in the dialog raises ValueChanged. OnPaint and
 * OnMouseDoubleClick both read colorBoxBounds, so UpdateColorBoxBounds runs on every resize,
 * visibility change and ShowButton change.
 */
namespace SolvoZa
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Windows.Forms.Design.Behavior;
    using System.ComponentModel;
    using System.ComponentModel.Design;

    /// <summary>
    /// DefaultEvent makes ValueChanged the event the designer wires on double-click, and
    /// Docking(Never) matches the Dock override that discards writes.
    /// </summary>
    [System.ComponentModel.DefaultEvent("ValueChanged")]
    [System.Windows.Forms.Docking(DockingBehavior.Never)]
    [System.ComponentModel.Designer(typeof(ColorBox.ColorSelectDesigner))]
    public class ColorBox : UserControl, IDataGridViewEditingControl
    {
        // Public methods

        public ColorBox()
        {
            // Initialize sub controls
            InitializeComponent();

            // Initialize inherited properties
            base.Dock = DockStyle.None;
            // MaximumSize and MinimumSize are equal, so the control keeps its 70×22 size. The
            // minimum goes through base because the MinimumSize override below discards writes.
            this.MaximumSize = new Size(70, 22);
            base.MinimumSize = new Size(70, 22);
            // White is the starting colour and matches the DefaultValue on Value. The ColorDialog
            // assigned next is static and shared by every ColorBox, and each construction replaces
            // it with a new one.
            this.colorValue = Color.White;

            // Initialize datatypes
            colorDialog = new ColorDialog();

            // Intialize member structures
            UpdateColorBoxBounds();

            // Register for events
            btnShowDialog.Click += delegate { this.ShowDialog(); };
            btnShowDialog.Select();
            // ResizeRedraw repaints the whole control on resize, because the patch height follows
            // Height (see UpdateColorBoxBounds).
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Stores a new colour only if it differs, then repaints. When hosted in a grid, it tells
        /// the grid that the current cell holds an uncommitted change. It does not raise
        /// ValueChanged; ShowDialog does that after calling it.
        /// </summary>
        public virtual void SetColor(Color color)
        {
            // Do if value has change
            if (color != this.colorValue)
            {
                // Save value
                this.colorValue = color;

                // Redraw
                this.Invalidate();

                // Do for datagridview
                if (this.Owner != null)
                    this.Owner.NotifyCurrentCellDirty(true);
            }
        }


        // Public properties
        #region EditingControlDataGridView

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return Owner;
            }
            set
            {
                // Set by the grid when it hosts this control. BackColor is copied from the grid's
                // BackgroundColor, so Draw derives its border and hatch colours from the grid
                // colour rather than from the Transparent set in InitializeComponent.
                Owner = value;
                this.BackColor = Owner.BackgroundColor;
            }
        }

        #endregion

        #region EditingControlFormattedValue

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual object EditingControlFormattedValue
        {
            get
            {
                return this.colorValue;
            }
            set
            {
                // Unlike Value, this setter writes the field directly, so there is no repaint and
                // no dirty notification. The value must be a boxed Color, or the cast fails.
                this.colorValue = (Color)value;
            }
        }

        #endregion

        #region EditingControlRowIndex

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

        #endregion

        #region EditingControlValueChanged

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                // Only stored for the grid. Nothing in this class sets it, because SetColor
                // reports changes through NotifyCurrentCellDirty instead.
                valueChanged = value;
            }
        }

        #endregion

        #region EditingPanelCursor

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.Cursor EditingPanelCursor
        {
            get
            {
                return Cursor;
            }
        }

        #endregion

        #region RepositionEditingControlOnValueChange

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Dock
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override System.Windows.Forms.DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            // Writes are ignored so the control cannot be docked and stretched past its fixed
            // size. The constructor sets base.Dock directly.
            set
            {
                //Do nothing
            }
        }
        #endregion

        #region MinimumSize

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override Size MinimumSize
        {
            // Writes are ignored, including the one in InitializeComponent. The constructor and
            // ShowButton set base.MinimumSize instead.
            set
            {
                //Do nothing
            }
            get
            {
                return base.MinimumSize;
            }
        }

        #endregion

        #region Value
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.Color), "White")]
        public virtual Color Value
        {
            get
            {
                return colorValue;
            }
            set
            {
                SetColor(value);
            }
        }
        #endregion

        #region ShowButton
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowButton
        {
            get
            {
                // Reads the button's Visible, which is false whenever the control itself is
                // hidden. This property can therefore read false before the control is shown, even
                // after being set true.
                return btnShowDialog.Visible;
            }
            set
            {
                btnShowDialog.Visible = value;
                // Without the button the minimum width shrinks from 70 to 43. The maximum stays
                // 70, so the width still tops out at 70.
                if (value)
                    base.MinimumSize = new System.Drawing.Size(70, 22);
                else
                    base.MinimumSize = new System.Drawing.Size(43, 22);

                UpdateColorBoxBounds();
                this.Invalidate();
            }
        }
        #endregion


        // Public events

        public event EventHandler ValueChanged;


        // Public static methods

        public static void Draw(Graphics graphics, Rectangle rectangle, Color value, Color backColor)
        {
            // Call overload, using default
            Draw(graphics, rectangle, value, backColor, false);
        }

        /// <summary>
        /// Fills rectangle with the colour and adds a one-pixel border. The border is the
        /// background colour passed through ControlPaint.Dark with 0.2 when its brightness is above
        /// 0.5 (white gives a darker grey), or through ControlPaint.Light otherwise. With hatch
        /// set, diagonal stripes of the colour are drawn on an off-screen bitmap instead of a solid
        /// fill. Every pen, brush and bitmap made here is disposed.
        /// </summary>
        public static void Draw(Graphics graphics, Rectangle rectangle, Color value, Color backColor, bool hatch)
        {
            // Calculate border-color
            Color borderColor = backColor.GetBrightness() > 0.5
                ? ControlPaint.Dark(backColor, 0.2f)
                : ControlPaint.Light(backColor, 0.2f);

            // Do if not hatched
            if (!hatch)
            {
                // Draw color patch
                using (System.Drawing.Brush colorBrush = new SolidBrush(value))
                {
                    graphics.FillRectangle(colorBrush, rectangle);
                }
            }
            else
            {
                // Initialize member variables
                float x1 = -2;
                float y1 = 0;
                // Each stripe runs from (x1, 0) down-left to (x1 - Height, Height), a 45° line.
                // For a 16-pixel-high patch the first stripe goes from (-2, 0) to (-18, 16), and
                // each later one shifts 8 pixels right.
                float x2 = x1 - rectangle.Height;
                float y2 = rectangle.Height;

                // Determine hatch color
                Color hatchBackColor = !EsColor.AreEqual(value, backColor) ?
                    backColor : borderColor;

                // Create hatch
                using (Bitmap localBitmap = new Bitmap(rectangle.Width, rectangle.Height))
                {
                    // When EsColor.AreEqual finds the colour equal to the background, the stripes
                    // sit on the border colour so they stay visible. The hatch is drawn at the
                    // bitmap origin, and the bitmap is copied unscaled to rectangle.Location,
                    // which clips the stripes to the patch.
                    using (Graphics localGraphics = Graphics.FromImage(localBitmap))
                    {
                        // Intialize background
                        using (Brush backgroundBrush = new SolidBrush(hatchBackColor))
                        {
                            localGraphics.FillRectangle(backgroundBrush, new Rectangle(new Point(0, 0), localBitmap.Size));
                        }

                        // Draw hatch lines
                        using (Pen hatchPen = new Pen(value, 2))
                        {
                            // Draws Width / 3 stripes at 8-pixel spacing. A 35-pixel patch gets
                            // 11, starting at x1 = -2, 6, ..., 78. Because each stripe slants left
                            // by Height, stripes starting up to Width + Height still cross the
                            // patch, and the bitmap clips the rest.
                            for (int i = 0; i < rectangle.Width / 3; i++)
                            {
                                localGraphics.DrawLine(hatchPen, x1, y1, x2, y2);
                                x1 += 8;
                                x2 += 8;
                            }
                        }
                    }

                    // Copy hatch
                    graphics.DrawImageUnscaled(localBitmap, rectangle.Location);
                }
            }

            // Draw border
            using (System.Drawing.Pen borderPen = new Pen(borderColor))
            {
                graphics.DrawRectangle(borderPen, rectangle);
            }
        }


        // Public methods

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // The control takes exactly the keys the grid does not want, so grid navigation keys
            // stay with the grid.
            return !dataGridViewWantsInputKey;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // Return value
            return this.EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }


        // Public nested types

        public class ColorSelectDesigner : ControlDesigner
        {
            /// <summary>
            /// Adds the button's first text baseline, shifted by the button's Top, to the control's
            /// snaplines, so the designer can baseline-align a ColorBox with labels and text boxes.
            /// A temporary designer is created for the button, initialised, and disposed once its
            /// snaplines are read.
            /// </summary>
            public override IList SnapLines
            {
                get
                {
                    // Get existing snaplines
                    IList snaplines = base.SnapLines;

                    // Get associated control
                    ColorBox colorBox = this.Control as ColorBox;

                    // Get the child's designer
                    ControlDesigner controlDesigner = System.ComponentModel.TypeDescriptor.CreateDesigner(colorBox.btnShowDialog, typeof(System.ComponentModel.Design.IDesigner)) as ControlDesigner;

                    // Exclude invalid inputs
                    if (colorBox == null)
                        return snaplines;
                    if (controlDesigner == null)
                        return snaplines;

                    // Do for designer
                    using (controlDesigner)
                    {
                        // Initialize designer
                        controlDesigner.Initialize(colorBox.btnShowDialog);

                        // Add child snapline
                        foreach (SnapLine snapLine in controlDesigner.SnapLines)
                        {
                            // Select items
                            if (snapLine.SnapLineType == SnapLineType.Baseline)
                            {
                                // Add item
                                snaplines.Add(new SnapLine(
                                    SnapLineType.Baseline,
                                    snapLine.Offset + colorBox.btnShowDialog.Top,
                                    snapLine.Filter,
                                    snapLine.Priority));

                                // Stop after first baseline
                                break;
                            }
                        }
                    }

                    // Return modified list of snaplines
                    return snaplines;
                }
            }
        }


        // Protected methods

        /// <summary>
        /// Provides double-click functionality to colorBox control.
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            //Check to see if the mouse click is inside the colorBox portion of the control
            if (colorBoxBounds.Contains(e.Location))
            {
                //Show the color dialog
                ShowDialog();
            }
            else
                base.OnMouseDoubleClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint runs first, so Paint handlers draw beneath the patch. The patch then
            // uses the current BackColor, which the grid sets when hosting.
            base.OnPaint(e);

            // Draw
            Draw(e.Graphics, colorBoxBounds, colorValue, this.BackColor);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                // Neither branch calls base, so Enter is never passed up to the parent's
                // dialog-key handling. When the button lacks focus, the key is simply left
                // unprocessed.
                case Keys.Return:
                    {
                        // Do if button has focus
                        if (this.btnShowDialog.Focused)
                        {
                            ShowDialog();
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                // Right moves focus from the patch area to the button. Once the button has focus,
                // Right is left unprocessed instead of moving focus further.
                case Keys.Right:
                    {
                        // Do if button does not have focus
                        if (!this.btnShowDialog.Focused)
                        {
                            SelectButton();
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                // These navigation keys return unprocessed without calling base. ContainerControl
                // therefore does not move focus between children with them, and they are not
                // passed to the parent's ProcessDialogKey.
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Shift | Keys.Left:
                case Keys.Shift | Keys.Up:
                case Keys.Shift | Keys.Right:
                case Keys.Shift | Keys.Down:
                    return false;
            }

            return base.ProcessDialogKey(keyData);
        }

        protected override void OnResize(EventArgs e)
        {
            // Bounds are updated first, so the repaint that base.OnResize requests through
            // ResizeRedraw, and any Resize handlers, see the new patch size.
            UpdateColorBoxBounds();
            base.OnResize(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            UpdateColorBoxBounds();
            base.OnVisibleChanged(e);
        }


        // Protected properties

        protected DataGridView Owner { get; private set; }


        // Protected methods

        protected void SelectButton()
        {
            btnShowDialog.Select();
            btnShowDialog.Focus();
        }


        // Private methods

        private void InitializeComponent()
        {
            this.btnShowDialog = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnShowDialog
            // 
            this.btnShowDialog.Location = new System.Drawing.Point(41, 1);
            this.btnShowDialog.Name = "btnShowDialog";
            this.btnShowDialog.Size = new System.Drawing.Size(28, 20);
            this.btnShowDialog.TabIndex = 0;
            this.btnShowDialog.Text = "...";
            this.btnShowDialog.UseVisualStyleBackColor = true;
            // 
            // ColorBox
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnShowDialog);
            this.MaximumSize = new System.Drawing.Size(70, 22);
            this.MinimumSize = new System.Drawing.Size(70, 22);
            this.Name = "ColorBox";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(70, 22);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The button sits at x 41 with width 28, so its right edge is 69. That gives a
        /// 63-pixel-wide patch at (3, 3), Height - 6 high (16 at height 22). When the button
        /// counts, its 28 pixels are removed, leaving 35 and a 3-pixel gap before the button. The
        /// !Visible test keeps that space reserved while the control is hidden, when ShowButton
        /// reads false whatever its setting.
        /// </summary>
        private void UpdateColorBoxBounds()
        {
            colorBoxBounds = new Rectangle(3, 3, btnShowDialog.Bounds.Right - 6, Height - 6);
            if (ShowButton || !Visible)
                colorBoxBounds.Width -= btnShowDialog.Width;
        }

        /// <summary>
        /// Opens the static ColorDialog owned by Parent, preset from colorValue because the dialog
        /// is shared. Only OK with a different colour changes anything. SetColor stores the colour
        /// before ValueChanged is raised, so handlers read the new Value.
        /// </summary>
        private void ShowDialog()
        {
            // Initialize color dialog
            colorDialog.Color = this.colorValue;

            //Check is user clicked OK.
            if (colorDialog.ShowDialog(this.Parent) == DialogResult.OK)
            {
                //Is the color is different?
                if ((this.colorValue != colorDialog.Color))
                {
                    // Store new value
                    SetColor(colorDialog.Color);

                    // Do if event handler is defined
                    if (this.ValueChanged != null)
                        this.ValueChanged(this, EventArgs.Empty);
                }
            }
        }


        // Private fields

        private static ColorDialog colorDialog;

        private Rectangle colorBoxBounds;

        private Button btnShowDialog;

        private int rowIndex;

        private bool valueChanged;

        private Color colorValue;
    }
}
