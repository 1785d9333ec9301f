/*
 * Hosts a WinForms editor where elements chosen from an inventory are placed on two containers,
 * the mimic diagram and a side panel, and then given labels, per-state colors and discretes.
 * Elements arrive by double-click, Enter, the add button or a drag. A drag runs through a
 * transparent topmost overlay form that carries a thumbnail and a DragState, and each of these
 * routes ends in an AddElement overload. Selection changes in both containers go through
 * OnSelectionChanged and UpdateControls, guarded by the shared _selecting flag. SetMimicElements
 * loads elements, and GetMimicElements writes their positions back.
 */
namespace ElleTra
{
    using ElleTra.Properties;
    using IED;
    using IED.MimicDiagram;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    public class MimicTouchEditorPanel : UserControl
    {
        /// <summary>
        /// Width given to each label panel, and the X offset GetMimicElements adds to diagram
        /// elements so their exported coordinates sit to the right of the side panel's.
        /// </summary>
        static readonly int SidePanelWidth = 64;

        /// <summary>
        /// Scale between on-screen pixels and element coordinates: positions are multiplied by it
        /// when shown and divided by it on export, so at 1 they match pixel for pixel. Inventory
        /// boxes for sized elements use 2 instead.
        /// </summary>
        static readonly int ZoomFactor = 1;

        /// <summary>
        /// Borderless form spanning every screen whose turquoise background is the transparency
        /// key, so only the drag thumbnail shows; it is the drop target while an inventory element
        /// is dragged.
        /// </summary>
        Form _overlayForm;
        ColorDialog colorDialog = new ColorDialog();
        /// <summary>
        /// Copy of the dragged element that follows the cursor on the overlay; DragOver uses its
        /// size, snapping and CanMove checks to decide where a drop may land.
        /// </summary>
        MovablePictureBox _thumbnail;
        MovablePictureBox[] _inventoryPictureBoxes;
        /// <summary>
        /// Configuration whose color entry 19 ChangeBackgroundColor reads and writes; set through
        /// Configuration or SetMimicElements.
        /// </summary>
        TouchConfiguration _cfg;
        /// <summary>
        /// Raised while this class changes selection itself: pictureBox_Selected and UpdateControls
        /// return at once and OnSelectionChanged skips clearing the other container, so
        /// programmatic changes don't cascade back into the handlers.
        /// </summary>
        bool _selecting;
        /// <summary>
        /// Set together with _duplicateStateElementPictureBox by CheckDiscretesUniqueness: the
        /// duplicated state indices of the first element found to have any, or null when none has.
        /// </summary>
        int[] _duplicateStateIndices;
        /// <summary>
        /// State thumbnails taken from statesPanel in designer order; box i shows and selects
        /// TouchElement.States[i].
        /// </summary>
        MovablePictureBox[] _statePictureBoxes;
        MovablePictureBox _duplicateStateElementPictureBox;
        /// <summary>
        /// Win32 values used by ShowInactiveTopmost: show the window without activating it and
        /// place it above all non-topmost windows, leaving focus where it was.
        /// </summary>
        const int SW_SHOWNOACTIVATE = 4;
        const int HWND_TOPMOST = -1;
        const uint SWP_NOACTIVATE = 0x0010;

        public MimicTouchEditorPanel()
        {
            // The designer controls must exist before anything below touches them.
            InitializeComponent();

            _thumbnail = new MovablePictureBox
            {
                BackColor = Color.White,
                ZoomFactor = ZoomFactor
            };

            // Example: screens of 1920x1080 and 1280x1024 give a 3200x1080 overlay, the widths
            // added and the taller height kept.
            _overlayForm = new Form
            {
                AllowDrop = true,
                BackColor = Color.Turquoise,
                FormBorderStyle = FormBorderStyle.None,
                ShowIcon = false,
                ShowInTaskbar = false,
                Size = System.Windows.Forms.Screen.AllScreens.Select(x => x.Bounds.Size)
                    .Aggregate((x, y) => new Size(x.Width + y.Width, Math.Max(x.Height, y.Height))),
                TransparencyKey = Color.Turquoise
            };
            // The thumbnail lives on the overlay, and registering the overlay with components lets
            // Dispose release it along with the designer components.
            _overlayForm.Controls.Add(_thumbnail);
            components.Add(_overlayForm);

            // Item order must follow the ElementSize values, because
            // UpdateInventoryElementsVisibility casts the selected index straight to ElementSize.
            elementSizeComboBox.Items.AddRange(new string[]
            {
                Localization.ElementSizeSmall,
                Localization.ElementSizeMedium,
                Localization.ElementSizeLarge
            });
            elementSizeComboBox.SelectedIndex = 0;
            label1TextBox.MaxLength = label2TextBox.MaxLength = label3TextBox.MaxLength = TouchElement.MaxLabelLength;

            // System colors that give a nice look in default theme and Windows 7 'Aero'
            mimicDiagramBorder.BackColor = VisualStyleInformation.TextControlBorder;
            inventoryBorder.BackColor = VisualStyleInformation.TextControlBorder;
            statesPanelBorder.BackColor = VisualStyleInformation.TextControlBorder;
            sidePanel.SelectionStyle = SelectionStyle.System;
            mimicTouchDiagram.SelectionStyle = SelectionStyle.System;

            // Compute the thumbnail size from the touch elements image dimensions.
            int thumbWidth = 0;
            // Each inventory cell is a square large enough for the largest image at its own zoom.
            // Example: a sized element of 30x20 at factor 2 gives 60, so if no image is larger
            // every cell is 63 by 63 after the 3 pixels added below.
            foreach (var element in TouchElement.Elements)
            {
                int factor = (element.Size == ElementSize.All) ? ZoomFactor : 2;
                thumbWidth = Math.Max(thumbWidth, element.InitialImage.Width * factor);
                thumbWidth = Math.Max(thumbWidth, element.InitialImage.Height * factor);
            }
            thumbWidth += 3;

            // Populate inventory
            _inventoryPictureBoxes = new MovablePictureBox[TouchElement.Elements.Length];

            for (int index = 0; index < _inventoryPictureBoxes.Length; index++)
            {
                TouchElement element = TouchElement.Elements[index];

                MovablePictureBox pictureBox = new MovablePictureBox
                {
                    AutoSize = false,
                    TouchElement = element,
                    Movable = false,
                    Size = new Size(thumbWidth, thumbWidth),
                    SelectionStyle = SelectionStyle.System,
                    TabIndex = index,
                    TabStop = true,
                    ZoomFactor = (element.Size == ElementSize.All) ? ZoomFactor : 2,
                    Image = element.InitialImage
                };

                // Double-click and Enter add the element at the first free spot, MouseMove with
                // the left button starts a drag, arrow keys move focus, and Selected keeps a
                // single inventory box selected.
                pictureBox.DoubleClick += pictureBox_DoubleClick;
                pictureBox.KeyDown += pictureBox_KeyDown;
                pictureBox.MouseMove += pictureBox_MouseMove;
                pictureBox.PreviewKeyDown += pictureBox_PreviewKeyDown;
                pictureBox.Selected += pictureBox_Selected;

                inventoryPanel.Controls.Add(pictureBox);
                _inventoryPictureBoxes[index] = pictureBox;
            }

            // Workaround: autoscroll is ignored first time inventory panel width is set
            inventoryPanel.AutoScroll = true;
            inventoryPanel.SizeChanged += (s, e) => inventoryPanel.AutoScroll = true;

            _inventoryPictureBoxes[0].Focus();

            // Connect event handlers

            _statePictureBoxes = statesPanel.Controls.Cast<MovablePictureBox>().ToArray();
            // Each state box keeps one selection within statesPanel and then loads the chosen
            // state into the color box and the discrete editor.
            foreach (var pictureBox in _statePictureBoxes)
            {
                pictureBox.Selected += pictureBox_Selected;
                pictureBox.Selected += (s, e) => OnStateSelected();
            }

            _overlayForm.DragEnter += overlayForm_DragEnter;
            _overlayForm.DragOver += overlayForm_DragOver;
            _overlayForm.DragDrop += overlayForm_DragDrop;
            _overlayForm.DragLeave += (s, e) => _overlayForm.Hide();
            // Closing is cancelled and turned into hiding, so the one overlay is reused by every
            // drag.
            _overlayForm.FormClosing += (s, e) =>
            {
                e.Cancel = true;
                _overlayForm.Hide();
            };

            // Moving items can change which diagram labels overlap side-panel items; removal
            // leaves nothing to edit, so the editors are reset. For diagram moves the labels of
            // selected items are first moved along with them.
            sidePanel.ItemsMoved += (s, e) => UpdateLabelsVisibility();
            sidePanel.ItemsRemoved += (s, e) => ResetControls();
            sidePanel.SelectionChanged += OnSelectionChanged;

            mimicTouchDiagram.ItemsMoved += (s, e) =>
            {
                MoveLabels();
                UpdateLabelsVisibility();
            };
            mimicTouchDiagram.ItemsRemoved += (s, e) => ResetControls();
            mimicTouchDiagram.SelectionChanged += OnSelectionChanged;

            addButton.Click += (s, e) => AddElement();
            removeButton.Click += (s, e) => RemoveSelectedElements();
            clearButton.Click += (s, e) => ClearDiagram();
            elementSizeComboBox.SelectedIndexChanged += (s, e) => UpdateInventoryElementsVisibility();
            inventoryPanel.MouseUp += inventoryPanel_MouseUp;

            label1TextBox.TextChanged += OnLabelTextBoxTextChanged;
            label2TextBox.TextChanged += OnLabelTextBoxTextChanged;
            label3TextBox.TextChanged += OnLabelTextBoxTextChanged;

            // The color box and the context menu item share this handler, which checks
            // changeColorButton.Enabled itself before opening the dialog.
            colorBox.DoubleClick += OnChangeColorButtonClick;
            changeColorButton.Click += OnChangeColorButtonClick;

            statesPanel.EnabledChanged += (s, e) => statesPanel.BackColor = statesPanel.Enabled ? Color.White : SystemColors.Control;

            // Pressing anywhere on the warning cycles through the duplicated states of the
            // reported element.
            duplicatePanel.MouseDown += (s, e) => SelectNextDuplicateState();
            duplicateStateWarningPictureBox.MouseDown += (s, e) => SelectNextDuplicateState();
            duplicateStateWarningLabel.MouseDown += (s, e) => SelectNextDuplicateState();

            mimicTouchDiagram.MouseUp += ShowContextMenu;
            sidePanel.MouseUp += ShowContextMenu;
            backColorMenuItem.Click += (s, e) => ChangeBackgroundColor();
            removeMenuItem.Click += (s, e) => RemoveClickedOnElement();
            colorMenuItem.Click += OnChangeColorButtonClick;

            // Editing a discrete can create or resolve duplicate states, so the warning is
            // recomputed each time.
            discreteEditor.DiscreteStateChanged += (s, e) => CheckDiscretesUniqueness();

            // Nothing is selected yet, so label and state editing start off and only elements of
            // the first size and of ElementSize.All are listed.
            labelEditingPanel.Enabled = false;

            UpdateInventoryElementsVisibility();
            SetStatesControlsEnabled(false);
        }

        /// <summary>
        /// Reached only through the duplicate warning, which is visible only while
        /// CheckDiscretesUniqueness has set both duplicate fields. Selects just the reported
        /// element, then moves to the first duplicated state after the active one, wrapping around.
        /// Example: duplicates {1, 3} with state 1 active select 3; with 3 active no index is
        /// larger, so 1 is selected.
        /// </summary>
        void SelectNextDuplicateState()
        {
            foreach (var pictureBox in mimicTouchDiagram.Items.Concat(sidePanel.Items))
            {
                pictureBox.IsSelected = (pictureBox == _duplicateStateElementPictureBox);
            }

            // Stays -1 when no state box is selected, so the first duplicated index then wins.
            int activeStateIndex = -1;

            for (int i = 0; i < _statePictureBoxes.Length; i++)
            {
                if (_statePictureBoxes[i].IsSelected)
                {
                    activeStateIndex = i;
                    break;
                }
            }

            int stateIndexToSelect = _duplicateStateIndices[0];

            foreach (int duplicateIndex in _duplicateStateIndices)
            {
                if (duplicateIndex > activeStateIndex)
                {
                    stateIndexToSelect = duplicateIndex;
                    break;
                }
            }

            _statePictureBoxes[stateIndexToSelect].IsSelected = true;
        }

        /// <summary>
        /// The element is added only when its bottom fits within the diagram's height; otherwise
        /// nothing happens and no message is shown. The check uses mimicTouchDiagram.Height for
        /// either container.
        /// </summary>
        void AddElement(byte id, ElementSize size)
        {
            var container = GetElementContainer(id);
            MovablePictureBox pictureBox = CreateMovablePictureBox(id, size, container.BackColor);
            pictureBox.Location = GetLocation(pictureBox, container);

            if (pictureBox.Bottom <= mimicTouchDiagram.Height)
            {
                AddElement(pictureBox, container);
            }
        }

        /// <summary>
        /// Drop path: the location was already snapped in DragOver, and the overload below still
        /// corrects it before adding.
        /// </summary>
        void AddElement(byte id, ElementSize size, Point location)
        {
            var container = GetElementContainer(id);
            MovablePictureBox pictureBox = CreateMovablePictureBox(id, size, container.BackColor);
            pictureBox.Location = location;
            AddElement(pictureBox, container);
        }

        /// <summary>
        /// Common end of every add path, including SetMimicElements: enforces the element cap,
        /// fixes the position, hooks the context menu, and moves the element's labels into the side
        /// panel.
        /// </summary>
        void AddElement(MovablePictureBox pictureBox, MovablePictureBoxContainer container)
        {
            // At most 20 elements across both containers; the 21st is refused with a message and
            // the new box is not added.
            if (mimicTouchDiagram.Items.Count + sidePanel.Items.Count == 20)
            {
                SolvoZa.Notifier.Show(Localization.MessageMaximumNumberOfElementsReached);
                return;
            }

            // The corrected spot is also recorded as the last valid location of the box.
            pictureBox.Location = pictureBox.CorrectDestination(pictureBox.Location, container);
            pictureBox.LastValidLocation = pictureBox.Location;
            pictureBox.MouseUp += ShowContextMenu;

            container.Controls.Add(pictureBox);

            // Side panel label controls need special handling.
            foreach (var labelControl in pictureBox.LabelControls)
            {
                // Label Y was computed relative to the element's top in CreateMovablePictureBox,
                // so the element's Top is added here. Example: a label at 34 on an element at Top
                // 100 lands at 134 in the side panel.
                labelControl.Location = new Point(labelControl.Left, labelControl.Top + pictureBox.Top);
                sidePanel.Controls.Add(labelControl);
            }

            // Brought to front and focused so the new element is on top and keyboard input goes to
            // it.
            pictureBox.BringToFront();
            pictureBox.Focus();

            CheckDiscretesUniqueness();
            UpdateLabelsVisibility();
        }

        /// <summary>
        /// Hide labels which would overlap with the side panel.
        /// </summary>
        void UpdateLabelsVisibility()
        {
            var labels = mimicTouchDiagram.Items.SelectMany(x => x.LabelControls);

            foreach (var label in labels)
            {
                label.Visible = !sidePanel.Items.Any(x => x.Bounds.IntersectsWith(label.Bounds));
            }
        }

        /// <summary>
        /// Finds the first free spot scanning downward from the top. In an empty container the loop
        /// is skipped and the element is centred at Y 0. Otherwise each failed spot jumps below the
        /// next child found, attaching under its bottom connector when both connectors fit.
        /// </summary>
        Point GetLocation(MovablePictureBox pictureBox, MovablePictureBoxContainer container)
        {
            Point location = new Point(0, 0);
            int itemsFound = 0;

            while (itemsFound < container.Items.Count)
            {
                if (pictureBox.CanMove(location, container))
                {
                    break; // Found valid location
                }

                // Steps down by ZoomFactor until a child covers the current Y or the container's
                // bottom is passed.
                MovablePictureBox item = container.GetChildAt(location.Y);

                while (item == null && location.Y < container.Height)
                {
                    location.Y += ZoomFactor;
                    item = container.GetChildAt(location.Y);
                }

                if (item == null)
                {
                    break; // No child control below -> Stop
                }

                // Connecting pieces line up: Y goes just past the item's bottom connector and X
                // puts this element's top connector under it.
                if (item.CanConnectDown && pictureBox.CanConnectUp)
                {
                    location.Y = item.Location.Y + item.BottomConnector.Y + ZoomFactor;
                    location.X = item.Location.X + item.BottomConnector.X - pictureBox.TopConnector.X;
                }
                else
                {
                    location.Y = item.Bounds.Bottom + ZoomFactor;
                }
            }

            // X stays 0 unless a connector placement set it; the element is then centred on its
            // connector. Example: container width 200 and connector X 15 give X 85.
            if (location.X == 0)
            {
                if (pictureBox.CanConnectDown)
                {
                    location.X += container.Width / 2 - pictureBox.BottomConnector.X;
                }
                else
                {
                    location.X += container.Width / 2 - pictureBox.TopConnector.X;
                }
            }

            return location;
        }

        /// <summary>
        /// Returns the state of the first selected element, taken from the diagram when it has a
        /// selection and from the side panel otherwise. Returns null when nothing is selected in
        /// either or when no state box is selected.
        /// </summary>
        private State GetSelectedState()
        {
            if (mimicTouchDiagram.SelectedItems.Count + sidePanel.SelectedItems.Count < 1)
            {
                return null;
            }

            MovablePictureBoxContainer container = (mimicTouchDiagram.SelectedItems.Count > 0) ? mimicTouchDiagram : sidePanel;
            container.SelectedItems[0].SelectionStyle = SelectionStyle.System;

            TouchElement touchElement = container.SelectedItems[0].TouchElement;
            State state = null;

            // The selected state box's index is used directly as the index into the element's
            // States.
            for (int i = 0; i < _statePictureBoxes.Length; i++)
            {
                if (_statePictureBoxes[i].IsSelected)
                {
                    state = touchElement.States[i];
                    break;
                }
            }

            return state;
        }

        /// <summary>
        /// Assigns only on a real change, since DragOver calls this on every mouse movement.
        /// </summary>
        void SetThumbnailLocation(Point location)
        {
            if (_thumbnail.Location != location)
            {
                _thumbnail.Location = location;
            }
        }

        void pictureBox_DoubleClick(object sender, EventArgs e)
        {
            TouchElement element = ((MovablePictureBox)sender).TouchElement;
            AddElement(element.Id, element.Size);
        }

        void pictureBox_KeyDown(object sender, KeyEventArgs e)
        {
            TouchElement element = ((MovablePictureBox)sender).TouchElement;

            if (e.KeyCode == Keys.Return)
            {
                AddElement(element.Id, element.Size);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Starts a drag from an inventory box. The thumbnail is placed at the cursor's screen
        /// point and the overlay is shown without stealing focus. DoDragDrop returns only when the
        /// drag ends, so the Hide after it runs on drop and on cancel alike.
        /// </summary>
        void pictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            MovablePictureBox pictureBox = (MovablePictureBox)sender;
            _thumbnail.Image = pictureBox.TouchElement.InitialImage;
            _thumbnail.TouchElement = pictureBox.TouchElement;

            SetThumbnailLocation(pictureBox.PointToScreen(e.Location));
            ShowInactiveTopmost(_overlayForm);

            // Location starts as the (-1, -1) "no valid spot" value, so dropping before any valid
            // DragOver adds nothing.
            var dragState = new DragState
            {
                ElementId = pictureBox.TouchElement.Id,
                ElementSize = pictureBox.TouchElement.Size,
                Location = new Point(-1, -1)
            };
            _overlayForm.DoDragDrop(dragState, DragDropEffects.All);
            _overlayForm.Hide();
        }

        void pictureBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            MovablePictureBox pictureBox = (MovablePictureBox)sender;
            Control destinationChild = null;

            // Each arrow probes a point one pixel beyond the neighbour's margin. Example for Left:
            // x = Left - Margin.Horizontal - 1 and y = Top + 1, so the probe falls inside the box
            // to the left if there is one.
            switch (e.KeyCode)
            {
                case Keys.Left:
                    destinationChild = inventoryPanel.GetChildAtPoint(new Point(pictureBox.Left - pictureBox.Margin.Horizontal - 1, pictureBox.Top + 1));
                    // Marking arrows as input keys makes them reach this control instead of being
                    // used for focus navigation by the form.
                    e.IsInputKey = true;
                    break;
                case Keys.Right:
                    destinationChild = inventoryPanel.GetChildAtPoint(new Point(pictureBox.Right + pictureBox.Margin.Horizontal + 1, pictureBox.Top + 1));
                    e.IsInputKey = true;
                    break;
                case Keys.Up:
                    destinationChild = inventoryPanel.GetChildAtPoint(new Point(pictureBox.Left + 1, pictureBox.Top - pictureBox.Margin.Vertical - 1));
                    e.IsInputKey = true;
                    break;
                case Keys.Down:
                    destinationChild = inventoryPanel.GetChildAtPoint(new Point(pictureBox.Left + 1, pictureBox.Bottom + pictureBox.Margin.Vertical + 1));
                    e.IsInputKey = true;
                    break;
            }

            if (destinationChild != null)
            {
                destinationChild.Focus();
            }
        }

        /// <summary>
        /// Keeps one selected box per parent. When a box becomes selected, every other
        /// MovablePictureBox in the same parent is deselected with _selecting raised, so the
        /// Selected events those deselections raise return at the top.
        /// </summary>
        void pictureBox_Selected(object sender, MovablePictureBoxSelectionEventArgs e)
        {
            if (_selecting)
            {
                return;
            }

            MovablePictureBox pictureBox = (MovablePictureBox)sender;

            if (!pictureBox.IsSelected)
            {
                return;
            }

            MovablePictureBox[] selectedPictureBoxes = pictureBox.Parent.Controls.OfType<MovablePictureBox>()
                .Where(x => x != pictureBox)
                .ToArray();
            _selecting = true;

            foreach (MovablePictureBox selectedPictureBox in selectedPictureBoxes)
            {
                selectedPictureBox.IsSelected = false;
            }

            _selecting = false;
        }

        /// <summary>
        /// Paints the chosen color one pixel inside the box's size and passes the layout table's
        /// background as the second color.
        /// </summary>
        void PaintColorBox(object sender, PaintEventArgs e)
        {
            Rectangle bounds = new Rectangle(0, 0, colorBox.Width - 1, colorBox.Height - 1);
            SolvoZa.ColorBox.Draw(e.Graphics, bounds, colorBox.BackColor, tableLayoutPanel1.BackColor);
        }

        void overlayForm_DragEnter(object sender, DragEventArgs e)
        {
            // Data passed to DoDragDrop is stored under its full type name, so only drags that
            // carry a DragState are accepted.
            if (e.Data.GetDataPresent(typeof(DragState).ToString()))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Recomputes the drop spot on each move and keeps the DragState up to date, so that
        /// DragDrop only has to read it.
        /// </summary>
        void overlayForm_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DragState).ToString()))
            {
                DragState dragState = (DragState)e.Data.GetData(typeof(DragState));
                MovablePictureBoxContainer container = GetElementContainer(dragState.ElementId);
                Point screenPoint = new Point(e.X, e.Y);
                Rectangle rect = new Rectangle(new Point(), container.Size);
                rect.Offset(container.PointToScreen(rect.Location));

                if (rect.Contains(screenPoint))
                {
                    e.Effect = DragDropEffects.Move;
                    // Centres the thumbnail on the cursor, converts to container coordinates,
                    // snaps, then corrects. The result goes back to screen coordinates, so the
                    // thumbnail shows the spot the element would take.
                    dragState.Location = new Point(screenPoint.X - _thumbnail.Width / 2, screenPoint.Y - _thumbnail.Height / 2);
                    dragState.Location = container.PointToClient(dragState.Location);
                    dragState.Location = container.GetSnapPoint(dragState.Location, _thumbnail);
                    dragState.Location = _thumbnail.CorrectDestination(dragState.Location, container);
                    screenPoint = container.PointToScreen(dragState.Location);

                    // A spot the element can't take is turned into the (-1, -1) value and the drop
                    // is refused.
                    if (!_thumbnail.CanMove(dragState.Location, container))
                    {
                        dragState.Location = new Point(-1, -1);
                        e.Effect = DragDropEffects.None;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                    dragState.Location = new Point(-1, -1);
                    // Outside the container the thumbnail just stays centred on the cursor and the
                    // drop is refused.
                    screenPoint = new Point(screenPoint.X - _thumbnail.Width / 2, screenPoint.Y - _thumbnail.Height / 2);
                }

                SetThumbnailLocation(screenPoint);
            }
        }

        void overlayForm_DragDrop(object sender, DragEventArgs e)
        {
            DragState dragState = (DragState)e.Data.GetData(typeof(DragState));

            // Only a spot that DragOver approved is added.
            if (dragState.Location != new Point(-1, -1))
            {
                AddElement(dragState.ElementId, dragState.ElementSize, dragState.Location);
            }

            _overlayForm.Hide();
        }

        void UpdateInventoryElementsVisibility()
        {
            // With no item selected, index 0 is used. ElementSize.All elements stay visible for
            // every size.
            var selectedSize = (ElementSize)((elementSizeComboBox.SelectedIndex > -1) ? elementSizeComboBox.SelectedIndex : 0);
            // Layout is suspended so the panel reflows once for all the visibility changes rather
            // than after each one.
            inventoryPanel.SuspendLayout();

            foreach (var pictureBox in _inventoryPictureBoxes)
            {
                pictureBox.Visible = (pictureBox.TouchElement.Size == selectedSize || pictureBox.TouchElement.Size == ElementSize.All);
            }

            inventoryPanel.ResumeLayout(true);
        }

        /// <summary>
        /// Clicking empty inventory space clears every selection. The handler is detached around
        /// each change so that pictureBox_Selected doesn't react to it.
        /// </summary>
        void inventoryPanel_MouseUp(object sender, MouseEventArgs e)
        {
            foreach (var pictureBox in _inventoryPictureBoxes)
            {
                pictureBox.Selected -= pictureBox_Selected;
                pictureBox.IsSelected = false;
                pictureBox.Selected += pictureBox_Selected;
            }
        }

        /// <summary>
        /// Writes the text into the matching label of the single selected diagram element. That
        /// label's TextChanged handler, set up in CreateMovablePictureBox, copies it into the
        /// element's Labels. Side-panel selections and multiple selections change nothing.
        /// </summary>
        void OnLabelTextBoxTextChanged(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            if (mimicTouchDiagram.SelectedItems.Count == 1)
            {
                LabelPanel[] labelControls = mimicTouchDiagram.SelectedItems[0].LabelControls;

                if (labelControls == null || labelControls.Length == 0)
                    return;

                if (labelControls.Length != 0 && textBox == label1TextBox)
                {
                    labelControls[0].Text = label1TextBox.Text;
                }
                else if (labelControls.Length > 1 && textBox == label2TextBox)
                {
                    labelControls[1].Text = label2TextBox.Text;
                }
                else if (labelControls.Length > 2 && textBox == label3TextBox)
                {
                    labelControls[2].Text = label3TextBox.Text;
                }
            }
        }

        /// <summary>
        /// Opens the color dialog seeded from the color box. The chosen color is applied to states
        /// and the affected images are redrawn.
        /// </summary>
        void OnChangeColorButtonClick(object sender, EventArgs e)
        {
            if (!changeColorButton.Enabled)
                return;

            colorDialog.Color = colorBox.BackColor;

            if (colorDialog.ShowDialog() != DialogResult.OK)
                return;

            Color color = colorDialog.Color;
            colorBox.BackColor = color;
            MovablePictureBoxContainer container = (mimicTouchDiagram.SelectedItems.Count > 0) ? mimicTouchDiagram : sidePanel;

            // With one element selected only its active state changes; the active state is the
            // index of the selected state box.
            if (container.SelectedItems.Count == 1)
            {
                var selectedItem = container.SelectedItems[0];
                int index = Array.FindIndex(_statePictureBoxes, x => x.IsSelected);
                selectedItem.TouchElement.States[index].Color = color;
            }
            else
            {
                // With several elements selected, every state of each of them takes the color.
                var states = container.Items.Where(x => x.IsSelected).SelectMany(x => x.TouchElement.States);

                foreach (var state in states)
                {
                    state.Color = color;
                }
            }

            // Redraws each selected element with state 0's new colors, then UpdateControls
            // refreshes the state thumbnails.
            var selectedPictureBoxes = container.Items.Where(x => x.IsSelected);

            foreach (var pb in selectedPictureBoxes)
            {
                ReplaceImage(pb);
            }

            UpdateControls(container);
        }

        /// <summary>
        /// Edits color entry 19 of the configuration and applies it; a cancelled dialog or an
        /// unchanged color leaves everything as it is.
        /// </summary>
        void ChangeBackgroundColor()
        {
            colorDialog.Color = _cfg.Colors[19].Color;

            if (colorDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            if (colorDialog.Color.Equals(_cfg.Colors[19].Color))
            {
                return;
            }
            _cfg.Colors[19].Color = colorDialog.Color;

            SetBackgroundColor(colorDialog.Color);
        }

        /// <summary>
        /// Sets the diagram background and derives a contrasting side-panel color. Every element is
        /// redrawn, because ReplaceImage recolors against the diagram's background.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
            mimicTouchDiagram.BackColor = color;
            float b = color.GetBrightness();
            // A bright background darkens and a dim one lightens, both by brightness + 0.3.
            // Example: brightness 0.8 uses Dark with 1.1, and 0.2 uses Light with 0.5.
            sidePanel.BackColor = (b > 0.5) ? ControlPaint.Dark(color, b + 0.3f) : ControlPaint.Light(color, b + 0.3f);

            foreach (LabelPanel lp in sidePanel.Controls.OfType<LabelPanel>())
            {
                lp.UpdateLabel();
            }

            foreach (MovablePictureBox pb in mimicTouchDiagram.Items)
            {
                ReplaceImage(pb);
            }

            foreach (MovablePictureBox pb in sidePanel.Items)
            {
                ReplaceImage(pb);
            }

            UpdateControls(mimicTouchDiagram);
            UpdateControls(sidePanel);

            UpdateStatesPanelBackground();
        }

        /// <summary>
        /// Shared by both containers. A selection in one clears the other, refreshes the editors
        /// and then makes state 0 the active state. Finally the state is loaded and the panel
        /// background and label visibility are updated.
        /// </summary>
        void OnSelectionChanged(object sender, EventArgs e)
        {
            var container = (MovablePictureBoxContainer)sender;

            if (!_selecting)
            {
                ClearNeighborSelection(container);
            }

            UpdateControls(container);

            foreach (var pb in _statePictureBoxes)
            {
                pb.IsSelected = false;
            }

            // State 0 always becomes active after a selection change, even when its box is hidden.
            _statePictureBoxes[0].IsSelected = true;

            OnStateSelected();
            UpdateStatesPanelBackground();
            UpdateLabelsVisibility();
        }

        /// <summary>
        /// The state strip takes the diagram's background while it shows thumbnails, so they look
        /// as they do on the diagram; when none are visible it uses the control color.
        /// </summary>
        void UpdateStatesPanelBackground()
        {
            bool anyStatePictureBoxVisible = _statePictureBoxes.Any(spb => spb.Visible);

            if (anyStatePictureBoxVisible)
            {
                statesPanel.BackColor = mimicTouchDiagram.BackColor;
            }
            else
            {
                statesPanel.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Loads the label text boxes and state thumbnails for a single selected element; zero or
        /// several selected leave them empty and disabled.
        /// </summary>
        void UpdateControls(MovablePictureBoxContainer sender)
        {
            if (_selecting)
            {
                return;
            }

            LabelPanel[] labelControls = null;
            TouchElement touchElement = null;

            if (sender.SelectedItems.Count == 1)
            {
                labelControls = sender.SelectedItems[0].LabelControls;
                touchElement = sender.SelectedItems[0].TouchElement;

                foreach (var labelControl in labelControls)
                {
                    labelControl.BringToFront();
                }
            }

            // The null-conditional comparison is false when labelControls is null, so everything
            // is disabled without a selected element.
            labelEditingPanel.Enabled = labelControls?.Length > 0;

            label1TextBox.Enabled = labelControls?.Length > 0;
            label1TextBox.Text = labelControls?.ElementAtOrDefault(0)?.Text ?? "";

            label2TextBox.Enabled = labelControls?.Length > 1;
            label2TextBox.Text = labelControls?.ElementAtOrDefault(1)?.Text ?? "";

            label3TextBox.Enabled = labelControls?.Length > 2;
            label3TextBox.Text = labelControls?.ElementAtOrDefault(2)?.Text ?? "";

            // States controls turn on only for elements with more than one state.
            // changeColorButton is set after SetStatesControlsEnabled on purpose: a single-state
            // element can still be recolored.
            bool enabled = touchElement?.States.Length > 1;
            SetStatesControlsEnabled(enabled);
            changeColorButton.Enabled = (sender.SelectedItems.Count > 0);

            for (int i = 0; i < _statePictureBoxes.Length; i++)
            {
                MovablePictureBox pb = _statePictureBoxes[i];

                // Box i is shown only while i is below the element's state count; an element with
                // 3 states shows boxes 0 to 2 and hides the rest.
                if (touchElement != null && touchElement.States.Length > 1 && i < touchElement.States.Length)
                {
                    pb.TouchElement = touchElement;
                    ReplaceImage(pb, i);
                    pb.Size = pb.AutoScrollMinSize;
                    pb.Visible = true;
                }
                else
                {
                    // A hidden box gives up its image. The image is disposed unless it is the
                    // element's shared InitialImage, which other boxes may still show.
                    Image image = pb.Image;
                    TouchElement backupTouchElement = pb.TouchElement;
                    pb.Visible = false;
                    pb.TouchElement = null;
                    pb.Image = null;

                    if (image != null && image != backupTouchElement?.InitialImage)
                    {
                        image.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the other container's selection with _selecting raised, so its SelectionChanged
        /// does not clear this one in turn.
        /// </summary>
        void ClearNeighborSelection(Control sender)
        {
            MovablePictureBoxContainer neighbor = (sender == mimicTouchDiagram) ? sidePanel : mimicTouchDiagram;
            _selecting = true;
            neighbor.ClearSelection();
            _selecting = false;
        }

        /// <summary>
        /// Spreads each selected diagram element's labels evenly over its height and keeps them
        /// level with it in the side panel. The Y value is rounded down to a multiple of
        /// ZoomFactor.
        /// </summary>
        void MoveLabels()
        {
            sidePanel.SuspendLayout();
            var items = mimicTouchDiagram.SelectedItems.Where(x => x.LabelControls?.Length > 0);

            foreach (MovablePictureBox item in items)
            {
                for (int i = 0; i < item.LabelControls.Length; i++)
                {
                    LabelPanel lp = item.LabelControls[i];
                    // Example: an element at Top 100 with height 90 and three 21-pixel labels
                    // gives slots of 30, placing labels at 104, 134 and 164.
                    int top = item.Height / item.LabelControls.Length;
                    Point location = new Point(0, item.Top + top * i + (top - lp.Height) / 2);
                    location.Y /= ZoomFactor;
                    location.Y *= ZoomFactor;
                    lp.Location = location;
                }
            }
            sidePanel.ResumeLayout(true);
        }

        /// <summary>
        /// Run after removals: empties the editors and the state boxes and disposes each state
        /// image that is not an element's InitialImage. It then re-checks duplicates and label
        /// overlap for the elements that are left.
        /// </summary>
        void ResetControls()
        {
            labelEditingPanel.Enabled = false;
            SetStatesControlsEnabled(false);
            label1TextBox.Text = "";
            label2TextBox.Text = "";
            label3TextBox.Text = "";

            foreach (var pb in _statePictureBoxes)
            {
                pb.Visible = false;
                pb.IsSelected = false;
                Image image = pb.Image;
                pb.Image = null;
                if (image != null && image != pb.TouchElement?.InitialImage)
                    image.Dispose();
            }

            // The editor is emptied under the same guard OnStateSelected uses when it loads
            // discretes.
            _selecting = true;
            discreteEditor.Discretes = null;
            _selecting = false;
            CheckDiscretesUniqueness();
            UpdateLabelsVisibility();
        }

        /// <summary>
        /// Right-click only. On an element the menu offers color and remove; on an empty container
        /// area only the background item is shown.
        /// </summary>
        void ShowContextMenu(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            MovablePictureBox pictureBox = (sender as MovablePictureBox);

            if (pictureBox != null)
            {
                colorMenuItem.Visible = true;
                removeMenuItem.Visible = true;
                mimicElementContextMenu.Show(pictureBox, e.Location);
                return;
            }

            MovablePictureBoxContainer container = (sender as MovablePictureBoxContainer);

            if (container != null)
            {
                colorMenuItem.Visible = false;
                removeMenuItem.Visible = false;
                mimicElementContextMenu.Show(container, e.Location);
                return;
            }
        }

        /// <summary>
        /// Removes the right-clicked element. The fallback covers only the diagram's first selected
        /// element, and a box whose parent is not a container is left alone.
        /// </summary>
        void RemoveClickedOnElement()
        {
            // Mono leaves SourceControl empty: the element right-clicked is the one selected
            MovablePictureBox pictureBox = (mimicElementContextMenu.SourceControl as MovablePictureBox) ?? mimicTouchDiagram.SelectedItems.FirstOrDefault();

            if (pictureBox == null)
            {
                return;
            }

            MovablePictureBoxContainer container = (pictureBox.Parent as MovablePictureBoxContainer);

            if (container == null)
            {
                return;
            }

            container.Controls.Remove(pictureBox);
        }

        /// <summary>
        /// The add button uses the selected inventory element; with none selected it does nothing.
        /// </summary>
        void AddElement()
        {
            TouchElement element = _inventoryPictureBoxes
                .FirstOrDefault(x => x.IsSelected)
                ?.TouchElement;

            if (element != null)
            {
                AddElement(element.Id, element.Size);
            }
        }

        void RemoveSelectedElements()
        {
            // Both selections are copied to arrays before removing, so removal does not change the
            // sequences being iterated.
            var selectedItems1 = mimicTouchDiagram.Items.Where(x => x.IsSelected).ToArray();
            var selectedItems2 = sidePanel.Items.Where(x => x.IsSelected).ToArray();

            foreach (var item in selectedItems1)
            {
                mimicTouchDiagram.Controls.Remove(item);
            }

            foreach (var item in selectedItems2)
            {
                sidePanel.Controls.Remove(item);
            }
        }

        /// <summary>
        /// Clearing the side panel's controls also removes the diagram labels placed there.
        /// </summary>
        void ClearDiagram()
        {
            mimicTouchDiagram.Controls.Clear();
            sidePanel.Controls.Clear();
        }

        /// <summary>
        /// Only the first element with duplicate states is reported, checked in the diagram first
        /// and then in the side panel. The warning panel is shown exactly while one exists.
        /// </summary>
        void CheckDiscretesUniqueness()
        {
            _duplicateStateIndices = null;
            _duplicateStateElementPictureBox = null;

            foreach (var pictureBox in mimicTouchDiagram.Items.Concat(sidePanel.Items).Where(x => x.TouchElement != null))
            {
                int[] indices = pictureBox.TouchElement.GetIndicesOfDuplicateStates();

                if (indices.Length > 0)
                {
                    _duplicateStateIndices = indices;
                    _duplicateStateElementPictureBox = pictureBox;
                    break;
                }
            }

            duplicatePanel.Visible = (_duplicateStateElementPictureBox != null);
        }

        /// <summary>
        /// Loads the active state's discretes and color, or clears both when GetSelectedState finds
        /// none; _selecting is raised while the editor is filled.
        /// </summary>
        void OnStateSelected()
        {
            _selecting = true;
            State selectedState = GetSelectedState();

            if (selectedState != null)
            {
                discreteEditor.Discretes = selectedState.Discretes;
                colorBox.BackColor = selectedState.Color;
            }
            else
            {
                discreteEditor.Discretes = null;
                colorBox.BackColor = SystemColors.Control;
            }
            _selecting = false;
        }

        /// <summary>
        /// Writes each element's position into its TouchElement and returns them after a background
        /// element. The background is a white bitmap the size of the side panel, with each visible
        /// diagram label drawn at X 0.
        /// </summary>
        public TouchElement[] GetMimicElements()
        {
            var outElements = new List<TouchElement>();
            Bitmap background = new Bitmap(sidePanel.Width / ZoomFactor, sidePanel.Height / ZoomFactor);

            using (Graphics g = Graphics.FromImage(background))
            {
                g.FillRectangle(Brushes.White, 0, 0, background.Width, background.Height);

                // Labels hidden by side-panel items are left out, using the same overlap test as
                // UpdateLabelsVisibility.
                var labelControls = mimicTouchDiagram.Items.SelectMany(x => x.LabelControls)
                    .Where(x => x.OriginalImage != null && !sidePanel.Items.Any(y => y.Bounds.IntersectsWith(x.Bounds)));

                foreach (var labelControl in labelControls)
                {
                    g.DrawImage(labelControl.OriginalImage, new Point(0, labelControl.Location.Y / ZoomFactor));
                }
            }

            // The background is always the first element in the result.
            outElements.Add(TouchElement.CreateBackground(background));

            foreach (var pictureBox in mimicTouchDiagram.Items.Where(x => x.TouchElement != null))
            {
                // Coordinates are stored as bytes. Example: a diagram element at X 40 exports 104
                // after the 64 offset. In an unchecked context a sum above 255 keeps only its low
                // byte.
                pictureBox.TouchElement.X = (byte)((pictureBox.Location.X + SidePanelWidth) / ZoomFactor);
                pictureBox.TouchElement.Y = (byte)(pictureBox.Location.Y / ZoomFactor);
                outElements.Add(pictureBox.TouchElement);
            }

            foreach (var pictureBox in sidePanel.Items.Where(x => x.TouchElement != null))
            {
                pictureBox.TouchElement.X = (byte)(pictureBox.Location.X / ZoomFactor);
                pictureBox.TouchElement.Y = (byte)(pictureBox.Location.Y / ZoomFactor);
                outElements.Add(pictureBox.TouchElement);
            }            

            return outElements.ToArray();
        }

        /// <summary>
        /// Конфигурация, которую показывает панель Touch: её цвет фона меняет редактор
        /// </summary>
        public TouchConfiguration Configuration
        {
            set { _cfg = value; }
        }

        /// <summary>
        /// Replaces both containers' contents with the given elements, sending lock and warning
        /// elements to the side panel. Selection handlers are kept quiet during the load, and each
        /// element is left unselected. AddElement still applies its 20-element cap, so later
        /// elements beyond it are refused.
        /// </summary>
        public void SetMimicElements(TouchConfiguration cfg, IList<TouchElement> elements)
        {
            mimicTouchDiagram.SuspendLayout();
            sidePanel.SuspendLayout();
            mimicTouchDiagram.Controls.Clear();
            sidePanel.Controls.Clear();
            _cfg = cfg;
            _selecting = true;

            if (elements != null)
            {

                foreach (var element in elements)
                {
                    MovablePictureBoxContainer container = (element.Id == TouchElement.LockId || element.Id == TouchElement.WarnId) ? sidePanel : mimicTouchDiagram;
                    MovablePictureBox pictureBox = CreateMovablePictureBox(element, container.BackColor);

                    if (container == mimicTouchDiagram)
                    {
                        // Diagram elements are shifted left by the side panel's current width,
                        // undoing the offset GetMimicElements adds as far as that width equals
                        // SidePanelWidth.
                        pictureBox.Location = new Point(pictureBox.Left - sidePanel.Width, pictureBox.Top);
                    }

                    AddElement(pictureBox, container);
                    pictureBox.IsSelected = false;
                }
            }

            _selecting = false;
            sidePanel.ResumeLayout(true);
            mimicTouchDiagram.ResumeLayout(true);
            CheckDiscretesUniqueness();
        }

        void SetStatesControlsEnabled(bool enabled)
        {
            statesPanel.Enabled = enabled;
            discreteEditor.Enabled = enabled;
            changeColorButton.Enabled = enabled;
        }

        /// <summary>
        /// Redraws box pb with state i's image, recolored with that state's color against the
        /// diagram background at the box's AutoScrollMinSize. The old image is disposed unless it
        /// is the element's shared InitialImage.
        /// </summary>
        void ReplaceImage(MovablePictureBox pb, int i = 0)
        {
            var image = pb.Image;
            State state = pb.TouchElement.States[i];
            pb.Image = SolvoZa.EsColorConverter.ReplaceColor(state.Image, state.Color, mimicTouchDiagram.BackColor, TouchElement.Palette, pb.AutoScrollMinSize);

            if (image != null && image != pb.TouchElement.InitialImage)
            {
                image.Dispose();
            }
        }

        /// <summary>
        /// Lock and warning elements belong in the side panel; every other id goes to the diagram.
        /// </summary>
        MovablePictureBoxContainer GetElementContainer(byte elementId)
        {
            if (elementId == TouchElement.LockId || elementId == TouchElement.WarnId)
            {
                return sidePanel;
            }
            else
            {
                return mimicTouchDiagram;
            }
        }

        /// <summary>
        /// Creates a fresh copy of the inventory element with this id and size, numbered after
        /// existing discretes. The highest discrete number is taken from the last element of each
        /// container. Example: last items with discretes {3, 7} and {5} give 7. With no discretes
        /// the nullable Max yields null and the value is 0.
        /// </summary>
        MovablePictureBox CreateMovablePictureBox(byte elementId, ElementSize size, Color backColor)
        {
            int maxDiscreteValue = Enumerable.Reverse(mimicTouchDiagram.Items).Take(1)
                .Concat(Enumerable.Reverse(sidePanel.Items).Take(1))
                .Select(x => x.TouchElement)
                .Where(x => x != null)
                .Max(x => x.States.Max(y => y.Discretes.Max(z => (int?)z.Number)))
                .GetValueOrDefault();

            TouchElement baseElement = TouchElement.Elements.First(x => x.Id == elementId && x.Size == size);
            TouchElement element = baseElement.Clone(maxDiscreteValue);
            return CreateMovablePictureBox(element, backColor);
        }

        /// <summary>
        /// Builds a box showing the element's initial image in state 0's color against backColor,
        /// at its stored coordinates. One label panel is created per label.
        /// </summary>
        static MovablePictureBox CreateMovablePictureBox(TouchElement element, Color backColor)
        {
            Image image = SolvoZa.EsColorConverter.ReplaceColor(element.InitialImage, element.States[0].Color, backColor, TouchElement.Palette, new Size());

            MovablePictureBox pictureBox = new MovablePictureBox
            {
                TouchElement = element,
                ZoomFactor = ZoomFactor,
                Image = image,
                Location = new Point(element.X * ZoomFactor, element.Y * ZoomFactor),
                LabelControls = new LabelPanel[element.Labels.Length]
            };

            // Splits the height into one slot per label, with Max guarding against division by
            // zero. Example: height 90 with 3 labels gives 30, so 21-pixel labels sit at 4, 34 and
            // 64 before AddElement adds the element's Top.
            int top = pictureBox.Height / Math.Max(element.Labels.Length, 1);

            for (int i = 0; i < element.Labels.Length; i++)
            {
                LabelPanel label = new LabelPanel(Letter.Telretor5Letters)
                {
                    Size = new Size(SidePanelWidth, 21),
                    Location = new Point(0, top * i + (top - 21) / 2),
                    ZoomFactor = ZoomFactor,
                    LabelIndex = i,
                    Text = element.Labels[i]
                };
                // Keeps the element's Labels array in step with edits; the label is declared
                // inside the loop, so each handler captures its own panel.
                label.TextChanged += (s, e) => element.Labels[label.LabelIndex] = label.Text;
                label.BringToFront();
                pictureBox.LabelControls[i] = label;
            }

            return pictureBox;
        }

        /// <summary>
        /// Shows the overlay above other windows without activating it, so focus stays on the
        /// inventory while the drag begins.
        /// </summary>
        static void ShowInactiveTopmost(Form frm)
        {
            SolvoZa.NativeMethods.ShowWindow(frm.Handle, SW_SHOWNOACTIVATE);
            SolvoZa.NativeMethods.SetWindowPos(frm.Handle.ToInt32(), HWND_TOPMOST, frm.Left, frm.Top, frm.Width, frm.Height, SWP_NOACTIVATE);
        }

        /// <summary>
        /// Drag payload: which inventory element is dragged, and the drop spot DragOver last
        /// approved, or (-1, -1) when there is none.
        /// </summary>
        class DragState
        {
            public byte ElementId
            {
                get;
                set;
            }

            public ElementSize ElementSize
            {
                get;
                set;
            }

            public Point Location
            {
                get;
                set;
            }
        }

        /// <summary>
        /// components also holds the overlay form added in the constructor, so disposing it closes
        /// that form as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip mimicElementContextMenu;
        private System.Windows.Forms.ToolStripMenuItem removeMenuItem;
        private System.Windows.Forms.TextBox label1TextBox;
        private System.Windows.Forms.TextBox label2TextBox;
        private System.Windows.Forms.TextBox label3TextBox;
        private System.Windows.Forms.TableLayoutPanel discreteSettingsPanel;
        private System.Windows.Forms.TableLayoutPanel labelEditingPanel;
        private System.Windows.Forms.PictureBox duplicateStateWarningPictureBox;
        private System.Windows.Forms.Label elementSizeLabel;
        private System.Windows.Forms.TableLayoutPanel hostPanel;
        private System.Windows.Forms.Panel mimicDiagramBorder;
        private System.Windows.Forms.Panel splitter;
        private MovablePictureBoxContainer mimicTouchDiagram;
        private MovablePictureBoxContainer sidePanel;
        private System.Windows.Forms.Panel inventoryBorder;
        private System.Windows.Forms.FlowLayoutPanel inventoryPanel;
        private DiscreteEditor discreteEditor;
        private System.Windows.Forms.Panel statesPanelBorder;
        private System.Windows.Forms.FlowLayoutPanel statesPanel;
        private MovablePictureBox state1PictureBox;
        private MovablePictureBox state2PictureBox;
        private MovablePictureBox state3PictureBox;
        private MovablePictureBox state4PictureBox;
        private MovablePictureBox state5PictureBox;
        private System.Windows.Forms.Label duplicateStateWarningLabel;
        private System.Windows.Forms.Panel duplicatePanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button changeColorButton;
        private System.Windows.Forms.ComboBox elementSizeComboBox;
        private System.Windows.Forms.Panel colorBox;
        private System.Windows.Forms.Label ElementColorLabel;
        private System.Windows.Forms.ToolStripMenuItem backColorMenuItem;
        private System.Windows.Forms.ToolStripMenuItem colorMenuItem;

        /// <summary>
        /// Builds the layout. The side panel and a splitter holding the diagram share one bordered
        /// panel. statesPanel receives the five state boxes in order, which the constructor reads
        /// as _statePictureBoxes. The toolbar and inventory sit below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label labelsLabel;
            System.Windows.Forms.Label activeDiscreteLabel;
            System.Windows.Forms.Label inactiveDiscreteLabel;
            System.Windows.Forms.Panel inactiveDiscretePictureBox;
            System.Windows.Forms.Panel activeDiscretePictureBox;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MimicTouchEditorPanel));
            this.mimicElementContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.backColorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.discreteSettingsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.discreteEditor = new ElleTra.DiscreteEditor();
            this.duplicatePanel = new System.Windows.Forms.Panel();
            this.duplicateStateWarningPictureBox = new System.Windows.Forms.PictureBox();
            this.duplicateStateWarningLabel = new System.Windows.Forms.Label();
            this.labelEditingPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label3TextBox = new System.Windows.Forms.TextBox();
            this.label1TextBox = new System.Windows.Forms.TextBox();
            this.label2TextBox = new System.Windows.Forms.TextBox();
            this.statesPanelBorder = new System.Windows.Forms.Panel();
            this.statesPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.state1PictureBox = new ElleTra.MovablePictureBox();
            this.state2PictureBox = new ElleTra.MovablePictureBox();
            this.state3PictureBox = new ElleTra.MovablePictureBox();
            this.state4PictureBox = new ElleTra.MovablePictureBox();
            this.state5PictureBox = new ElleTra.MovablePictureBox();
            this.ElementColorLabel = new System.Windows.Forms.Label();
            this.elementSizeLabel = new System.Windows.Forms.Label();
            this.hostPanel = new System.Windows.Forms.TableLayoutPanel();
            this.mimicDiagramBorder = new System.Windows.Forms.Panel();
            this.splitter = new System.Windows.Forms.Panel();
            this.mimicTouchDiagram = new ElleTra.MovablePictureBoxContainer();
            this.sidePanel = new ElleTra.MovablePictureBoxContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.inventoryBorder = new System.Windows.Forms.Panel();
            this.inventoryPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.changeColorButton = new System.Windows.Forms.Button();
            this.elementSizeComboBox = new System.Windows.Forms.ComboBox();
            this.colorBox = new System.Windows.Forms.Panel();
            this.colorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            labelsLabel = new System.Windows.Forms.Label();
            activeDiscreteLabel = new System.Windows.Forms.Label();
            inactiveDiscreteLabel = new System.Windows.Forms.Label();
            inactiveDiscretePictureBox = new System.Windows.Forms.Panel();
            activeDiscretePictureBox = new System.Windows.Forms.Panel();
            this.mimicElementContextMenu.SuspendLayout();
            this.discreteSettingsPanel.SuspendLayout();
            this.duplicatePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.duplicateStateWarningPictureBox)).BeginInit();
            this.labelEditingPanel.SuspendLayout();
            this.statesPanelBorder.SuspendLayout();
            this.statesPanel.SuspendLayout();
            this.hostPanel.SuspendLayout();
            this.mimicDiagramBorder.SuspendLayout();
            this.splitter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.inventoryBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelsLabel
            // 
            resources.ApplyResources(labelsLabel, "labelsLabel");
            labelsLabel.Name = "labelsLabel";
            // 
            // activeDiscreteLabel
            // 
            resources.ApplyResources(activeDiscreteLabel, "activeDiscreteLabel");
            activeDiscreteLabel.Name = "activeDiscreteLabel";
            // 
            // inactiveDiscreteLabel
            // 
            resources.ApplyResources(inactiveDiscreteLabel, "inactiveDiscreteLabel");
            inactiveDiscreteLabel.Name = "inactiveDiscreteLabel";
            // 
            // inactiveDiscretePictureBox
            // 
            resources.ApplyResources(inactiveDiscretePictureBox, "inactiveDiscretePictureBox");
            inactiveDiscretePictureBox.BackColor = System.Drawing.Color.YellowGreen;
            inactiveDiscretePictureBox.Name = "inactiveDiscretePictureBox";
            // 
            // activeDiscretePictureBox
            // 
            resources.ApplyResources(activeDiscretePictureBox, "activeDiscretePictureBox");
            activeDiscretePictureBox.BackColor = System.Drawing.Color.OrangeRed;
            activeDiscretePictureBox.Name = "activeDiscretePictureBox";
            // 
            // mimicElementContextMenu
            // 
            this.mimicElementContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backColorMenuItem,
            this.colorMenuItem,
            this.removeMenuItem});
            this.mimicElementContextMenu.Name = "cmsPicture";
            this.mimicElementContextMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            resources.ApplyResources(this.mimicElementContextMenu, "mimicElementContextMenu");
            // 
            // backColorMenuItem
            // 
            this.backColorMenuItem.Name = "backColorMenuItem";
            resources.ApplyResources(this.backColorMenuItem, "backColorMenuItem");
            // 
            // removeMenuItem
            // 
            this.removeMenuItem.Name = "removeMenuItem";
            resources.ApplyResources(this.removeMenuItem, "removeMenuItem");
            // 
            // discreteSettingsPanel
            // 
            resources.ApplyResources(this.discreteSettingsPanel, "discreteSettingsPanel");
            this.discreteSettingsPanel.Controls.Add(this.discreteEditor, 0, 2);
            this.discreteSettingsPanel.Controls.Add(this.duplicatePanel, 0, 1);
            this.discreteSettingsPanel.Controls.Add(inactiveDiscreteLabel, 2, 3);
            this.discreteSettingsPanel.Controls.Add(inactiveDiscretePictureBox, 1, 3);
            this.discreteSettingsPanel.Controls.Add(activeDiscretePictureBox, 1, 2);
            this.discreteSettingsPanel.Controls.Add(activeDiscreteLabel, 2, 2);
            this.discreteSettingsPanel.Controls.Add(this.labelEditingPanel, 3, 2);
            this.discreteSettingsPanel.Controls.Add(this.statesPanelBorder, 0, 0);
            this.discreteSettingsPanel.Name = "discreteSettingsPanel";
            // 
            // discreteEditor
            // 
            resources.ApplyResources(this.discreteEditor, "discreteEditor");
            this.discreteEditor.MaximumStateCount = 8;
            this.discreteEditor.Name = "discreteEditor";
            this.discreteSettingsPanel.SetRowSpan(this.discreteEditor, 4);
            // 
            // duplicatePanel
            // 
            resources.ApplyResources(this.duplicatePanel, "duplicatePanel");
            this.duplicatePanel.BackColor = System.Drawing.Color.LightYellow;
            this.discreteSettingsPanel.SetColumnSpan(this.duplicatePanel, 4);
            this.duplicatePanel.Controls.Add(this.duplicateStateWarningPictureBox);
            this.duplicatePanel.Controls.Add(this.duplicateStateWarningLabel);
            this.duplicatePanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.duplicatePanel.Name = "duplicatePanel";
            // 
            // duplicateStateWarningPictureBox
            // 
            resources.ApplyResources(this.duplicateStateWarningPictureBox, "duplicateStateWarningPictureBox");
            this.duplicateStateWarningPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.duplicateStateWarningPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.duplicateStateWarningPictureBox.Name = "duplicateStateWarningPictureBox";
            this.duplicateStateWarningPictureBox.TabStop = false;
            // 
            // duplicateStateWarningLabel
            // 
            resources.ApplyResources(this.duplicateStateWarningLabel, "duplicateStateWarningLabel");
            this.duplicateStateWarningLabel.AutoEllipsis = true;
            this.duplicateStateWarningLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.duplicateStateWarningLabel.ForeColor = System.Drawing.Color.Firebrick;
            this.duplicateStateWarningLabel.Name = "duplicateStateWarningLabel";
            // 
            // labelEditingPanel
            // 
            resources.ApplyResources(this.labelEditingPanel, "labelEditingPanel");
            this.labelEditingPanel.Controls.Add(this.label3TextBox, 1, 3);
            this.labelEditingPanel.Controls.Add(this.label1TextBox, 1, 1);
            this.labelEditingPanel.Controls.Add(labelsLabel, 1, 0);
            this.labelEditingPanel.Controls.Add(this.label2TextBox, 1, 2);
            this.labelEditingPanel.Name = "labelEditingPanel";
            this.discreteSettingsPanel.SetRowSpan(this.labelEditingPanel, 4);
            // 
            // label3TextBox
            // 
            resources.ApplyResources(this.label3TextBox, "label3TextBox");
            this.label3TextBox.Name = "label3TextBox";
            // 
            // label1TextBox
            // 
            resources.ApplyResources(this.label1TextBox, "label1TextBox");
            this.label1TextBox.Name = "label1TextBox";
            // 
            // label2TextBox
            // 
            resources.ApplyResources(this.label2TextBox, "label2TextBox");
            this.label2TextBox.Name = "label2TextBox";
            // 
            // statesPanelBorder
            // 
            this.statesPanelBorder.AllowDrop = true;
            resources.ApplyResources(this.statesPanelBorder, "statesPanelBorder");
            this.statesPanelBorder.BackColor = System.Drawing.SystemColors.ControlDark;
            this.discreteSettingsPanel.SetColumnSpan(this.statesPanelBorder, 4);
            this.statesPanelBorder.Controls.Add(this.statesPanel);
            this.statesPanelBorder.Name = "statesPanelBorder";
            // 
            // statesPanel
            // 
            this.statesPanel.AllowDrop = true;
            this.statesPanel.BackColor = System.Drawing.Color.White;
            this.statesPanel.Controls.Add(this.state1PictureBox);
            this.statesPanel.Controls.Add(this.state2PictureBox);
            this.statesPanel.Controls.Add(this.state3PictureBox);
            this.statesPanel.Controls.Add(this.state4PictureBox);
            this.statesPanel.Controls.Add(this.state5PictureBox);
            resources.ApplyResources(this.statesPanel, "statesPanel");
            this.statesPanel.Name = "statesPanel";
            this.statesPanel.TabStop = true;
            // 
            // state1PictureBox
            // 
            resources.ApplyResources(this.state1PictureBox, "state1PictureBox");
            this.state1PictureBox.Image = null;
            this.state1PictureBox.Movable = false;
            this.state1PictureBox.Name = "state1PictureBox";
            this.state1PictureBox.SelectionStyle = ElleTra.SelectionStyle.System;
            this.state1PictureBox.TabStop = true;
            this.state1PictureBox.ZoomFactor = 1;
            // 
            // state2PictureBox
            // 
            resources.ApplyResources(this.state2PictureBox, "state2PictureBox");
            this.state2PictureBox.Image = null;
            this.state2PictureBox.Movable = false;
            this.state2PictureBox.Name = "state2PictureBox";
            this.state2PictureBox.SelectionStyle = ElleTra.SelectionStyle.System;
            this.state2PictureBox.ZoomFactor = 1;
            // 
            // state3PictureBox
            // 
            resources.ApplyResources(this.state3PictureBox, "state3PictureBox");
            this.state3PictureBox.Image = null;
            this.state3PictureBox.Movable = false;
            this.state3PictureBox.Name = "state3PictureBox";
            this.state3PictureBox.SelectionStyle = ElleTra.SelectionStyle.System;
            this.state3PictureBox.ZoomFactor = 1;
            // 
            // state4PictureBox
            // 
            resources.ApplyResources(this.state4PictureBox, "state4PictureBox");
            this.state4PictureBox.Image = null;
            this.state4PictureBox.Movable = false;
            this.state4PictureBox.Name = "state4PictureBox";
            this.state4PictureBox.SelectionStyle = ElleTra.SelectionStyle.System;
            this.state4PictureBox.ZoomFactor = 1;
            // 
            // state5PictureBox
            // 
            resources.ApplyResources(this.state5PictureBox, "state5PictureBox");
            this.state5PictureBox.Image = null;
            this.state5PictureBox.Movable = false;
            this.state5PictureBox.Name = "state5PictureBox";
            this.state5PictureBox.SelectionStyle = ElleTra.SelectionStyle.System;
            this.state5PictureBox.ZoomFactor = 1;
            // 
            // ElementColorLabel
            // 
            resources.ApplyResources(this.ElementColorLabel, "ElementColorLabel");
            this.ElementColorLabel.Name = "ElementColorLabel";
            // 
            // elementSizeLabel
            // 
            resources.ApplyResources(this.elementSizeLabel, "elementSizeLabel");
            this.elementSizeLabel.Name = "elementSizeLabel";
            // 
            // hostPanel
            // 
            resources.ApplyResources(this.hostPanel, "hostPanel");
            this.hostPanel.Controls.Add(this.mimicDiagramBorder, 0, 0);
            this.hostPanel.Controls.Add(this.discreteSettingsPanel, 1, 0);
            this.hostPanel.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.hostPanel.Name = "hostPanel";
            // 
            // mimicDiagramBorder
            // 
            this.mimicDiagramBorder.AllowDrop = true;
            this.mimicDiagramBorder.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mimicDiagramBorder.Controls.Add(this.splitter);
            this.mimicDiagramBorder.Controls.Add(this.sidePanel);
            resources.ApplyResources(this.mimicDiagramBorder, "mimicDiagramBorder");
            this.mimicDiagramBorder.Name = "mimicDiagramBorder";
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.SystemColors.Control;
            this.splitter.Controls.Add(this.mimicTouchDiagram);
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            // 
            // mimicTouchDiagram
            // 
            this.mimicTouchDiagram.AllowDrop = true;
            this.mimicTouchDiagram.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.mimicTouchDiagram, "mimicTouchDiagram");
            this.mimicTouchDiagram.Name = "mimicTouchDiagram";
            this.mimicTouchDiagram.OnlyOneItemPerRow = true;
            // 
            // sidePanel
            // 
            this.sidePanel.AllowDrop = true;
            this.sidePanel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.sidePanel, "sidePanel");
            this.sidePanel.Name = "sidePanel";
            this.sidePanel.OnlyOneItemPerRow = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.hostPanel.SetColumnSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.Controls.Add(this.colorBox, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.inventoryBorder, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.changeColorButton, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.addButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.removeButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.clearButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.elementSizeComboBox, 9, 0);
            this.tableLayoutPanel1.Controls.Add(this.elementSizeLabel, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.ElementColorLabel, 4, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // inventoryBorder
            // 
            this.inventoryBorder.AllowDrop = true;
            resources.ApplyResources(this.inventoryBorder, "inventoryBorder");
            this.inventoryBorder.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tableLayoutPanel1.SetColumnSpan(this.inventoryBorder, 10);
            this.inventoryBorder.Controls.Add(this.inventoryPanel);
            this.inventoryBorder.Name = "inventoryBorder";
            // 
            // inventoryPanel
            // 
            this.inventoryPanel.AllowDrop = true;
            this.inventoryPanel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.inventoryPanel, "inventoryPanel");
            this.inventoryPanel.Name = "inventoryPanel";
            this.inventoryPanel.TabStop = true;
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            // 
            // removeButton
            // 
            resources.ApplyResources(this.removeButton, "removeButton");
            this.removeButton.Name = "removeButton";
            this.removeButton.UseVisualStyleBackColor = true;
            // 
            // clearButton
            // 
            resources.ApplyResources(this.clearButton, "clearButton");
            this.clearButton.Name = "clearButton";
            this.clearButton.UseVisualStyleBackColor = true;
            // 
            // changeColorButton
            // 
            resources.ApplyResources(this.changeColorButton, "changeColorButton");
            this.changeColorButton.Name = "changeColorButton";
            this.changeColorButton.UseVisualStyleBackColor = true;
            // 
            // elementSizeComboBox
            // 
            resources.ApplyResources(this.elementSizeComboBox, "elementSizeComboBox");
            this.elementSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.elementSizeComboBox.FormattingEnabled = true;
            this.elementSizeComboBox.Name = "elementSizeComboBox";
            // 
            // colorBox
            // 
            resources.ApplyResources(this.colorBox, "colorBox");
            this.colorBox.Name = "colorBox";
            this.colorBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintColorBox);
            // 
            // colorMenuItem
            // 
            this.colorMenuItem.Name = "colorMenuItem";
            resources.ApplyResources(this.colorMenuItem, "colorMenuItem");
            // 
            // MimicTouchEditorPanel
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hostPanel);
            this.Name = "MimicTouchEditorPanel";
            this.mimicElementContextMenu.ResumeLayout(false);
            this.discreteSettingsPanel.ResumeLayout(false);
            this.discreteSettingsPanel.PerformLayout();
            this.duplicatePanel.ResumeLayout(false);
            this.duplicatePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.duplicateStateWarningPictureBox)).EndInit();
            this.labelEditingPanel.ResumeLayout(false);
            this.labelEditingPanel.PerformLayout();
            this.statesPanelBorder.ResumeLayout(false);
            this.statesPanel.ResumeLayout(false);
            this.hostPanel.ResumeLayout(false);
            this.hostPanel.PerformLayout();
            this.mimicDiagramBorder.ResumeLayout(false);
            this.splitter.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.inventoryBorder.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
