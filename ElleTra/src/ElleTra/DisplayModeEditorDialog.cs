/*
 * Builds a dialog with one drop-down for each position of the display list. The number of
 * positions follows the list's capacity, not its current count. The chosen items are returned
 * through DisplayItems once the user confirms.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleTra.Properties;
using IED;
using SolvoZa;

namespace ElleTra
{
    /// <summary>
    /// Редактор пользовательского режима отображения: величина для каждой позиции индикатора
    /// </summary>
    public class DisplayModeEditorDialog : Form
    {
        readonly ComboBox[] _items;

        public DisplayModeEditorDialog(RestrictedList<IndicatorDisplayItem> items)
        {
            var resources = new ComponentResourceManager(typeof(DisplayModeEditorDialog));
            Text = Localization.DisplayModeUser;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Each position adds 30 pixels, plus room for the buttons. For example, a capacity of
            // 4 gives a client height of 50 + 120 = 170.
            ClientSize = new Size(260, 50 + 30 * items.Size);

            // The empty item comes first so that a position can be left unused.
            var variants = new[] { IndicatorDisplayItem.Empty }.Concat(IndicatorDisplayItem.Items).ToArray();
            _items = new ComboBox[items.Size];
            for (int i = 0; i < items.Size; i++)
            {
                Controls.Add(new Label { Text = (i + 1) + ":", Location = new Point(12, 15 + 30 * i), AutoSize = true });
                _items[i] = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(40, 12 + 30 * i), Width = 205 };
                _items[i].Items.AddRange(variants);
                // Positions beyond the items actually present start as empty.
                IndicatorDisplayItem current = i < items.Count ? items[i] : IndicatorDisplayItem.Empty;
                // Items are matched by Value, so an equal value held in a different instance still
                // selects the listed entry. A value that is not listed falls back to empty.
                _items[i].SelectedItem = variants.FirstOrDefault(v => v.Value == current.Value) ?? IndicatorDisplayItem.Empty;
                Controls.Add(_items[i]);
            }

            var ok = new Button { DialogResult = DialogResult.OK, Location = new Point(89, ClientSize.Height - 34), Size = new Size(75, 23) };
            var cancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(170, ClientSize.Height - 34), Size = new Size(75, 23) };
            resources.ApplyResources(ok, "btnOk");
            resources.ApplyResources(cancel, "btnCancel");
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public IEnumerable<IndicatorDisplayItem> DisplayItems
        {
            // Evaluated lazily, so the selections are read when the sequence is enumerated. It
            // yields one item per position of the capacity, empty positions included.
            get { return _items.Select(c => (IndicatorDisplayItem)c.SelectedItem); }
        }
    }
}
