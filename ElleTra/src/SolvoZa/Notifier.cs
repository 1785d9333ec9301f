/*
 * Provides a status-bar label with two kinds of message. Ordinary Text is cleared 15 seconds after
 * it is set, unless Permanent is on. Notify shows a separate notification that the nested Notifier
 * paints as a highlighted band over the label. The band hides after 15 seconds or on a right
 * click, and any new non-empty Text replaces it. The static Notifier class holds a current label
 * plus one previous label, for Show calls from any thread.
 */
namespace SolvoZa
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class StatusLabel : ToolStripStatusLabel
    {
        // Public methods

        public StatusLabel()
        {
            // Intialize inherited properties
            this.Spring = true;

            // Initialize new properties
            this.Margin = StatusLabel.DefaultMarginStatic;
            // Margin and Padding use the same statics that DefaultMargin and DefaultPadding
            // return, so the designer sees them as defaults.
            this.Padding = StatusLabel.DefaultPaddingStatic;
            this.ImageAlign = ContentAlignment.MiddleLeft;
            this.TextAlign = ContentAlignment.MiddleLeft;
            this.TextImageRelation = TextImageRelation.ImageBeforeText;

            // Intialize child controls
            this.clearTextTimer = new Timer(); this.clearTextTimer.Interval = 15000;
            // The timer is created stopped; OnTextChanged starts it for non-empty text.
            this.clearTextTimer.Tick += this.clearTextTimer_Tick;
            // Inside this class the name Notifier means the nested class below, not the static
            // one. It hooks this label's Paint and MouseDown.
            this.notifier = new Notifier(this);
        }


        // Public properties

        #region ImageAlign

        [DefaultValue(ContentAlignment.MiddleLeft)]
        public new ContentAlignment ImageAlign
        {
            get { return base.ImageAlign; }
            set { base.ImageAlign = value; }
        }

        #endregion

        #region Permanent

        [DefaultValue(false)]
        public bool Permanent
        {
            get { return this.permanent; }
            // Turning Permanent on stops a pending clear. Turning it off starts the 15-second
            // countdown at once, even if no text is showing. Setting the same value does nothing.
            set
            {
                // Do if the setting is changed
                if (this.permanent != value)
                {
                    // Apply setting to timer
                    this.clearTextTimer.Enabled = !value;

                    // Save value
                    this.permanent = value;
                }
            }
        }

        #endregion

        #region Spring

        [DefaultValue(true)]
        public new bool Spring
        {
            get { return base.Spring; }
            set { base.Spring = value; }
        }

        #endregion

        #region TextAlign

        [DefaultValue(ContentAlignment.MiddleLeft)]
        public override System.Drawing.ContentAlignment TextAlign
        {
            get { return base.TextAlign; }
            set { base.TextAlign = value; }
        }

        #endregion

        #region TextImageRelation

        [DefaultValue(TextImageRelation.ImageBeforeText)]
        public new TextImageRelation TextImageRelation
        {
            get { return base.TextImageRelation; }
            set { base.TextImageRelation = value; }
        }

        #endregion


        // Public internal methods

        public void Notify(string message)
        {
            // Discharge message
            this.notifier.Notify(message);
        }


        // Protected methods

        protected override void OnTextChanged(EventArgs e)
        {
            // Do if not in design mode
            if (!this.DesignMode)
            {
                // Reset beginner message
                this.clearTextTimer.Stop();

                // Do if text is non-empty
                if (!string.IsNullOrEmpty(this.Text))
                {
                    // Clear notification
                    this.notifier.Notify(string.Empty);

                    // Schedule return to pristine
                    if (!this.Permanent)
                        this.clearTextTimer.Start();
                }
            }

            // Pass to base
            base.OnTextChanged(e);
        }


        // Protected properties

        protected override System.Windows.Forms.Padding DefaultMargin
        {
            get { return StatusLabel.DefaultMarginStatic; }
        }

        protected override System.Windows.Forms.Padding DefaultPadding
        {
            get { return StatusLabel.DefaultPaddingStatic; }
        }


        // Private nested types

        private class Notifier
        {
            // Constructors

            internal Notifier(StatusLabel parent)
            {
                // Validate inputs
                if (parent == null)
                    throw new ArgumentNullException("parent");

                // Create member variables
                Parent = parent;
                // hideTimer ends each notification, and each new message restarts it. stringFormat
                // keeps the text to one unwrapped line that ends in an ellipsis when it does not
                // fit.
                this.hideTimer = new System.Windows.Forms.Timer();
                this.stringFormat = new System.Drawing.StringFormat();

                // Attach to events
                Parent.Paint += Parent_Paint;
                // The notification is drawn from the parent's Paint, and pressing the right mouse
                // button on the label clears it.
                Parent.MouseDown += Parent_MouseDown;

                // Initialize hide timer
                hideTimer.Interval = 15000;
                hideTimer.Tick += hideTimer_Tick;

                // Initialize format
                stringFormat.Alignment = StringAlignment.Near;
                stringFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
                stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            }


            // Internal methods

            internal void Notify(string message)
            {
                // Stop timer
                hideTimer.Stop();

                // Set message
                _message = message;

                // Check for nonempty message
                if (!string.IsNullOrEmpty(message))
                    hideTimer.Start();

                // Invalidate parent
                Parent.Invalidate();
            }


            // Private methods

            private void Draw(PaintEventArgs e)
            {
                // Exclude invalid inputs
                if (!string.IsNullOrEmpty(_message))
                {
                    // Intialize graphics
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

                    // Size first part of message (fitting within maximum width)
                    int charactersFitted = _message.Length;
                    // For example, a 200×22 label with the default padding (20, 0, 0, 0) gets a
                    // highlight band 150 wide (75%) from its left edge. The text is limited to
                    // 130×22 and starts at x = 20. The text is centred on the full height, so a
                    // 15-pixel-high string starts at y = 3.5.
                    int linesFilled = 1;
                    Rectangle bounds = new Rectangle(Point.Empty, Parent.Size);
                    SizeF parentSize = new SizeF(bounds.Width * 0.75f, (float)(bounds.Height));
                    SizeF sizeLimit = new SizeF(parentSize.Width - Parent.Padding.Left, parentSize.Height - Parent.Padding.Vertical);
                    SizeF size = e.Graphics.MeasureString(_message, Parent.Font, sizeLimit, stringFormat, out charactersFitted, out linesFilled);

                    // Calculate bounds
                    RectangleF contentBounds = new RectangleF(bounds.Location, parentSize);
                    PointF pointF = new PointF(Parent.Padding.Left, Parent.Padding.Top + 0.5f * (bounds.Height - size.Height));

                    // Draw background
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, contentBounds);

                    // Draw message
                    e.Graphics.DrawString(_message, Parent.Font, SystemBrushes.HighlightText, new RectangleF(pointF, sizeLimit), stringFormat);
                }
            }


            // Private member variables

            private string _message;

            private System.Windows.Forms.Timer hideTimer;

            private System.Drawing.StringFormat stringFormat;

            private StatusLabel Parent;


            // Private event handlers

            private void Parent_MouseDown(object sender, MouseEventArgs e)
            {
                // Do if right button
                if (e.Button == MouseButtons.Right)
                    Notify(string.Empty);
            }

            private void Parent_Paint(object sender, PaintEventArgs e)
            {
                // Draw notification
                Draw(e);
            }

            /// <summary>
            /// Notify with an empty message stops the timer without restarting it and repaints
            /// without the band.
            /// </summary>
            private void hideTimer_Tick(object sender, EventArgs e)
            {
                // Clear notification
                Notify(string.Empty);
            }
        }


        // Private member variables

        private bool permanent;

        /// <summary>
        /// Forms timers repeat, so the tick handler stops this one before clearing Text. The
        /// cleared Text then passes through OnTextChanged, which leaves the timer stopped for empty
        /// text.
        /// </summary>
        private Timer clearTextTimer;

        private Notifier notifier;


        // Private static member variables

        private static Padding DefaultMarginStatic = new System.Windows.Forms.Padding(0, 1, 0, 0);

        /// <summary>
        /// A left padding of 20 also sets where the notification text starts (see Notifier.Draw).
        /// </summary>
        private static Padding DefaultPaddingStatic = new System.Windows.Forms.Padding(20, 0, 0, 0);


        // Private event handlers

        private void clearTextTimer_Tick(object sender, EventArgs e)
        {
            // Reset timer
            this.clearTextTimer.Stop();

            // Clear text
            this.Text = string.Empty;
        }
    }

    /// <summary>
    /// Routes messages to one globally registered StatusLabel. Set remembers only a single previous
    /// label. After Set(A) then Set(B), Reset returns to A, and a second Reset leaves no label,
    /// because the first Reset cleared the previous one.
    /// </summary>
    public static class Notifier
    {
        // Public static methods

        public static void Set(StatusLabel statusLabel)
        {
            // Store current status label
            _previousStatusLabel = _statusLabel;

            // Assign new status label
            _statusLabel = statusLabel;
        }

        public static void Reset()
        {
            // Reset status label
            _statusLabel = _previousStatusLabel;

            // Remove reference to previous status label
            _previousStatusLabel = null;
        }

        /// <summary>
        /// Drops the message when no label is registered or the label is not on a tool strip. From
        /// another thread it re-posts itself through BeginInvoke on the strip's thread and returns
        /// without waiting. The re-entered call then finds InvokeRequired false and notifies
        /// directly.
        /// </summary>
        public static void Show(string message)
        {
            // Retain that status label exists
            if (_statusLabel != null)
            {
                // Get the parent
                ToolStrip statusStrip = _statusLabel.GetCurrentParent();

                // Do if not cross-threaded
                if (statusStrip != null)
                {
                    if (!statusStrip.InvokeRequired)
                        _statusLabel.Notify(message);
                    else
                        // Invoke asynchronously
                        statusStrip.BeginInvoke(new StringCallback(Show), message);
                }
            }
        }


        // Private static member variables

        private static StatusLabel _previousStatusLabel;

        private static StatusLabel _statusLabel;
    }
}
