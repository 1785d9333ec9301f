/*
 * Tells whether Shift and Control were held when a picture's selection changed, so the container
 * can choose between adding to the selection and replacing it. Empty builds a new instance with
 * both flags false on each access.
 */
using System;
using System.Windows.Forms;

namespace ElleTra
{
    public class MovablePictureBoxSelectionEventArgs : EventArgs
    {
        private bool _shift;
        private bool _control;

        public bool Shift
        {
            get { return _shift; }
        }
        public bool Control
        {
            get { return _control; }
        }

        public static new MovablePictureBoxSelectionEventArgs Empty
        {
            get { return new MovablePictureBoxSelectionEventArgs(); }
        }
        private MovablePictureBoxSelectionEventArgs() {}

        public MovablePictureBoxSelectionEventArgs(bool shift, bool control)
        {
            _shift = shift;
            _control = control;
        }
    }
}
