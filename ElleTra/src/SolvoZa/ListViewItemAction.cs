/*
 * Whether a list view item is moved or copied, and which way a move goes.
 */
namespace SolvoZa
{
    public enum ListViewItemAction
    {
        Move,
        Copy,
    }

    public enum ListViewItemMoveDirection
    {
        Up,
        Down,
    }
}
