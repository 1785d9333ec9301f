using System.Linq;
using System.Windows.Forms;

namespace SolvoZa
{
    /// <summary>
    /// Показывает ход длительной операции в полосе прогресса строки состояния главного окна;
    /// может вызываться из любого потока, без главного окна ничего не делает.
    /// </summary>
    public static class StatusProgress
    {
        public static Form mainForm;

        public static int Value
        {
            set
            {
                // Read once so that a concurrent change to the field cannot split the checks from
                // the use.
                var form = mainForm;
                // Only status strips directly on the form are searched, and the first progress bar
                // found is used.
                var bar = form?.Controls.OfType<StatusStrip>()
                    .SelectMany(s => s.Items.OfType<ToolStripProgressBar>()).FirstOrDefault();
                if (bar == null || form.IsDisposed || !form.IsHandleCreated)
                    return;
                // Marshalled to the UI thread without waiting. The value is clamped because the
                // bar rejects values outside Minimum..Maximum.
                form.BeginInvoke((MethodInvoker)(() => bar.Value = System.Math.Max(bar.Minimum, System.Math.Min(bar.Maximum, value))));
            }
        }
    }
}
