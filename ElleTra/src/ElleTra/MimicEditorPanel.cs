/*
 * Edits a 128x64 indicator diagram shown four times enlarged, with a toolbar, a palette of
 * elements of the chosen size, the diagram surface and a discrete editor. Each picture box on the
 * diagram keeps its MimicElement in Tag. Palette double clicks and the add button place fresh
 * copies made by MimicElement.Create. Selection changes refresh the label box, the state list and
 * the discrete editor. SetMimicElements loads elements and skips the background one.
 * GetMimicElements writes back unzoomed positions and puts a new background element first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleTra.Properties;
using IED.MimicDiagram;

namespace ElleTra
{
    /// <summary>
    /// Редактор мнемосхемы индикатора модели Mimic (аналог MimicTouchEditorPanel для модели Touch):
    /// элементы из перечня добавляются двойным щелчком или кнопкой, перемещаются мышью и клавишами;
    /// у выбранного элемента задаются надпись и дискреты каждого состояния.
    /// </summary>
    public class MimicEditorPanel : UserControl
    {
        /// <summary>
        /// The size in indicator pixels; each one is shown as a ZoomFactor-by-ZoomFactor block.
        /// </summary>
        public static readonly Size DiagramSize = new Size(128, 64);
        static readonly int ZoomFactor = 4;

        readonly MovablePictureBoxContainer diagram = new MovablePictureBoxContainer { BackColor = Color.White, SelectionStyle = SelectionStyle.System };
        readonly FlowLayoutPanel inventoryPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 96, AutoScroll = true, BackColor = Color.White };
        readonly ComboBox elementSizeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
        readonly TextBox labelTextBox = new TextBox { Width = 110, MaxLength = MimicElement.MaxLabelLength };
        readonly ComboBox stateComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 50 };
        readonly DiscreteEditor discreteEditor = new DiscreteEditor { Dock = DockStyle.Right, Width = 240 };
        /// <summary>
        /// True while UpdateControls fills the controls, so that filling labelTextBox does not
        /// write back into the element.
        /// </summary>
        bool _updating;

        public MimicEditorPanel()
        {
            var resources = new ComponentResourceManager(typeof(MimicEditorPanel));
            var toolbar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, Padding = new Padding(0, 3, 0, 0) };
            // Each name is both the control name and its resource key. Its ending picks the kind:
            // "Button" makes a button, "Label" makes a label, and any other name takes one of the
            // three field controls. Array order is the toolbar order.
            foreach (string name in new[] { "addButton", "removeButton", "clearButton", "elementSizeLabel", "elementSizeComboBox", "labelLabel", "labelTextBox", "stateLabel", "stateComboBox" })
            {
                Control control;
                if (name.EndsWith("Button"))
                    control = new Button { AutoSize = true };
                else if (name.EndsWith("Label"))
                    control = new Label { AutoSize = true, Margin = new Padding(9, 7, 0, 0) };
                else
                    control = name == "labelTextBox" ? (Control)labelTextBox : name == "stateComboBox" ? stateComboBox : elementSizeComboBox;
                control.Name = name;
                resources.ApplyResources(control, name);
                toolbar.Controls.Add(control);
            }
            // Buttons are found by the names set in the loop above.
            toolbar.Controls["addButton"].Click += (s, e) => AddSelectedInventoryElement();
            toolbar.Controls["removeButton"].Click += (s, e) => RemoveSelectedElements();
            toolbar.Controls["clearButton"].Click += (s, e) => ClearDiagram();

            // 128x64 times 4 gives 512x256 screen pixels. The border panel is 2 pixels larger, so
            // the diagram at (1,1) gets a one-pixel frame.
            diagram.Size = new Size(DiagramSize.Width * ZoomFactor, DiagramSize.Height * ZoomFactor);
            diagram.Location = new Point(1, 1);
            var border = new Panel { BackColor = SystemColors.ControlDark, Size = diagram.Size + new Size(2, 2), Location = new Point(3, 6) };
            border.Controls.Add(diagram);
            var host = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            host.Controls.Add(border);

            // The Fill host is added first, so it takes only the space the toolbar, palette and
            // discrete editor leave.
            Controls.Add(host);
            Controls.Add(discreteEditor);
            Controls.Add(inventoryPanel);
            Controls.Add(toolbar);
            Name = "MimicEditorPanel";
            Size = new Size(820, 420);

            elementSizeComboBox.Items.AddRange(new object[] { Localization.ElementSizeSmall, Localization.ElementSizeMedium, Localization.ElementSizeLarge });
            elementSizeComboBox.SelectedIndexChanged += (s, e) => UpdateInventory();
            // Set after the handler is attached, so the palette is filled with the small elements
            // at once.
            elementSizeComboBox.SelectedIndex = 0;
            diagram.SelectionChanged += (s, e) => UpdateControls();
            diagram.ItemsRemoved += (s, e) => UpdateControls();
            // Only the first label is editable.
            labelTextBox.TextChanged += (s, e) =>
            {
                MimicElement element = SelectedElement;
                if (!_updating && element != null && element.Labels.Length > 0)
                    element.Labels[0] = labelTextBox.Text;
            };
            stateComboBox.SelectedIndexChanged += (s, e) => UpdateDiscretes();
            UpdateControls();
        }

        /// <summary>
        /// Null unless exactly one item is selected, so a multiple selection disables label and
        /// state editing.
        /// </summary>
        MimicElement SelectedElement => diagram.SelectedItems.Count == 1 ? (MimicElement)diagram.SelectedItems[0].Tag : null;

        void UpdateInventory()
        {
            // Math.Max maps a missing selection (-1) to the first size.
            var size = (ElementSize)Math.Max(0, elementSizeComboBox.SelectedIndex);
            inventoryPanel.Controls.Clear();
            // The background element is left out of the palette because GetMimicElements adds it
            // itself.
            foreach (MimicElement element in MimicElement.Elements.Where(x => x.Size == size && x.Id != MimicElement.BackgroundId))
            {
                MovablePictureBox pictureBox = CreatePictureBox(element);
                // Palette pictures cannot be dragged; double clicking one adds a new copy to the
                // diagram.
                pictureBox.Movable = false;
                pictureBox.DoubleClick += (s, e) => AddElement(MimicElement.Create(element.Id, element.Size));
                // Keeps at most one palette picture selected, which is the one the add button
                // uses.
                pictureBox.Selected += (s, e) =>
                {
                    if (pictureBox.IsSelected)
                        foreach (var other in inventoryPanel.Controls.OfType<MovablePictureBox>().Where(x => x != pictureBox))
                            other.IsSelected = false;
                };
                inventoryPanel.Controls.Add(pictureBox);
            }
        }

        static MovablePictureBox CreatePictureBox(MimicElement element)
        {
            return new MovablePictureBox
            {
                Tag = element,
                ZoomFactor = ZoomFactor,
                Image = element.States[0].Image,
                SelectionStyle = SelectionStyle.System,
                Location = new Point(element.X * ZoomFactor, element.Y * ZoomFactor)
            };
        }

        void AddSelectedInventoryElement()
        {
            // Nothing is added when no palette picture is selected.
            var element = (MimicElement)inventoryPanel.Controls.OfType<MovablePictureBox>().FirstOrDefault(x => x.IsSelected)?.Tag;
            if (element != null)
                AddElement(MimicElement.Create(element.Id, element.Size));
        }

        void AddElement(MimicElement element)
        {
            // a file holds at most 20 elements (MainForm.OpenFile)
            if (diagram.Items.Count >= 20)
            {
                SolvoZa.Notifier.Show(Localization.MessageMaximumNumberOfElementsReached);
                return;
            }
            MovablePictureBox pictureBox = CreatePictureBox(element);
            // Positions are tried in ZoomFactor steps, row by row from the top left, and the first
            // free one is used. If none fits, the element is not added.
            for (int y = 0; y + pictureBox.Height <= diagram.Height; y += ZoomFactor)
                for (int x = 0; x + pictureBox.Width <= diagram.Width; x += ZoomFactor)
                    if (pictureBox.CanMove(new Point(x, y), diagram))
                    {
                        pictureBox.Location = pictureBox.LastValidLocation = new Point(x, y);
                        diagram.Controls.Add(pictureBox);
                        // The new element becomes the only selection, and the SelectionChanged
                        // handler then refreshes the editing controls.
                        diagram.ClearSelection();
                        pictureBox.IsSelected = true;
                        return;
                    }
        }

        void RemoveSelectedElements()
        {
            // A copy is iterated because each Dispose changes the diagram's contents.
            foreach (MovablePictureBox pictureBox in diagram.SelectedItems.ToArray())
                pictureBox.Dispose();
        }

        // disposing a picture box also takes it off the diagram
        void ClearDiagram()
        {
            foreach (Control control in diagram.Controls.Cast<Control>().ToArray())
                control.Dispose();
        }

        void UpdateControls()
        {
            MimicElement element = SelectedElement;
            _updating = true;
            labelTextBox.Enabled = element != null && element.Labels.Length > 0;
            // The box is emptied while disabled.
            labelTextBox.Text = labelTextBox.Enabled ? element.Labels[0] : "";
            stateComboBox.Items.Clear();
            if (element != null)
                stateComboBox.Items.AddRange(Enumerable.Range(1, element.States.Length).Cast<object>().ToArray());
            stateComboBox.Enabled = element != null;
            // The flag is cleared before SelectedIndex is set, and only the label box handler
            // checks it.
            _updating = false;
            if (element != null)
                stateComboBox.SelectedIndex = 0;
            // Runs here as well so that the discrete editor is cleared when there is no single
            // selection.
            UpdateDiscretes();
        }

        void UpdateDiscretes()
        {
            MimicElement element = SelectedElement;
            // The editor gets the chosen state's Discretes, or null when no element or no state is
            // selected.
            discreteEditor.Discretes = element != null && stateComboBox.SelectedIndex >= 0 ? element.States[stateComboBox.SelectedIndex].Discretes : null;
        }

        public MimicElement[] GetMimicElements()
        {
            // A new Small background element always comes first.
            var result = new List<MimicElement> { MimicElement.Create(MimicElement.BackgroundId, ElementSize.Small) };
            foreach (MovablePictureBox pictureBox in diagram.Items)
            {
                var element = (MimicElement)pictureBox.Tag;
                // Screen position goes back to indicator pixels, e.g. Left 40 / 4 = 10.
                element.X = (byte)(pictureBox.Left / ZoomFactor);
                element.Y = (byte)(pictureBox.Top / ZoomFactor);
                // The element objects from Tag are changed in place and returned, not copies.
                result.Add(element);
            }
            return result.ToArray();
        }

        public void SetMimicElements(IList<MimicElement> elements)
        {
            ClearDiagram();
            // A null list is treated as empty.
            foreach (MimicElement element in elements ?? new MimicElement[0])
            {
                if (element.Id == MimicElement.BackgroundId)
                    continue;
                // The position comes from element X and Y times ZoomFactor, with no overlap or
                // bounds check.
                MovablePictureBox pictureBox = CreatePictureBox(element);
                pictureBox.LastValidLocation = pictureBox.Location;
                diagram.Controls.Add(pictureBox);
            }
            UpdateControls();
        }
    }
}
