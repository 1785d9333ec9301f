/*
 * Decides on drag-enter whether a dragged file is accepted and remembers its name for the drop
 * that follows.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ElleTra
{
    /// <summary>
    /// Принимает перетаскиваемый на окно файл с заданным расширением
    /// </summary>
    public class FileDrop
    {
        readonly string _extension;

        public FileDrop(string extension)
        {
            _extension = extension;
        }

        public string FileName { get; private set; }

        public void OnDragEnter(DragEventArgs e)
        {
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // Accepts only a single file whose extension matches, ignoring case. The comparison is
            // against Path.GetExtension's result, so the configured extension must include its
            // leading dot.
            bool accepted = files != null && files.Length == 1 &&
                string.Equals(Path.GetExtension(files[0]), _extension, StringComparison.OrdinalIgnoreCase);
            // Cleared when a drag is rejected, so no name is left over from an earlier drag.
            FileName = accepted ? files[0] : null;
            e.Effect = accepted ? DragDropEffects.Copy : DragDropEffects.None;
        }
    }
}
