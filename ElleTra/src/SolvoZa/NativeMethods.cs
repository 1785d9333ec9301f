/*
 * Wraps the user32 ShowWindow and SetWindowPos calls. When the library or entry point cannot be
 * found, each call falls back to acting on the Windows Forms control that owns the handle. Callers
 * get a boolean result either way.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SolvoZa
{
    /// <summary>
    /// Вызовы user32; где user32 нет (Mono), то же делается средствами Windows Forms
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        static extern bool ShowWindowUser32(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        static extern bool SetWindowPosUser32(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        internal static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            try
            {
                return ShowWindowUser32(hWnd, nCmdShow);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                Control control = Control.FromHandle(hWnd);
                var form = control as Form;
                // nor is TransparencyKey honoured: the form shows what lies beneath it instead
                if (form != null && form.TransparencyKey != Color.Empty)
                {
                    var image = new Bitmap(form.Width, form.Height);
                    // Clipping to the virtual screen limits the copy to on-screen pixels. The
                    // destination offset places those pixels where they lie inside the form: a
                    // form at X = -50 copies from screen X = 0 into image X = 50.
                    Rectangle visible = Rectangle.Intersect(form.Bounds, SystemInformation.VirtualScreen);
                    using (Graphics graphics = Graphics.FromImage(image))
                        graphics.CopyFromScreen(visible.Location, new Point(visible.X - form.Left, visible.Y - form.Top), visible.Size);
                    form.BackgroundImage?.Dispose();
                    form.BackgroundImage = image;
                }
                if (nCmdShow == 0) // SW_HIDE
                    control?.Hide();
                else
                    control?.Show();
                if (form != null && (nCmdShow == 2 || nCmdShow == 6 || nCmdShow == 7)) // SW_SHOWMINIMIZED, SW_MINIMIZE, SW_SHOWMINNOACTIVE
                    form.WindowState = FormWindowState.Minimized;
                // The fallback returns false only when no control owns the handle, and the
                // null-conditional calls above do nothing in that case.
                return control != null;
            }
        }

        internal static bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
        {
            try
            {
                return SetWindowPosUser32(hWnd, hWndInsertAfter, X, Y, cx, cy, uFlags);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                var form = Control.FromHandle(new IntPtr(hWnd)) as Form;
                if (form == null)
                    return false;
                // Z order is changed only when SWP_NOZORDER is absent. An hWndInsertAfter of -1
                // makes the form topmost, and any other value clears TopMost.
                if ((uFlags & 0x0004) == 0) // SWP_NOZORDER
                    form.TopMost = hWndInsertAfter == -1;
                // Location and size are applied independently: SWP_NOMOVE drops Location and
                // SWP_NOSIZE drops Size, so uFlags 0x0003 leaves the bounds unchanged.
                form.SetBounds(X, Y, cx, cy, ((uFlags & 0x0002) == 0 ? BoundsSpecified.Location : 0) // SWP_NOMOVE
                    | ((uFlags & 0x0001) == 0 ? BoundsSpecified.Size : 0)); // SWP_NOSIZE
                return true;
            }
        }
    }
}
