using System;
using System.Reflection;
using System.Windows.Forms;
using SolvoZa;

// The forms and Notifier's status label are shared by the whole program: one test at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ElleTra.Tests
{
    /// <summary>Hosts a control in a shown form with a status strip that Notifier writes to.</summary>
    sealed class Ui : IDisposable
    {
        public readonly Form Form = new Form { Width = 1000, Height = 700, ShowInTaskbar = false };
        public readonly StatusLabel Status = new StatusLabel();

        public Ui(Control control)
        {
            var strip = new StatusStrip();
            strip.Items.Add(Status);
            control.Dock = DockStyle.Fill;
            Form.Controls.Add(control);
            Form.Controls.Add(strip);
            // Messages go to this form's label until Dispose resets Notifier.
            Notifier.Set(Status);
            Form.Show();
            // Lets the shown form create and lay out its controls before a test acts on them.
            Application.DoEvents();
        }

        /// <summary>
        /// Reads Status's private notifier field and then that object's _message, so renaming
        /// either field breaks this.
        /// </summary>
        public string Message => Field<string>(Field<object>(Status, "notifier"), "_message");

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>Calls a control's protected On… method, as the user's action does.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        /// <summary>Types text into a grid cell as a user does and leaves the cell.</summary>
        public static void Type(DataGridView grid, int column, int row, string text)
        {
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.NotifyCurrentCellDirty(true);
            // Moving to another cell of the same row ends the edit and commits the typed value.
            // The grid needs at least two columns.
            grid.CurrentCell = grid[column == 0 ? 1 : 0, row];
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Notifier is reset before the form goes, so nothing writes to a disposed label.
            Notifier.Reset();
            Form.Dispose();
        }
    }
}
