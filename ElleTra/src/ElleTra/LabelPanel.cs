/*
 * Renders a string as a row of bitmap glyphs from a dot-matrix font table, magnified by whole
 * pixels. Every Text change runs UpdateLabel, which builds OriginalImage at scale 1 by placing
 * glyph images side by side. OnPaint draws that image ZoomFactor times larger, with white keyed
 * out, vertically centred at the left edge.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using IED.MimicDiagram;

namespace ElleTra
{
    /// <summary>
    /// Надпись элемента мнемосхемы, нарисованная точечным шрифтом индикатора (Letter)
    /// </summary>
    public class LabelPanel : Control
    {
        readonly Letter[] _font;
        int _zoomFactor = 1;

        public LabelPanel(Letter[] font)
        {
            _font = font;
            DoubleBuffered = true;
        }

        public int ZoomFactor
        {
            get { return _zoomFactor; }
            set
            {
                // A zoom of 0 or less is raised to 1, so the label never shrinks to nothing.
                _zoomFactor = Math.Max(1, value);
                Invalidate();
            }
        }

        public int LabelIndex { get; set; }

        /// <summary>
        /// Надпись в масштабе 1 (чёрным по белому) или null, если надписи нет
        /// </summary>
        public Image OriginalImage { get; private set; }

        public void UpdateLabel()
        {
            // The previous bitmap is disposed before it is rebuilt.
            OriginalImage?.Dispose();
            OriginalImage = null;
            // Each character maps to the first Letter whose Chars contain it. Characters without a
            // glyph are dropped. Null or empty text gives no glyphs, so OriginalImage stays null.
            var glyphs = (Text ?? "").Select(c => _font.FirstOrDefault(l => l.Chars.Contains(c))).Where(l => l != null)
                .Select(l => l.Image).ToArray();
            if (glyphs.Length > 0)
            {
                // Glyph widths add up and the height is the tallest glyph's. Example: glyphs of
                // 5x7 and 6x8 give an 11x8 image, with the shorter glyph aligned to the top.
                var image = new Bitmap(glyphs.Sum(g => g.Width), glyphs.Max(g => g.Height));
                using (var g = Graphics.FromImage(image))
                {
                    // The white background is later keyed out in OnPaint.
                    g.Clear(Color.White);
                    int x = 0;
                    foreach (var glyph in glyphs)
                    {
                        g.DrawImage(glyph, x, 0, glyph.Width, glyph.Height);
                        x += glyph.Width;
                    }
                }
                OriginalImage = image;
            }
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // The image is rebuilt before TextChanged handlers run, so they already see the new
            // label.
            UpdateLabel();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (OriginalImage == null)
                return;
            // Nearest-neighbour sampling with a half-pixel offset draws each source dot as a sharp
            // square block.
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            // Example: a 20x8 image at zoom 4 becomes 80x32, drawn at y = (Height - 32) / 2.
            var size = new Size(OriginalImage.Width * _zoomFactor, OriginalImage.Height * _zoomFactor);
            using (var attributes = new System.Drawing.Imaging.ImageAttributes())
            {
                // White pixels become transparent, so the control's own background shows between
                // the dots.
                attributes.SetColorKey(Color.White, Color.White);
                e.Graphics.DrawImage(OriginalImage, new Rectangle(new Point(0, (Height - size.Height) / 2), size),
                    0, 0, OriginalImage.Width, OriginalImage.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
