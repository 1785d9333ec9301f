using System.Drawing;
using System.Linq;
using Properties = ElleTra.Properties;

namespace IED.MimicDiagram
{
    /// <summary>
    /// Элемент мнемосхемы индикатора модели Mimic (аналог TouchElement для модели Touch).
    /// Изображения элементов отсутствуют: каждое состояние - пустая рамка размера элемента.
    /// </summary>
    public class MimicElement
    {
        public static readonly int MaxLabelLength = 10;

        public static readonly byte BackgroundId = 255;

        public byte Id { get; private set; }

        public ElementSize Size { get; private set; }

        public string[] Labels { get; private set; }

        public State[] States { get; private set; }

        public byte X { get; set; }

        public byte Y { get; set; }

        static readonly ElementSize[] Sizes = { ElementSize.Small, ElementSize.Medium, ElementSize.Large };

        static readonly bool[] T = { true };
        static readonly bool[] F = { false };
        static readonly bool[] None = new bool[0];

        /// <summary>
        /// Static fields initialize in textual order. BackgroundId, Sizes and the default arrays
        /// must stay above this list, or it would read them unset. Eight ids times three sizes,
        /// plus the background, gives 25 entries.
        /// </summary>
        public static MimicElement[] Elements { get; } = Sizes.SelectMany(size => new[]
            {
                new MimicElement(1, size, new[] { Properties.Localization.MimicLabelBus }, None),
                new MimicElement(2, size, new[] { "Q" }, T, F),
                new MimicElement(3, size, new[] { "QS" }, T, F),
                new MimicElement(4, size, new[] { Properties.Localization.MimicLabelGenerator }, None),
                new MimicElement(5, size, new[] { Properties.Localization.MimicLabelMotor }, None),
                new MimicElement(6, size, new[] { Properties.Localization.MimicLabelDCMotor }, None),
                new MimicElement(7, size, new[] { Properties.Localization.MimicLabelReactor }, None),
                new MimicElement(8, size, new[] { Properties.Localization.MimicLabelSparkGap }, None),
            })
            .Concat(new[] { new MimicElement(BackgroundId, ElementSize.Small, new string[0], None) })
            .ToArray();

        /// <summary>
        /// A lone None becomes a one-element stateDefaults, so such elements have one state with no
        /// discretes. T, F gives two states.
        /// </summary>
        private MimicElement(byte id, ElementSize size, string[] labels, params bool[][] stateDefaults)
        {
            Id = id;
            Size = size;
            Labels = labels;
            States = stateDefaults.Select(d => new State(CreateImage(id, size), d)).ToArray();
        }

        private static Image CreateImage(byte id, ElementSize size)
        {
            // The background is a blank white 128×64 canvas with no frame. Other elements grow by
            // 4 pixels per ElementSize step, e.g. a value of 2 gives 8 + 8 = 16. The frame is
            // drawn to side - 1 so its right and bottom edges stay inside the bitmap.
            int side = id == BackgroundId ? 0 : 8 + 4 * (int)size;
            var image = new Bitmap(id == BackgroundId ? 128 : side, id == BackgroundId ? 64 : side);
            using (var g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                if (side > 0)
                    g.DrawRectangle(Pens.Black, 0, 0, side - 1, side - 1);
            }
            return image;
        }

        /// <summary>
        /// Returns null for an unknown id and size pair; the background exists only as Small. The
        /// copy gets its own labels array and freshly drawn images.
        /// </summary>
        public static MimicElement Create(byte id, ElementSize size)
        {
            var element = Elements.FirstOrDefault(x => x.Id == id && x.Size == size);
            return element == null ? null : new MimicElement(id, size, element.Labels.ToArray(),
                element.States.Select(s => s.DiscreteDefaults).ToArray());
        }
    }
}
