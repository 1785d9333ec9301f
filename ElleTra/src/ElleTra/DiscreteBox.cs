/*
 * A selectable WinForms control that shows its Number on a box cycling through three CheckState
 * values, coloured by state. Left click, Space and Return step forward, right click steps
 * backward, and Delete resets to Indeterminate. Every change goes through the CheckState setter,
 * which lets StateChanging handlers veto it before StateChanged fires. Hovering raises
 * DiscreteMouseOver, whose handlers can cancel the hover look of a hand cursor and an underline.
 * Painting reads the state, MouseOver and focus, so each change to these calls Invalidate.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ElleTra
{
    public class DiscreteBox : Control
    {
        private bool _mouseOver = false;

        #region Constructors

        /// <summary>
        /// Both TabStop and the Selectable style are set so the box can take keyboard focus and
        /// reach the OnKeyDown handling.
        /// </summary>
        public DiscreteBox()
        {
            TabStop = true;
            SetStyle(ControlStyles.Selectable, true);
        }

        #endregion


        #region Events

        public event EventHandler<DiscreteBoxCancelEventArgs> DiscreteMouseOver;
        public event EventHandler<DiscreteBoxCancelEventArgs> StateChanging;
        public event EventHandler<DiscreteBoxEventArgs> StateChanged;

        #endregion


        #region Properties

        private CheckState _checkState = CheckState.Indeterminate;

        [DefaultValue(CheckState.Indeterminate)]
        public CheckState CheckState
        {
            get
            {
                return _checkState;
            }

            // Setting the current value again raises no events. The changing event carries the
            // proposed value rather than the current one. If no handler cancels, the field is
            // stored, the box is repainted, and StateChanged reports the stored state.
            set
            {
                if (_checkState == value) return;

                DiscreteBoxCancelEventArgs args = new DiscreteBoxCancelEventArgs(Number, value);
                OnStateChanging(args);

                if (!args.Cancel)
                {
                    _checkState = value;
                    Invalidate();

                    OnStateChanged(new DiscreteBoxEventArgs(Number, CheckState));
                }
            }
        }

        private int _number = 1;

        [DefaultValue(1)]
        public int Number
        {
            get
            {
                return _number;
            }

            set
            {
                // Zero and negative values throw. The field starts at 1, matching DefaultValue.
                if (value <= 0) throw new ArgumentOutOfRangeException();

                _number = value;
                Invalidate();
            }
        }

        private bool MouseOver
        {
            get
            {
                return _mouseOver;
            }

            // Only a real change updates the cursor and repaints, so repeated calls with the same
            // value do nothing.
            set
            {
                if (_mouseOver != value)
                {
                    _mouseOver = value;
                    Cursor = _mouseOver == true ? Cursors.Hand : Cursors.Arrow;
                    Invalidate();
                }
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// The forward order is Unchecked, Indeterminate, Checked, then back to Unchecked; backward
        /// runs the other way. Each step goes through the CheckState setter, so a cancelled
        /// StateChanging leaves the state unchanged.
        /// </summary>
        private void ToggleState(bool forward)
        {
            if (forward)
                switch (CheckState)
                {
                    case CheckState.Unchecked:
                        {
                            CheckState = CheckState.Indeterminate;
                            break;
                        }
                    case CheckState.Checked:
                        {
                            CheckState = CheckState.Unchecked;
                            break;
                        }
                    case CheckState.Indeterminate:
                        {
                            CheckState = CheckState.Checked;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            else
                switch (CheckState)
                {
                    case CheckState.Unchecked:
                        {
                            CheckState = CheckState.Checked;
                            break;
                        }
                    case CheckState.Checked:
                        {
                            CheckState = CheckState.Indeterminate;
                            break;
                        }
                    case CheckState.Indeterminate:
                        {
                            CheckState = CheckState.Unchecked;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
        }

        #endregion


        #region Protected Region

        /// <summary>
        /// OnMouseEnter sets the hover state only while Enabled. Clearing it here keeps a box that
        /// has just been disabled from holding on to the hand cursor and underline.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            MouseOver = false;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // Repaint so the focus rectangle drawn at the end of OnPaint appears or disappears.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if ((e.KeyCode == Keys.Space) || (e.KeyCode == Keys.Return))
                ToggleState(true);

            // Delete skips the cycle and goes straight to Indeterminate, still through the setter
            // and its StateChanging check.
            if (e.KeyCode == Keys.Delete) CheckState = CheckState.Indeterminate;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            if (Enabled)
            {
                DiscreteBoxCancelEventArgs args = new DiscreteBoxCancelEventArgs(Number, CheckState);
                OnDiscreteMouseOver(args);

                // A handler that sets Cancel keeps MouseOver false, so no hand cursor or underline
                // appears for this entry.
                MouseOver = !args.Cancel;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            MouseOver = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Buttons other than left and right change nothing, but they still move focus to the
            // box.
            if (e.Button == MouseButtons.Left) ToggleState(true);
            else if (e.Button == MouseButtons.Right) ToggleState(false);

            Focus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Color bgColor = this.BackColor;
            Color fgColor = Color.Gray;

            // Indeterminate, and any other value, keeps the control's BackColor with gray text.
            // Only Checked and Unchecked get a filled colour with white text.
            switch (CheckState)
            {
                case CheckState.Checked:
                    {
                        bgColor = Color.OrangeRed;
                        fgColor = Color.White;
                        break;
                    }
                case CheckState.Unchecked:
                    {
                        bgColor = Color.YellowGreen;
                        fgColor = Color.White;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            using (SolidBrush sb = new SolidBrush(bgColor))
                e.Graphics.FillRectangle(sb, new Rectangle(0, 0, this.Width, this.Height));

            TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

            TextRenderer.DrawText(e.Graphics, this.Number.ToString(), this.Font, new Rectangle(1, 0, Width, Height), fgColor, flags);

            // Draw underline
            if (MouseOver)
            {
                Size strSize = TextRenderer.MeasureText(this.Number.ToString(), this.Font);
                // This centres the underline under the text, shifted by 3 pixels. With Width 30
                // and text 12 wide, strX is 3 + 9 = 12, so the line runs from x 12 to x 18, five
                // pixels above the bottom.
                int strX = 3 + (this.Width - strSize.Width) / 2;

                using (Pen p = new Pen(fgColor))
                    e.Graphics.DrawLine(p, strX, Height - 5, Width - strX, this.Height - 5);
            }

            // Draw focus
            if (Focused) ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(0, 0, this.Width, this.Height));
        }
        #endregion


        #region Virtual

        protected virtual void OnDiscreteMouseOver(DiscreteBoxCancelEventArgs e)
        {
            DiscreteMouseOver?.Invoke(this, e);
        }

        protected virtual void OnStateChanging(DiscreteBoxCancelEventArgs e)
        {
            StateChanging?.Invoke(this, e);
        }

        protected virtual void OnStateChanged(DiscreteBoxEventArgs e)
        {
            StateChanged?.Invoke(this, e);
        }

        #endregion
    }


    public class DiscreteBoxEventArgs : EventArgs
    {
        public int Number { get; }
        public CheckState CheckState { get; }

        public DiscreteBoxEventArgs(int number, CheckState state)
        {
            this.Number = number;
            this.CheckState = state;
        }
    }

    /// <summary>
    /// Passed to StateChanging and DiscreteMouseOver, where handlers set Cancel to veto the state
    /// change or the hover look.
    /// </summary>
    public class DiscreteBoxCancelEventArgs : DiscreteBoxEventArgs
    {
        public bool Cancel { get; set; }

        public DiscreteBoxCancelEventArgs(int number, CheckState state) : base(number, state) { }
    }
}
