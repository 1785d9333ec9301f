/*
 * Shows an element image enlarged by a whole-number zoom and lets the user select it and move it
 * in zoom-sized steps. Setting Image finds the top and bottom connector columns and resizes the
 * control. CorrectDestination clamps a position into the container and snaps it to the zoom grid.
 * CanMove checks a candidate rectangle against the container and the other items, ignoring items
 * that move together with this one. Selection changes raise Selected with the Shift and Control
 * state, and mouse drags raise Moving before the target is clamped and applied.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using IED.MimicDiagram;

namespace ElleTra
{
    /// <summary>
    /// CanMove uses an empty instance when no other items move along with the tested one.
    /// </summary>
    public class MovablePictureBoxCollection : Collection<MovablePictureBox>
    {
    }

    /// <summary>
    /// Изображение элемента мнемосхемы, которое можно выделять и перемещать мышью и клавишами
    /// внутри MovablePictureBoxContainer. Точки соединения (сверху и снизу) - середины
    /// непрозрачных точек верхней и нижней строк изображения.
    /// </summary>
    public class MovablePictureBox : ScrollableControl
    {
        Image _image;
        int _zoomFactor = 1;
        bool _isSelected;
        Point _mouseDownLocation;
        bool _dragging;
        /// <summary>
        /// -1 means the row has no connector pixel.
        /// </summary>
        int _topConnector = -1, _bottomConnector = -1;

        public MovablePictureBox()
        {
            DoubleBuffered = true;
            // Selectable lets the control take focus on click; ResizeRedraw repaints it after each
            // size change.
            SetStyle(ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
            AutoSize = true;
            Movable = true;
            Margin = new Padding(2);
            // An empty array rather than null.
            LabelControls = new LabelPanel[0];
        }

        public event MovablePictureBoxMovingEventHandler Moving;

        public event MovablePictureBoxSelectedEventHandler Selected;

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                // FindConnector returns -1 for a null image, since that is not a Bitmap.
                _topConnector = FindConnector(0);
                _bottomConnector = _image == null ? -1 : FindConnector(_image.Height - 1);
                UpdateSize();
            }
        }

        public TouchElement TouchElement { get; set; }

        public int ZoomFactor
        {
            get { return _zoomFactor; }
            set
            {
                _zoomFactor = Math.Max(1, value);
                UpdateSize();
            }
        }

        public bool Movable { get; set; }

        public SelectionStyle SelectionStyle { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Setting the same value neither repaints nor raises Selected.
                if (_isSelected == value)
                    return;
                _isSelected = value;
                Invalidate();
                // Reports whether Shift and Control are held at the moment of the change.
                Selected?.Invoke(this, new MovablePictureBoxSelectionEventArgs(
                    (ModifierKeys & Keys.Shift) == Keys.Shift, (ModifierKeys & Keys.Control) == Keys.Control));
            }
        }

        public LabelPanel[] LabelControls { get; set; }

        public Point LastValidLocation { get; set; }

        public bool CanConnectUp => _topConnector >= 0;

        public bool CanConnectDown => _bottomConnector >= 0;

        /// <summary>
        /// The connector column is scaled and shifted by the image offset, e.g. column 5 at zoom 4
        /// with no offset gives x = 20. Without a connector, column 0 is used, so CanConnectUp
        /// tells whether the point is real.
        /// </summary>
        public Point TopConnector => new Point(Math.Max(0, _topConnector) * _zoomFactor + ImageOffset.X, ImageOffset.Y);

        /// <summary>
        /// y is the last screen row of the image, e.g. an offset of 0 and 8 rows at zoom 4 give 31.
        /// </summary>
        public Point BottomConnector => _image == null ? Point.Empty :
            new Point(Math.Max(0, _bottomConnector) * _zoomFactor + ImageOffset.X, ImageOffset.Y + _image.Height * _zoomFactor - 1);

        /// <summary>
        /// Centres the image when the control is larger than the zoomed image.
        /// </summary>
        Point ImageOffset => new Point((Width - AutoScrollMinSize.Width) / 2, (Height - AutoScrollMinSize.Height) / 2);

        int FindConnector(int row)
        {
            var bitmap = _image as Bitmap;
            if (bitmap == null)
                return -1;
            // The centre pixel counts as background. Connector pixels are non-transparent pixels
            // in the row that differ from it. The midpoint of the first and last such columns is
            // returned, e.g. columns 3 to 6 give 4.
            Color background = bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2);
            var columns = Enumerable.Range(0, bitmap.Width)
                .Where(x => bitmap.GetPixel(x, row).A > 0 && bitmap.GetPixel(x, row).ToArgb() != background.ToArgb()).ToArray();
            return columns.Length == 0 ? -1 : (columns.First() + columns.Last()) / 2;
        }

        void UpdateSize()
        {
            // AutoScrollMinSize holds the zoomed image size, and AutoScroll is then turned off so
            // no scroll bars appear.
            AutoScrollMinSize = _image == null ? Size.Empty : new Size(_image.Width * _zoomFactor, _image.Height * _zoomFactor);
            AutoScroll = false;
            if (AutoSize && _image != null)
                Size = AutoScrollMinSize;
            Invalidate();
        }

        public Point CorrectDestination(Point location)
        {
            return Parent == null ? location : CorrectDestination(location, Parent);
        }

        public Point CorrectDestination(Point location, Control container)
        {
            // Clamps the position into the client area, then rounds it down to a multiple of the
            // zoom. Example at zoom 4: x 37 becomes 36 and x -5 becomes 0. A control wider than
            // the container ends at 0.
            int x = Math.Max(0, Math.Min(location.X, container.ClientSize.Width - Width));
            int y = Math.Max(0, Math.Min(location.Y, container.ClientSize.Height - Height));
            return new Point(x / _zoomFactor * _zoomFactor, y / _zoomFactor * _zoomFactor);
        }

        public bool CanMove(Direction direction)
        {
            var container = Parent as MovablePictureBoxContainer;
            // False when the parent is not a MovablePictureBoxContainer.
            return container != null && CanMove(Step(Location, direction), container);
        }

        public bool CanMove(Point location, MovablePictureBoxContainer container)
        {
            var bounds = new Rectangle(location, Size);
            // The whole rectangle must lie inside the client area.
            if (!new Rectangle(Point.Empty, container.ClientSize).Contains(bounds))
                return false;
            // Selected items in the same container move together, so they are not obstacles;
            // otherwise only this item itself is ignored.
            var moving = IsSelected && container == Parent ? container.SelectedItems : new MovablePictureBoxCollection();
            // With OnlyOneItemPerRow any vertical overlap blocks, whatever the x positions;
            // otherwise the rectangles must not intersect.
            return !container.Items.Where(item => item != this && !moving.Contains(item)).Any(item => container.OnlyOneItemPerRow
                ? item.Top < bounds.Bottom && bounds.Top < item.Bottom
                : item.Bounds.IntersectsWith(bounds));
        }

        public void MoveByPixel(Direction direction)
        {
            // Moves without checking; CanMove(Direction) tests the same step.
            Location = Step(Location, direction);
            LastValidLocation = Location;
        }

        Point Step(Point location, Direction direction)
        {
            switch (direction)
            {
                // One step is one indicator pixel, which is _zoomFactor screen pixels.
                case Direction.Left: return new Point(location.X - _zoomFactor, location.Y);
                case Direction.Right: return new Point(location.X + _zoomFactor, location.Y);
                case Direction.Up: return new Point(location.X, location.Y - _zoomFactor);
                case Direction.Down: return new Point(location.X, location.Y + _zoomFactor);
                default: return location;
            }
        }

        public static void DrawSelection(Graphics g, Rectangle rect, SelectionStyle style)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            if (style == SelectionStyle.System)
            {
                using (var brush = new SolidBrush(Color.FromArgb(64, SystemColors.Highlight)))
                    g.FillRectangle(brush, rect);
                using (var pen = new Pen(SystemColors.Highlight))
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            else
            {
                using (var pen = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_image != null)
            {
                e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                e.Graphics.DrawImage(_image, new Rectangle(ImageOffset, AutoScrollMinSize));
            }
            if (_isSelected)
                DrawSelection(e.Graphics, ClientRectangle, SelectionStyle);
            else if (Focused && !Movable)
                ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            // a right click selects the element too, so that its context menu acts on it
            if (e.Button == MouseButtons.Right && !IsSelected)
                IsSelected = true;
            if (e.Button != MouseButtons.Left)
                return;
            _mouseDownLocation = e.Location;
            _dragging = false;
            // Shift or Control toggles the selection. A plain click on a selected item leaves it
            // selected, so a drag moves the current selection.
            if ((ModifierKeys & (Keys.Shift | Keys.Control)) != 0)
                IsSelected = !IsSelected;
            else if (!IsSelected)
                IsSelected = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A drag starts only after the mouse has moved at least 3 pixels (|dx| + |dy|) from
            // the press point; once started, every move counts.
            if (!Movable || e.Button != MouseButtons.Left || (!_dragging && Math.Abs(e.X - _mouseDownLocation.X) + Math.Abs(e.Y - _mouseDownLocation.Y) < 3))
                return;
            _dragging = true;
            // The grabbed point stays under the cursor: new position = current position + cursor
            // offset from the press point.
            var args = new MovablePictureBoxMoveEventArgs(Left + e.X - _mouseDownLocation.X, Top + e.Y - _mouseDownLocation.Y);
            // Handlers may change X and Y before the target is clamped and snapped.
            Moving?.Invoke(this, args);
            Location = CorrectDestination(new Point(args.X, args.Y));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Restores the default cursor and ends the drag.
            Cursor = Cursors.Default;
            _dragging = false;
            base.OnMouseUp(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Repaints so the focus rectangle appears or disappears.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
