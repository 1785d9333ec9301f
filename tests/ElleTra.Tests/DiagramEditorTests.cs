/*
 * Drives the diagram editor panels through their private controls and protected event methods,
 * using the Ui helper to reach fields by name and to raise events. The touch and mimic tests place
 * elements from the inventory, set a label and a discrete state, and move the selection with an
 * arrow key. They then read the elements back, round-trip them through the serializers, and remove
 * them. Other tests cover the mimic table editor's row and screen limits, touch diagram bytes, XML
 * element reading, and the display mode dialog.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleTra;
using IED;
using IED.MimicDiagram;
using SolvoZa;
using Xunit;

namespace ElleTra.Tests
{
    public class DiagramEditorTests
    {
        static void AddFromInventory(Control inventory, Func<MovablePictureBox, bool> which)
        {
            // Double-clicking an inventory picture places its element on the diagram; First throws
            // if no inventory item matches the predicate.
            MovablePictureBox item = inventory.Controls.OfType<MovablePictureBox>().First(which);
            Ui.Raise(item, "OnDoubleClick", EventArgs.Empty);
        }

        static void ClickDiscrete(DiscreteEditor editor, int number)
        {
            // Discretes are numbered from 1, so number 5 picks _boxes[4]. A single left mouse-down
            // on the box is expected to mark that discrete true.
            DiscreteBox box = Ui.Field<DiscreteBox[]>(editor, "_boxes")[number - 1];
            Ui.Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        }

        [Fact]
        public void TouchEditorPlacesMovesLabelsAndRemovesElements()
        {
            var editor = new MimicTouchEditorPanel();
            var configuration = (TouchConfiguration)IndicatorConfiguration.GetConfiguration(IndicatorModel.Touch);
            using (var ui = new Ui(editor))
            {
                // Starting from no touch elements, the inventory elements with ids 49 and 1 are
                // placed in that order.
                editor.SetMimicElements(configuration, new TouchElement[0]);
                var inventory = Ui.Field<FlowLayoutPanel>(editor, "inventoryPanel");
                var diagram = Ui.Field<MovablePictureBoxContainer>(editor, "mimicTouchDiagram");
                AddFromInventory(inventory, p => p.TouchElement.Id == 49);
                AddFromInventory(inventory, p => p.TouchElement.Id == 1);

                MovablePictureBox placed = diagram.Items[0];
                placed.IsSelected = true;
                // Pumping messages lets the selection reach the editor's property controls before
                // the label text and discrete are set on them.
                Application.DoEvents();
                Ui.Field<TextBox>(editor, "label1TextBox").Text = "QF1";
                ClickDiscrete(Ui.Field<DiscreteEditor>(editor, "discreteEditor"), 5);
                // The right arrow moves the selected element, and the assertion below expects a
                // step of 64 pixels in X.
                Ui.Raise(diagram, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Right));

                TouchElement[] elements = editor.GetMimicElements();
                // GetMimicElements puts the background element first, so the placed elements start
                // at index 1.
                Assert.Equal(new byte[] { TouchElement.BackgroundId, 49, 1 }, elements.Select(e => e.Id));
                Assert.Equal("QF1", elements[1].Labels[0]);
                Assert.Equal(placed.Left + 64, elements[1].X);
                Assert.Contains(new Discrete(5, true), elements[1].States[0].Discretes);

                // The serializer is given the elements including the background, yet only the
                // placed elements come back, so read[0] matches elements[1].
                TouchElement[] read = ElementTouchSerializer.Deserialize(ElementTouchSerializer.Serialize(elements, Color.White));
                Assert.Equal(elements.Skip(1).Select(e => (e.Id, e.X, e.Y)), read.Select(e => (e.Id, e.X, e.Y)));
                Assert.Equal("QF1", read[0].Labels[0]);
                Assert.Contains(new Discrete(5, true), read[0].States[0].Discretes);

                Ui.Raise(Ui.Field<Button>(editor, "removeButton"), "OnClick", EventArgs.Empty);
                Assert.Single(diagram.Items);

                MovablePictureBox clicked = diagram.Items[0];
                // The element is deselected first, so the context menu's remove is expected to act
                // on the element under the right click.
                clicked.IsSelected = false;
                Ui.Raise(clicked, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                Ui.Field<ToolStripMenuItem>(editor, "removeMenuItem").PerformClick();
                Assert.Empty(diagram.Items);
                // After the removals, the first label box still carries the touch element's
                // maximum label length.
                Assert.Equal(TouchElement.MaxLabelLength, Ui.Field<TextBox>(editor, "label1TextBox").MaxLength);
            }
        }
    
        [Fact]
        public void MimicEditorPlacesLabelsAndRemovesElements()
        {
            var editor = new MimicEditorPanel();
            using (var ui = new Ui(editor))
            {
                var inventory = Ui.Field<FlowLayoutPanel>(editor, "inventoryPanel");
                var diagram = Ui.Field<MovablePictureBoxContainer>(editor, "diagram");
                AddFromInventory(inventory, p => ((MimicElement)p.Tag).Id == 2);
                AddFromInventory(inventory, p => ((MimicElement)p.Tag).Id == 4);
                Assert.Equal(2, diagram.Items.Count);
                // The two placed elements must not overlap, so placement finds a free spot instead
                // of stacking them.
                Assert.False(diagram.Items[0].Bounds.IntersectsWith(diagram.Items[1].Bounds));

                diagram.ClearSelection();
                diagram.Items[0].IsSelected = true;
                Ui.Field<TextBox>(editor, "labelTextBox").Text = "Q1";
                ClickDiscrete(Ui.Field<DiscreteEditor>(editor, "discreteEditor"), 3);
                // The down arrow moves the selection one step. Element coordinates are diagram
                // pixels divided by four, so a Top of 4 gives the expected Y of 1.
                Ui.Raise(diagram, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Down));

                MimicElement[] elements = editor.GetMimicElements();
                Assert.Equal(new byte[] { MimicElement.BackgroundId, 2, 4 }, elements.Select(e => e.Id));
                Assert.Equal((diagram.Items[0].Left / 4, diagram.Items[0].Top / 4), (elements[1].X, elements[1].Y));
                Assert.Equal(1, elements[1].Y);

                MimicElement[] read = ElementSerializer.Deserialize(ElementSerializer.Serialize(elements.Skip(1).ToArray()), 0);
                Assert.Equal(new byte[] { 2, 4 }, read.Select(e => e.Id));
                Assert.Equal("Q1", read[0].Labels[0]);
                Assert.Equal(new Discrete(3, true), read[0].States[0].Discretes.Single());

                // The remove button is looked up by control name across the whole control tree
                // rather than through a field.
                Ui.Raise(editor.Controls.Find("removeButton", true)[0], "OnClick", EventArgs.Empty);
                Assert.Single(diagram.Items);
                // Loading the read elements replaces the diagram contents, so the count returns to
                // two rather than growing to three.
                editor.SetMimicElements(read);
                Assert.Equal(2, diagram.Items.Count);
                // Twenty more placements are requested on top of two, but the count stops at 20.
                // The Ui helper records the maximum-elements message shown instead.
                for (int i = 0; i < 20; i++)
                    AddFromInventory(inventory, p => ((MimicElement)p.Tag).Id == 2);
                Assert.Equal(20, diagram.Items.Count);
                Assert.Equal(ElleTra.Properties.Localization.MessageMaximumNumberOfElementsReached, ui.Message);
            }
        }

        [Fact]
        public void TableEditorInTheMimicPanelShowsEditsAndKeepsThemUpToItsLimits()
        {
            var panel = new MimicConfigurationPanel();
            using (var ui = new Ui(panel))
            {
                // The table page is selected and messages are pumped before any control of the
                // table editor is used.
                Ui.Field<ListPageControl>(panel, "listPageControl").SelectedPage = Ui.Field<Page>(panel, "pgMimicTable");
                Application.DoEvents();
                var editor = Ui.Field<MimicTableEditor>(panel, "mimicTableEditor");
                Button addRow = Ui.Field<Button>(editor, "addRowButton"), addScreen = Ui.Field<Button>(editor, "addScreenButton");
                var rowsView = Ui.Field<DataGridView>(editor, "rowsView");
                var screenRowsView = Ui.Field<DataGridView>(editor, "screenRowsView");
                // Adding MaxRowCount rows disables the add button and leaves the last row
                // selected; the same limit and selection apply to screens below.
                for (int i = 0; i < TableViewModel.MaxRowCount; i++)
                    Ui.Raise(addRow, "OnClick", EventArgs.Empty);
                Assert.False(addRow.Enabled);
                Assert.Equal(TableViewModel.MaxRowCount, rowsView.Rows.Count);
                Assert.True(Ui.Field<Button>(editor, "removeRowButton").Enabled);
                Assert.Same(editor.ViewModel.Rows.Last(), editor.ViewModel.SelectedRow);
                for (int i = 0; i < TableViewModel.MaxScreenCount; i++)
                    Ui.Raise(addScreen, "OnClick", EventArgs.Empty);
                Assert.False(addScreen.Enabled);
                Assert.Same(editor.ViewModel.Screens.Last(), editor.ViewModel.SelectedScreen);
                // Row 31 is used, so MaxRowCount is at least 32. The second column of the screen
                // rows grid shows each row's title.
                Assert.Equal(editor.ViewModel.Rows[31].Title, screenRowsView[1, 31].Value);

                screenRowsView.CurrentCell = screenRowsView[0, 31];
                // Clicking the first-column cell of row 31 adds that row to the last screen.
                Ui.Raise(screenRowsView, "OnCellContentClick", new DataGridViewCellEventArgs(0, 31));
                Table table = panel.GetMimicTable();
                Assert.Equal(new[] { 31 }, table.Screens.Last().RowIndices);
                editor.ViewModel.SelectedRow = editor.ViewModel.Rows[0];
                Ui.Raise(Ui.Field<Button>(editor, "removeRowButton"), "OnClick", EventArgs.Empty);
                Assert.Equal(TableViewModel.MaxRowCount - 1, table.Rows.Count);
                Assert.True(addRow.Enabled);
                // Removing row 0 shifts later indices down, so the screen's row 31 becomes 30 and
                // the add-row button is enabled again.
                Assert.Equal(new[] { 30 }, table.Screens.Last().RowIndices);

                editor.ViewModel.RowTitleAlign = Align.Right;
                // Loading the table back into the panel after setting the alignment checks that
                // the alignment is written into the table's cells.
                panel.SetMimicDiagram(new MimicElement[0], table);
                Assert.Equal(Align.Right, panel.GetMimicTable().Rows[0].Cells[0].TextAlign);
                Assert.Equal(TableViewModel.MaxRowCount - 1, rowsView.Rows.Count);
                Ui.Raise(Ui.Field<Button>(editor, "clearScreensButton"), "OnClick", EventArgs.Empty);
                // The table taken earlier is emptied as well, so the object returned by
                // GetMimicTable follows the editor's later changes.
                Assert.Empty(table.Screens);
                Assert.True(addScreen.Enabled);
            }
        }

        [Fact]
        public void TouchDiagramBytesAndDiagramFilesReadBackWhole()
        {
            // A full-size element with id 49 is serialized and rebuilt as a diagram, and the first
            // pixel of its image is expected to be fully opaque.
            byte[] bytes = ElementTouchSerializer.Serialize(new[] { TouchElement.Create(49, ElementSize.All) }, Color.White);
            var image = (Bitmap)new MimicDiagramTouch(bytes).Mimics()[0].States[0].imageElement.InitialImage;
            Assert.Equal(255, image.GetPixel(0, 0).A);
            // Creating the same element from four 10-byte images must also succeed.
            Assert.NotNull(TouchElement.Create(49, ElementSize.All, Enumerable.Repeat(new byte[10], 4).ToList()));

            string labels = string.Concat(Enumerable.Repeat("<Label>L</Label>", 6));
            // Both XML elements carry six labels; only one has a Type attribute, and both must
            // keep X and Y when written back.
            foreach (string xml in new[] { $"<E Size=\"All\" Id=\"49\" X=\"3\" Y=\"4\" Type=\"52\"><Labels>{labels}</Labels></E>",
                                           $"<E Size=\"Medium\" Id=\"2\" X=\"3\" Y=\"4\"><Labels>{labels}</Labels></E>" })
            {
                var element = new ElleTra.SerializedMimicObject();
                // Reading runs on a task with a five-second limit, so a read that never returns
                // fails the test instead of hanging it.
                Assert.True(System.Threading.Tasks.Task.Run(() => element.ReadXml(System.Xml.XmlReader.Create(new System.IO.StringReader(xml)))).Wait(5000));
                var written = new System.Text.StringBuilder();
                using (var writer = System.Xml.XmlWriter.Create(written))
                {
                    writer.WriteStartElement("E");
                    element.WriteXml(writer);
                    writer.WriteEndElement();
                }
                Assert.Contains("X=\"3\" Y=\"4\"", written.ToString());
            }
        }

        [Fact]
        public void DisplayModeDialogReturnsTheItemsEdited()
        {
            var items = new RestrictedList<IndicatorDisplayItem>(4) { IndicatorDisplayItem.PhaseAVoltage, IndicatorDisplayItem.Frequency };
            using (var dialog = new DisplayModeEditorDialog(items))
            {
                // The dialog shows one combo box per slot of the four-slot list. Slots beyond the
                // two given items start as Empty, which is why the result holds Empty at index 2.
                var combos = dialog.Controls.OfType<ComboBox>().ToArray();
                Assert.Equal(4, combos.Length);
                combos[1].SelectedItem = IndicatorDisplayItem.ActivePower;
                combos[3].SelectedItem = IndicatorDisplayItem.AverageCurrent;

                Assert.Equal(new[] { IndicatorDisplayItem.PhaseAVoltage, IndicatorDisplayItem.ActivePower, IndicatorDisplayItem.Empty, IndicatorDisplayItem.AverageCurrent },
                    dialog.DisplayItems);
            }
        }
    }
}
