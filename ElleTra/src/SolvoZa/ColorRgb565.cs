using System.Drawing;

namespace SolvoZa
{
    /// <summary>
    /// Цвет в формате RGB565 (5 бит красного, 6 бит зелёного, 5 бит синего)
    /// </summary>
    public class ColorRgb565
    {
        /// <summary>
        /// Bits 15-11 hold red, 10-5 green, and 4-0 blue.
        /// </summary>
        public ushort Value { get; set; }

        public Color Color
        {
            get
            {
                int r = (Value >> 11) & 0x1F, g = (Value >> 5) & 0x3F, b = Value & 0x1F;
                // Expands each channel by repeating its high bits. Example: r = 31 gives 248|7 =
                // 255, and g = 32 gives 128|2 = 130. Alpha is always 255.
                return Color.FromArgb((r << 3) | (r >> 2), (g << 2) | (g >> 4), (b << 3) | (b >> 2));
            }
            set { Value = EsColorConverter.ToRgb565(value); }
        }

        public ColorRgb565()
        {
        }

        public ColorRgb565(Color color)
        {
            Color = color;
        }

        public ColorRgb565(ushort rgb565)
        {
            Value = rgb565;
        }

        public override string ToString()
        {
            // Four uppercase hex digits, for example "F800" for pure red.
            return Value.ToString("X4");
        }
    }

    /// <summary>
    /// Цвет RGB565 с признаком мигания
    /// </summary>
    public class ColorRgb565f : ColorRgb565
    {
        public bool Flashing { get; set; }
    }
}
