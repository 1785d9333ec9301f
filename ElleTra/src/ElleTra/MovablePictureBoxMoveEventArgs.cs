using System;

namespace ElleTra
{
    /// <summary>
    /// Used for the MovablePictureBox Moving event
    /// </summary>
    public class MovablePictureBoxMoveEventArgs : EventArgs
    {
        public int X { get; set; }

        public int Y { get; set; }

        /// <summary>
        /// Coordinates are stored as passed, with no range check.
        /// </summary>
        public MovablePictureBoxMoveEventArgs(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
