/*
 * A panel that hosts movable picture boxes and lets the user select them by clicking, rubber-band
 * dragging, Ctrl+A or Shift/Ctrl clicks, then delete them, nudge them with arrow keys or drag them
 * together with connector snapping. Each picture added as a child control is put in Items and
 * hooked to Moving, Selected and MouseUp, so dragging one selected picture moves the whole
 * selection by one shared offset. When the pointer is released at an invalid spot, the selection
 * returns to its last valid spot. The _selecting flag is raised around bulk changes to IsSelected,
 * so Control_Selected skips its own logic while the container itself is updating selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ElleTra
{
    public class MovablePictureBoxContainer : Panel
    {
        /// <summary>
        /// While true, Control_Selected does nothing; it is set around every loop here that changes
        /// IsSelected in bulk.
        /// </summary>
        private bool _selecting = false;
        /// <summary>
        /// True from the first left or right button drag on the panel until mouse up; it blocks
        /// Delete and Ctrl+A and turns on drawing of the selection rectangle.
        /// </summary>
        private bool _selectingWithMouse = false;
        /// <summary>
        /// Rubber-band anchor recorded on mouse down; it is paired with _selectionCurrentPoint
        /// while painting and with the release point on mouse up.
        /// </summary>
        private Point _selectionBasePoint;
        private Point _selectionCurrentPoint;
        /// <summary>
        /// Visibility of each child from before a rubber-band drag hid them, so mouse up can
        /// restore exactly the previous state.
        /// </summary>
        private Dictionary<Control, bool> _visibilityCache;

        /// <summary>
        /// Each event is raised only through the private On... methods near the end of the class.
        /// </summary>
        public event EventHandler SelectionChanged;
        public event EventHandler ItemsMoved;
        public event EventHandler ItemsRemoved;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(SelectionStyle.Dash)]
        public SelectionStyle SelectionStyle { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(false)]
        public bool OnlyOneItemPerRow { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public MovablePictureBoxCollection Items { get; private set; } = new MovablePictureBoxCollection();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public MovablePictureBoxCollection SelectedItems { get; private set; } = new MovablePictureBoxCollection();


        /// <summary>
        /// Selectable lets the panel take focus so the key handlers below receive Delete, Ctrl+A
        /// and arrow keys; double buffering reduces flicker while the rectangle is redrawn.
        /// </summary>
        public MovablePictureBoxContainer()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            _visibilityCache = new Dictionary<Control, bool>();
        }

        /// <summary>
        /// Returns a location near the given one where a connector of the picture lines up with an
        /// opposite connector of another item, or the location unchanged if nothing is within 10
        /// pixels on both axes. Example: location (100,100), picture bottom connector (20,40), item
        /// at (118,143) with top connector (4,0) gives distances 2 and 3, so the result is
        /// (102,101), which leaves the bottom connector 2 pixels above the item's top connector.
        /// </summary>
        public Point GetSnapPoint(Point location, MovablePictureBox picture)
        {
            Point snapPoint = location;
            int snapPointDistance = 10;
            int temp = snapPointDistance + 1;
            // Starting at 11 lets the first candidate under 10 win; a later one replaces it only
            // if both its distances are strictly smaller.
            int smallestX = temp, smallestY = temp;
            // When the picture belongs to this panel, it and every selected item are left out, so
            // the moving selection never snaps to itself.
            var allUnselected = Items.Where(x => (!picture.Parent.Equals(this)) || ((!x.Equals(picture)) && (!x.IsSelected)));


            foreach (var item in allUnselected)
            {
                bool snapPointFound = false;
                int distanceX = snapPointDistance + 1, distanceY = snapPointDistance + 1;
                if ((picture.CanConnectDown) && (item.CanConnectUp))
                {
                    distanceX = Math.Abs(((location.X + picture.BottomConnector.X) - (item.Location.X + item.TopConnector.X)));
                    distanceY = Math.Abs(((location.Y + picture.BottomConnector.Y) - (item.Location.Y + item.TopConnector.Y)));
                    snapPointFound = (((distanceX < snapPointDistance) && (distanceY < snapPointDistance)) && (distanceX < smallestX)) && (distanceY < smallestY);
                    if (snapPointFound)
                    {
                        smallestX = distanceX;
                        smallestY = distanceY;
                        snapPoint.X = item.Location.X + item.TopConnector.X - picture.BottomConnector.X;
                        snapPoint.Y = item.Location.Y + item.TopConnector.Y - picture.BottomConnector.Y - 2;
                    }
                }
                // The reverse pairing is tried only when this item did not already give a snap
                // with the picture placed above it.
                if ((!snapPointFound) && (picture.CanConnectUp) && (item.CanConnectDown))
                {
                    distanceX = Math.Abs(((location.X + picture.TopConnector.X) - (item.Location.X + item.BottomConnector.X)));
                    distanceY = Math.Abs(((location.Y + picture.TopConnector.Y) - (item.Location.Y + item.BottomConnector.Y)));
                    snapPointFound = (((distanceX < snapPointDistance) && (distanceY < snapPointDistance)) && (distanceX < smallestX)) && (distanceY < smallestY);
                    if (snapPointFound)
                    {
                        smallestX = distanceX;
                        smallestY = distanceY;
                        snapPoint.X = item.Location.X + item.BottomConnector.X - picture.TopConnector.X;
                        snapPoint.Y = item.Location.Y + item.BottomConnector.Y - picture.TopConnector.Y + 2;
                    }
                }
            }
            return snapPoint;
        }

        /// <summary>
        /// Checks a strip one pixel high across the full width at y and returns the first
        /// intersecting item in Items order, or null if there is none.
        /// </summary>
        public MovablePictureBox GetChildAt(int y)
        {
            if (!this.OnlyOneItemPerRow)
            {
                throw new InvalidOperationException("GetChildAt(int y) is available if the OnlyOneItemPerRow is set to true");
            }
            Rectangle r = new Rectangle(0, y, Width, 1);
            return this.Items.FirstOrDefault(x => x.Bounds.IntersectsWith(r));
        }

        /// <summary>
        /// Keeps Items in step with Controls and routes the picture's drag, release and selection
        /// events through this container.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is MovablePictureBox)
            {
                MovablePictureBox picture = (MovablePictureBox)e.Control;
                Items.Add(picture);
                picture.MouseUp += new MouseEventHandler(Control_MouseUp);
                picture.Moving += new MovablePictureBoxMovingEventHandler(Control_Moving);
                picture.Selected += new MovablePictureBoxSelectedEventHandler(Control_Selected);
            }
        }

        /// <summary>
        /// Removing a picture also takes each of its label panels out of their own parent, then
        /// raises ItemsRemoved once for this control.
        /// </summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control is MovablePictureBox)
            {
                MovablePictureBox picture = (MovablePictureBox)e.Control;
                Items.Remove(picture);
                SelectedItems.Remove(picture);

                foreach (LabelPanel labelPanel in picture.LabelControls)
                {
                    labelPanel.Parent.Controls.Remove(labelPanel);
                }
                picture.Moving -= new MovablePictureBoxMovingEventHandler(Control_Moving);
                picture.Selected -= new MovablePictureBoxSelectedEventHandler(Control_Selected);
                OnItemsRemoved();
            }
        }

        /// <summary>
        /// Keys are ignored during a rubber-band drag; Ctrl+A marks every item selected and raises
        /// SelectionChanged once at the end instead of once per item.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!_selectingWithMouse)
            {
                switch (e.KeyCode)
                {
                    case Keys.Delete:
                        RemoveSelectedItems();
                        break;
                    case Keys.A:
                        if (e.Control)
                        {
                            _selecting = true;
                            foreach (var item in Items)
                            {
                                item.IsSelected = true;
                                SelectedItems.Add(item);
                            }
                            _selecting = false;
                            OnSelectionChanged();
                        }
                        break;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Arrow keys are marked as input keys so they reach this panel and are not used for focus
        /// navigation; ItemsMoved is raised only when the nudge actually moved something.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            Direction direction = Direction.None;
            switch (e.KeyCode)
            {
                case Keys.Left:
                    direction = Direction.Left;
                    break;
                case Keys.Right:
                    direction = Direction.Right;
                    break;
                case Keys.Up:
                    direction = Direction.Up;
                    break;
                case Keys.Down:
                    direction = Direction.Down;
                    break;
            }
            if (direction != Direction.None)
            {
                bool moved = MoveSelectedItemsByPixel(direction);
                e.IsInputKey = true;
                if (moved)
                    OnItemsMoved();
            }
        }

        /// <summary>
        /// Taking focus here lets the later keys reach this panel. Without Shift or Control, every
        /// item is unselected, but SelectedItems is left alone until mouse up rebuilds it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
            if ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right))
            {
                _selectionBasePoint = e.Location;
                if (((ModifierKeys & Keys.Shift) != Keys.Shift) &&
                    ((ModifierKeys & Keys.Control) != Keys.Control))
                {
                    _selecting = true;
                    foreach (MovablePictureBox item in Items)
                    {
                        item.IsSelected = false;
                    }
                    _selecting = false;
                }
            }
        }

        /// <summary>
        /// On the first drag move, a screen capture of the panel becomes its background and all
        /// children are hidden, so only the rectangle over a static image is repainted on each
        /// move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right))
            {
                if (!_selectingWithMouse)
                {
                    Bitmap backgroundImage = new Bitmap(Width, Height);
                    using (Graphics graphics = Graphics.FromImage(backgroundImage))
                    {
                        // The panel's top-left corner is converted to screen coordinates through
                        // the parent, because Location is relative to the parent.
                        graphics.CopyFromScreen(Parent.PointToScreen(this.Location), new Point(0, 0), this.Size);
                    }
                    SuspendLayout();
                    BackgroundImageLayout = ImageLayout.Center;
                    BackgroundImage = backgroundImage;
                    _visibilityCache.Clear();
                    foreach (Control control in Controls)
                    {
                        _visibilityCache[control] = control.Visible;
                        control.Visible = false;
                    }
                    ResumeLayout(true);                    
                }
                _selectingWithMouse = true;
                _selectionCurrentPoint = e.Location;
                Invalidate();
            }
        }

        /// <summary>
        /// Restores the children before choosing the selection, so the bounds checks below run
        /// against the visible layout. A release without a drag still clears the empty cache and
        /// recomputes the selection.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right))
            {
                _selectingWithMouse = false;
                Cursor = Cursors.Arrow;
                SuspendLayout();
                BackgroundImage?.Dispose();
                BackgroundImage = null;
                BackgroundImageLayout = ImageLayout.None;
                foreach (KeyValuePair<Control, bool> pair in _visibilityCache)
                {
                    pair.Key.Visible = pair.Value;
                }
                _visibilityCache.Clear();
                ResumeLayout(true);

                Rectangle r = MakeRectangle(this._selectionBasePoint, e.Location);
                _selecting = true;
                SelectedItems.Clear();
                foreach (MovablePictureBox item in Items)
                {
                    // XOR toggles the items the rectangle touches and keeps the others as they
                    // are; with Ctrl held, a selected item inside the rectangle becomes
                    // unselected, and without modifiers mouse down has already cleared everything,
                    // so exactly the touched items end up selected.
                    item.IsSelected ^= r.IntersectsWith(item.Bounds);
                    if (item.IsSelected)
                    {
                        SelectedItems.Add(item);
                        item.BringToFront();
                    }
                }
                _selecting = false;
                OnSelectionChanged();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_selectingWithMouse)
            {
                Rectangle rectangle = MakeRectangle(_selectionBasePoint, _selectionCurrentPoint);
                // Clipping to Width-1 and Height-1 keeps the right and bottom edges of the
                // rectangle inside the drawable area.
                rectangle.Intersect(new Rectangle(0, 0, Width - 1, Height - 1));
                MovablePictureBox.DrawSelection(e.Graphics, rectangle, SelectionStyle);
            }
        }

        /// <summary>
        /// Walks backward because each removal shrinks SelectedItems. Controls.Remove runs
        /// OnControlRemoved, so ItemsRemoved fires once per item and then once more here.
        /// </summary>
        private void RemoveSelectedItems()
        {
            if (SelectedItems.Count != 0)
            {
                for (int i = SelectedItems.Count - 1; i >= 0; i--)
                {
                    MovablePictureBox item = SelectedItems[i];
                    SelectedItems.Remove(item);
                    Items.Remove(item);
                    Controls.Remove(item);
                }
                OnItemsRemoved();
            }
        }

        /// <returns>true if any item moved</returns>
        private bool MoveSelectedItemsByPixel(Direction direction)
        {
            // All or nothing: the items move only if every selected item can move that way. An
            // empty selection passes the All check but returns false.
            if (direction != Direction.None)
            {
                if (SelectedItems.All(x => x.CanMove(direction)))
                {
                    foreach (var item in SelectedItems)
                    {
                        item.MoveByPixel(direction);
                    }
                    return SelectedItems.Count > 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Normalizes any two corners into a rectangle with non-negative size; start (50,40) and
        /// end (10,70) give X 10, Y 40, width 40 and height 30.
        /// </summary>
        private Rectangle MakeRectangle(Point start, Point end)
        {
            return new Rectangle(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Abs((int)(end.X - start.X)), Math.Abs((int)(end.Y - start.Y)));
        }

        /// <summary>
        /// Runs while the caller is dragged: it snaps the proposed position, then lets each other
        /// selected item snap and correct its own destination. Each item starts from the offset the
        /// previous one produced, so the last item processed sets the final offset shared by the
        /// whole group, and e is rewritten so the caller moves by the same amount.
        /// </summary>
        private void Control_Moving(object sender, MovablePictureBoxMoveEventArgs e)
        {
            MovablePictureBox callerPicture = sender as MovablePictureBox;
            if (callerPicture == null)
            {
                return;
            }
            int xOffset = e.X - callerPicture.Location.X;
            int yOffset = e.Y - callerPicture.Location.Y;

            callerPicture.BringToFront();
            // e holds the caller's proposed new location; the snapped point replaces it before the
            // group offset is worked out.
            Point snapPoint = GetSnapPoint(new Point(e.X, e.Y), callerPicture);

            e.X = snapPoint.X;
            e.Y = snapPoint.Y;

            xOffset = e.X - callerPicture.Location.X;
            yOffset = e.Y - callerPicture.Location.Y;

            foreach (MovablePictureBox selectedItem in (from x in SelectedItems where x != callerPicture select x))
            {
                Point nextPoint = new Point(selectedItem.Left + xOffset, selectedItem.Top + yOffset);
                Point item = GetSnapPoint(nextPoint, selectedItem);
                item = selectedItem.CorrectDestination(item);
                xOffset = item.X - selectedItem.Left;
                yOffset = item.Y - selectedItem.Top;
            }

            e.X = xOffset + callerPicture.Location.X;
            e.Y = yOffset + callerPicture.Location.Y;

            // An invalid target still moves the items, but LastValidLocation is not updated, so
            // Control_MouseUp moves the group back on release.
            if (SelectedItems.All(p => p.CanMove(new Point(p.Left + xOffset, p.Top + yOffset), this)))
            {
                callerPicture.LastValidLocation = new Point(callerPicture.Left + xOffset, callerPicture.Top + yOffset);
                callerPicture.Cursor = Cursors.SizeAll;
            }
            else
            {
                callerPicture.Cursor = Cursors.No;
            }
            // Only the other selected items are moved here; the caller moves by itself to the
            // location left in e.
            foreach (MovablePictureBox picture in (from x in SelectedItems where x != callerPicture select x))
            {
                picture.Location = new Point(picture.Left + xOffset, picture.Top + yOffset);
            }
            // Removing the handler before adding it keeps at most one subscription, so one
            // ItemsMoved follows the caller's actual move.
            callerPicture.Move -= new EventHandler(Control_Move);
            callerPicture.Move += new EventHandler(Control_Move);
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself and reports the move that Control_Moving was
        /// waiting for.
        /// </summary>
        private void Control_Move(object sender, EventArgs e)
        {
            MovablePictureBox callerPicture = sender as MovablePictureBox;
            if (callerPicture == null)
            {
                return;
            }
            callerPicture.Move -= new EventHandler(Control_Move);
            OnItemsMoved();
        }

        /// <summary>
        /// Shifts every selected item by the gap between the caller and its LastValidLocation; a
        /// caller at (130,80) with last valid (120,75) moves the group by (-10,-5).
        /// </summary>
        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            MovablePictureBox callerPicture = sender as MovablePictureBox;
            if (callerPicture == null)
            {
                return;
            }
            if (!callerPicture.Location.Equals(callerPicture.LastValidLocation))
            {
                int xOffset = callerPicture.LastValidLocation.X - callerPicture.Location.X;
                int yOffset = callerPicture.LastValidLocation.Y - callerPicture.Location.Y;
                foreach (MovablePictureBox picture in SelectedItems)
                {
                    picture.Location = new Point(picture.Left + xOffset, picture.Top + yOffset);
                }
                OnItemsMoved();
            }
        }

        /// <summary>
        /// Plain click on a newly selected picture makes it the only selection, and Shift or
        /// Control adds it. On deselection, a modifier or a sole selection removes it, while a
        /// plain click within a multi-selection makes that picture the only selected one again.
        /// </summary>
        private void Control_Selected(object sender, MovablePictureBoxSelectionEventArgs e)
        {
            if (!_selecting)
            {
                MovablePictureBox picture = sender as MovablePictureBox;
                if (picture != null)
                {
                    if (picture.IsSelected)
                    {
                        picture.BringToFront();
                        if (!e.Shift && !e.Control)
                        {
                            SelectOnly(picture);
                        }
                        else
                        {
                            SelectedItems.Add(picture);
                        }
                    }
                    else
                    {
                        if ((e.Control || e.Shift) || (SelectedItems.Count == 1))
                        {
                            SelectedItems.Remove(picture);
                        }
                        else if (SelectedItems.Count > 1)
                        {
                            SelectOnly(picture);
                        }
                    }
                    OnSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Public form that also raises SelectionChanged; the private form is used inside other
        /// selection updates.
        /// </summary>
        public void ClearSelection()
        {
            this.ClearSelectionPrivate();
            this.OnSelectionChanged();
        }

        private void ClearSelectionPrivate()
        {
            this._selecting = true;
            foreach (MovablePictureBox item in this.Items)
            {
                item.IsSelected = false;
                this.SelectedItems.Remove(item);
            }
            this._selecting = false;
        }

        /// <summary>
        /// Clears all items first, then marks just the caller, with _selecting raised so
        /// Control_Selected does not react.
        /// </summary>
        private void SelectOnly(MovablePictureBox caller)
        {
            ClearSelectionPrivate();
            _selecting = true;
            caller.IsSelected = true;
            SelectedItems.Add(caller);
            _selecting = false;
        }

        private void OnItemsMoved()
        {
            ItemsMoved?.Invoke(this, EventArgs.Empty);
        }

        private void OnItemsRemoved()
        {
            ItemsRemoved?.Invoke(this, EventArgs.Empty);
        }

        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Messages with code 0x0014 never reach base handling; every other message goes through as
        /// usual.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != 0x0014)
            {
                base.WndProc(ref m);
            }
        }
    }
}
