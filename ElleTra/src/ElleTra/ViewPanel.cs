/*
 * A header panel where the user picks an indicator model from a combo box. Apply or the Return key
 * raises ViewChanged with the chosen model. Combo indexes match IndicatorVersion.Models one to
 * one, and the View property converts between them. A label on the left shows the applied model
 * name. The label and the area to its right are painted with a shared translucent vertical
 * gradient and a light top line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using IED;

namespace ElleTra {

    public partial class ViewPanel : UserControl {

        #region Constants
        
        /// <summary>
        /// Sets the gradient band height and the panel's minimum height in the designer code.
        /// </summary>
        const int GradientHeight = 33;

        #endregion


        #region Internal Classes

        /// <summary>
        /// A label that paints the panel's gradient over its own client area after normal painting.
        /// </summary>
        class ShadedLabel : Label {

            protected override void OnPaint(PaintEventArgs e) {
                base.OnPaint(e);
                DrawGradient(e, ClientRectangle);
            }

        }

        #endregion


        #region Overrides

        /// <summary>
        /// Hidden from the designer, so the minimum size comes only from InitializeComponent.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size MinimumSize {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        #endregion

        #region Constructors

        public ViewPanel() {
            InitializeComponent();

            // fill combobox
            foreach (IndicatorModel m in IndicatorVersion.Models) { cmbView.Items.Add(IndicatorVersion.GetModelName(m)); }
            // Items were added in Models order, so a Models index is also a combo index.
            cmbView.SelectedIndex = IndicatorVersion.Models.IndexOf(IndicatorModel.Full2);

            btnApply.Click += (sender, e) => { OnViewChanged(); };
            // Return applies the selection the same way the Apply button does.
            cmbView.KeyDown += (sender, e) => {
                if (e.KeyCode == Keys.Return) OnViewChanged();
            };
        }

        #endregion


        #region Events

        public event EventHandler<IndicatorModelEventArgs> ViewChanged;
        
        #endregion


        #region Properties

        public IndicatorModel View {
            // Falls back to Full2 when nothing is selected.
            get { return cmbView.SelectedIndex == -1 ? IndicatorModel.Full2 : IndicatorVersion.Models[cmbView.SelectedIndex]; }
            set {
                // Setting View updates the label but raises no ViewChanged.
                cmbView.SelectedIndex = IndicatorVersion.Models.IndexOf(value);
                UpdateModelLabel();
            }
        }

        #endregion


        #region Methods
        protected virtual void OnViewChanged(IndicatorModelEventArgs e) {
            if (ViewChanged != null) ViewChanged(this, e);
        }
        #endregion


        #region Event Handlers

        /// <summary>
        /// Updates the label before raising the event, so handlers see the label already matching
        /// the new View.
        /// </summary>
        void OnViewChanged() {
            UpdateModelLabel();
            OnViewChanged(new IndicatorModelEventArgs(View));
        }

        void UpdateModelLabel() {
            lModel.Text = IndicatorVersion.GetModelName(View);
        }

        #endregion


        #region Paint
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            // Paints the gradient from the label's width to the right edge; the label paints its
            // own part.
            int topWidth = lModel.Width;
            if (Width > topWidth) {
                DrawGradient(e, new Rectangle(lModel.Width, 0, Width - topWidth, Height));
            }
        }

        static void DrawGradient(PaintEventArgs e, Rectangle clientRectangle) {
            if (clientRectangle.Width < 1 || clientRectangle.Height < 1) {
                return;
            }

            // Half-transparent light control colour that fades vertically to transparent over
            // GradientHeight pixels.
            Color colorFrom = Color.FromArgb(127, ControlPaint.Light(SystemColors.Control, 0.5f));
            // The gradient starts one pixel down, below the top line.
            var rectangle = new Rectangle(clientRectangle.X, clientRectangle.Y + 1, clientRectangle.Width, GradientHeight);
            var rectangle2 = clientRectangle;
            var gradientBrush = new LinearGradientBrush(rectangle, colorFrom, Color.Transparent, LinearGradientMode.Vertical);

            // Fills only the part of the area inside the current clip rectangle.
            rectangle2.Intersect(e.ClipRectangle);
            e.Graphics.FillRectangle(gradientBrush, rectangle2);
            gradientBrush.Dispose();

            // The top line is drawn only when the clipped area still includes the top edge.
            if (rectangle2.Top != clientRectangle.Top) {
                return;
            }

            using (var bright = new Pen(SystemColors.ControlLightLight)) {
                e.Graphics.DrawLine(bright, rectangle2.Location, new Point(rectangle2.Right, rectangle2.Top));
            }
        }

        #endregion
    }

    /// <summary>
    /// Carries the model chosen when ViewChanged is raised.
    /// </summary>
    public class IndicatorModelEventArgs : EventArgs {

        public IndicatorModel Model { get; private set; }

        public IndicatorModelEventArgs(IndicatorModel model) {
            Model = model;
        }
    }

}
