using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace ElleTra
{
    /// <summary>
    /// Handles MovablePictureBoxMoving events.
    /// </summary>
    public delegate void MovablePictureBoxMovingEventHandler(object sender, MovablePictureBoxMoveEventArgs e);

    /// <summary>
    /// Handles MovablePictureBoxSelected events.
    /// </summary>
    public delegate void MovablePictureBoxSelectedEventHandler(object sender, MovablePictureBoxSelectionEventArgs e);

    /// <summary>
    /// None is the zero value, so a default Direction reads as None.
    /// </summary>
    public enum Direction
    {
        None = 0,
        Left = 1,
        Right = 2,
        Up = 3,
        Down = 4
    }

    /// <summary>
    /// Enumeration of selection style
    /// </summary>
    public enum SelectionStyle
    {
        Dash,
        System,
    }

    /// <summary>
    /// State Object element structure
    /// </summary>
    public struct StateObjects
    {
        /// <summary>
        /// tsCount is a byte apart from tsPos, so it stays within 0..255 and nothing here ties it
        /// to tsPos.Length; tsPos is null in a default instance.
        /// </summary>
        public byte stateNum;
        public byte tsCount;
        public TSPosition[] tsPos;
        public ImageElement imageElement;
        public ushort colorValue;
    }

    /// <summary>
    /// ImageElement structure
    /// </summary>
    public struct ImageElement
    {
        public byte Height;
        public byte Width;
        public Int32 Size;
        public Image InitialImage;
    }

    /// <summary>
    /// ТS position structure
    /// </summary>
    public struct TSPosition
    {
        public byte tsPol;
        public byte tsNum;
    };

    /// <summary>
    /// Mimic object structure
    /// </summary>
    public struct MimicObject
    {
        public byte id;
        public byte imageWidth;
        public byte imageHeight;
        /// <summary>
        /// Position and size are bytes, so each coordinate and dimension lies within 0..255.
        /// </summary>
        public byte X;
        public byte Y;
        public byte stateCount;
        public StateObjects[] States;
        public byte printCount;
        /// <summary>
        /// Null in a default MimicObject, as is States.
        /// </summary>
        public List<byte[]> label;
    };
}
