/*
 * Colour editor that holds its value as a ColorRgb565 and shows it through the base ColorBox. A
 * Color that is set is first stored in the RGB565 value, and the base is given the colour read
 * back from it.
 */
using System;
using System.Drawing;
using SolvoZa;

namespace ElleTra {
    public class Rgb565ColorBox : ColorBox {
        ColorRgb565 rgb565;

        public override object EditingControlFormattedValue {
            get { return rgb565; }
            set { rgb565 = (ColorRgb565)value; }
        }

        public override Color Value {
            get { return rgb565.Color; }
            set { SetColor(value); }
        }

        /// <summary>
        /// Returns a new ColorRgb565 built from the current colour, not the held field.
        /// </summary>
        public ColorRgb565 Rgb565 { get { return new ColorRgb565(rgb565.Color); } }
        
        public Rgb565ColorBox()
            : base() {
                rgb565 = new ColorRgb565();
        }

        public override void SetColor(Color color) {
            // The base gets rgb565.Color rather than the argument, so it shows the colour as the
            // RGB565 value returns it.
            rgb565.Color = color;
            base.SetColor(rgb565.Color);
        }

        public void SetColor(ColorRgb565 color) {
            if (color == null)
                throw new ArgumentNullException("color");

            rgb565 = color;
            base.SetColor(rgb565.Color);
        }
    }
}
