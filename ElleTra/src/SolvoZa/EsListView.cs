/*
 * Shows an insertion mark while items are dragged over the list: each drag-over moves the mark to
 * the item nearest the pointer, and leaving the control hides the mark.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolvoZa
{
    /// <summary>
    /// ListView, показывающий при перетаскивании элементов метку вставки
    /// </summary>
    public class EsListView : ListView
    {
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            Point point = PointToClient(new Point(e.X, e.Y));
            int index = InsertionMark.NearestIndex(point);
            if (index >= 0)
            {
                Rectangle bounds = GetItemRect(index);
                // The mark goes after the item when the pointer is below the item's middle; with
                // Top 20 and Height 16 the split is at 28.
                InsertionMark.AppearsAfterItem = point.Y > bounds.Top + bounds.Height / 2;
            }
            InsertionMark.Index = index;
        }

        protected override void OnDragLeave(System.EventArgs e)
        {
            base.OnDragLeave(e);
            InsertionMark.Index = -1;
        }
    }
}
