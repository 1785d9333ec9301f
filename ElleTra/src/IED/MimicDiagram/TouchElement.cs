/*
 * Defines discrete bindings and a catalogue of mimic elements, each with labels, an image per
 * state and default values per state. Elements holds one template per id. The Create overloads
 * look up templates by id and size and return copies built from new State objects. Clone also
 * numbers each state's discretes from a base. Palette gathers the colors of all initial images and
 * letter images. GetIndicesOfDuplicateStates reports states whose discrete sets are equal or
 * contain one another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Properties = ElleTra.Properties;

namespace IED.MimicDiagram
{
    /// <summary>
    /// Pairs a discrete Number with a State flag; two instances are equal only when both match.
    /// </summary>
    public class Discrete
    {
        public int Number { get; set; }
        public bool State { get; set; }

        public Discrete()
        { }

        public Discrete(int number, bool state)
        {
            Number = number;
            State = state;
        }

        public override bool Equals(object obj)
        {
            // Equality goes through Comparer, so plain HashSet<Discrete> sets and comparer-based
            // sets agree on which pairs are equal.
            return Comparer.Equals(this, (Discrete)obj);
        }

        public override int GetHashCode()
        {
            // Hashing by Number alone stays consistent with Equals, since equal discretes always
            // share a number. The same number with opposite states lands in one bucket but stays
            // distinct.
            return Number.GetHashCode();
        }

        public static IEqualityComparer<Discrete> Comparer { get; } = new EqualityComparer();

        private class EqualityComparer : IEqualityComparer<Discrete>
        {
            public bool Equals(Discrete x, Discrete y)
            {
                return x.Number == y.Number && x.State == y.State;
            }

            public int GetHashCode(Discrete discrete)
            {
                // Every discrete hashes to 0 here, so sets built with Comparer place all items in
                // one bucket and decide membership by Equals alone.
                return 0;
            }
        }
    }
    /// <summary>
    /// A mimic element with an id, size, labels and one or more states. Instances are made only
    /// inside the class: the Elements catalogue, Create copies, Clone and CreateBackground.
    /// </summary>
    public class TouchElement
    {
        public static readonly int MaxLabelLength = 10;

        /// <summary>
        /// Discrete numbers assigned by Clone wrap within 1 to this value.
        /// </summary>
        const int MaximumDiscreteCount = 32;

        public byte Id { get; set; }

        public ElementSize Size { get; set; }

        public string[] Labels { get; set; }

        public State[] States { get; set; }

        public Image InitialImage { get; set; }

        public byte X { get; set; }
        
        public byte Y { get; set; }

        /// <summary>
        /// These ids are read by the Elements initializer below, so they must stay declared above
        /// it. Static initializers run in text order, and a later declaration would still be 0 when
        /// Elements is built.
        /// </summary>
        public static readonly byte LockId = 240;
        public static readonly byte WarnId = 241;
        public static readonly byte BackgroundId = 255;

        /// <summary>
        /// The image-only form has a single state holding the image, with null default values.
        /// </summary>
        private TouchElement(byte id, ElementSize size, Image image, params string[] labels) 
        {
            Initialize(id, size, labels, new[] { new State(image, null) });
        }

        private TouchElement(byte id, ElementSize size, State[] states) 
        {
            Initialize(id, size, new string[] {}, states);
        }

        private TouchElement(byte id, ElementSize size, string label1, State[] states) 
        {
            Initialize(id, size, new string[] { label1 }, states);
        }

        private TouchElement(byte id, ElementSize size, string label1, string label2, State[] states)
        {
            Initialize(id, size, new string[] { label1, label2 }, states);
        }

        private TouchElement(byte id, ElementSize size, string label1, string label2, string label3, State[] states)
        {
            Initialize(id, size, new string[] { label1, label2, label3 }, states);
        }

        private TouchElement(byte id, ElementSize size, string[] labels, State[] states)
        {
            Initialize(id, size, labels, states);
        }

        /// <summary>
        /// states must hold at least one entry, because InitialImage is taken from the first
        /// state's image.
        /// </summary>
        private void Initialize(byte id, ElementSize size, string[] labels, State[] states)
        {
            this.Id = id;
            this.Size = size;
            this.Labels = labels;
            this.States = states;
            this.InitialImage = states[0].Image;
        }

        /// <summary>
        /// Returns the sorted indices of states whose non-empty discrete sets are equal or contain
        /// one another. Example: states {1 true}, {1 true, 2 false} and {3 false} give [0, 1],
        /// since states 0 and 1 match by subset and state 2 matches neither. Once i is marked, its
        /// remaining pairs are skipped, but its partners are still found when they come up as i.
        /// </summary>
        public int[] GetIndicesOfDuplicateStates()
        {
            var indices = new HashSet<int>();

            for (var i = 0; i < States.Length; i++) 
            {
                for (var j = 0; j < States.Length; j++) 
                {
                    if (i != j && !indices.Contains(i) && AreDuplicate(States[i].Discretes, States[j].Discretes)) 
                    {
                        indices.Add(i);
                        indices.Add(j);
                    }
                }
            }

            var result = indices.ToArray();
            Array.Sort(result);

            return result;
        }

        private bool AreDuplicate(HashSet<Discrete> x, HashSet<Discrete> y)
        {
            // A state without discretes never counts as a duplicate.
            if (x.Count == 0 || y.Count == 0) return false;

            var set1 = new HashSet<Discrete>(x, Discrete.Comparer);
            var set2 = new HashSet<Discrete>(y, Discrete.Comparer);

            // Containment is checked from the smaller set into the larger. For equal sizes this is
            // a subset test, which holds only when the sets are equal.
            return set1.Count > set2.Count ? set1.IsSupersetOf(set2) : set1.IsSubsetOf(set2);
        }

        public TouchElement Clone(int discreteBase)
        {
            // The copy comes from the catalogue template for Id and Size. Its labels are therefore
            // the template's, and X and Y keep their default of 0 rather than this instance's
            // values.
            var clone = TouchElement.Create(Id, Size);

            foreach (var state in clone.States) 
            {
                // Each state restarts from discreteBase, so all states of one element bind the
                // same numbers and differ only in their values.
                var d = discreteBase;
                foreach (var def in state.DiscreteDefaults)
                    state.Discretes.Add(new Discrete(d = (d % (MaximumDiscreteCount)) + 1, def));
            }

            return clone;
        }

        /// <summary>
        /// Default values per state, one entry per discrete in order; each name spells its entries,
        /// with T for true and F for false. Clone adds one discrete per entry. These arrays must
        /// stay above Elements for the same text-order reason as the ids.
        /// </summary>
        static readonly bool[] T = { true };
        static readonly bool[] TF = { true, false };
        static readonly bool[] TT = { true, true };
        static readonly bool[] TFF = { true, false, false };
        static readonly bool[] FFF = { false, false, false };
        static readonly bool[] F = { false };
        static readonly bool[] FT = { false, true };
        static readonly bool[] FF = { false, false };
        static readonly bool[] FTT = { false, true, true };
        static readonly bool[] FTF = { false, true, false };
        static readonly bool[] FFT = { false, false, true };


        /// <summary>
        /// One template per id. Image-only entries have a single state and the given labels.
        /// Entries with State arrays give each combination of default values its own image, so
        /// element 50 shows four images for the four combinations of two discretes. Create picks
        /// the first entry whose Id and Size match.
        /// </summary>
        public static TouchElement[] Elements { get; } =
            {
                new TouchElement(0, ElementSize.All,  Properties.Resources.telretor5_me000,   new string[] {} ),
                new TouchElement(1, ElementSize.All,  Properties.Resources.telretor5_me001,   new[] { Properties.Localization.MimicLabelBus } ),
                new TouchElement(2, ElementSize.All,  Properties.Resources.telretor5_me002,   new[] { Properties.Localization.MimicLabelBus }),
                new TouchElement(3, ElementSize.All,  Properties.Resources.telretor5_me003,   new string[] { } ),
                new TouchElement(4, ElementSize.All,  Properties.Resources.telretor5_me004,   new string[] { } ),
                
                new TouchElement(48, ElementSize.All, Properties.Resources.telretor5_me048, new[] { "" } ),
                new TouchElement(49, ElementSize.All, "Q", new[]
                    {
                        new State(Properties.Resources.telretor5_me049_0, T),
                        new State(Properties.Resources.telretor5_me049_1, F),
                    }),
                new TouchElement(50, ElementSize.All, "Q", new[]
                    {
                        new State(Properties.Resources.telretor5_me050_0, TT),
                        new State(Properties.Resources.telretor5_me050_1, TF),
                        new State(Properties.Resources.telretor5_me050_2, FF),
                        new State(Properties.Resources.telretor5_me050_3, FT),
                    }),
                new TouchElement(51, ElementSize.All, "QS", new[]
                    {
                        new State(Properties.Resources.telretor5_me051_0, T),
                        new State(Properties.Resources.telretor5_me051_1, F),
                    }),
                new TouchElement(52, ElementSize.All, "QSGL", new[]
                    {
                        new State(Properties.Resources.telretor5_me052_0, F),
                        new State(Properties.Resources.telretor5_me052_1, T),
                    }),
                new TouchElement(53, ElementSize.All, "QSGL", "QS", new[]
                    {
                        new State(Properties.Resources.telretor5_me053_0, TF),
                        new State(Properties.Resources.telretor5_me053_1, FF),
                        new State(Properties.Resources.telretor5_me053_2, FT),
                    }),
                new TouchElement(54, ElementSize.All, "QS", "QSGL", new[]
                    {
                        new State(Properties.Resources.telretor5_me054_0, TF),
                        new State(Properties.Resources.telretor5_me054_1, FF),
                        new State(Properties.Resources.telretor5_me054_2, FT),
                    }),
                new TouchElement(55, ElementSize.All, "QSGL", "QS", "QSGL", new[]
                    {
                        new State(Properties.Resources.telretor5_me055_0, TFF),
                        new State(Properties.Resources.telretor5_me055_1, FFF),
                        new State(Properties.Resources.telretor5_me055_2, FTT),
                        new State(Properties.Resources.telretor5_me055_3, FTF),
                        new State(Properties.Resources.telretor5_me055_4, FFT),
                    }),
                new TouchElement(56, ElementSize.All, "", new[]
                    {
                        new State(Properties.Resources.telretor5_me056_0, T),
                        new State(Properties.Resources.telretor5_me056_1, F),
                    }),
                new TouchElement(57, ElementSize.All, "", new[]
                    {
                        new State(Properties.Resources.telretor5_me057_0, TT),
                        new State(Properties.Resources.telretor5_me057_1, TF),
                        new State(Properties.Resources.telretor5_me057_2, FF),
                    }),
                new TouchElement(58, ElementSize.All, "", new []
                    {
                        new State(Properties.Resources.telretor5_me058_0, T),
                        new State(Properties.Resources.telretor5_me058_1, F),
                    }),
                new TouchElement(59, ElementSize.All, "", new []
                    {
                        new State(Properties.Resources.telretor5_me059_0, TT),
                        new State(Properties.Resources.telretor5_me059_1, TF),
                        new State(Properties.Resources.telretor5_me059_2, FF),
                    }),
                new TouchElement(60, ElementSize.All, "Q", new []
                    {
                        new State(Properties.Resources.telretor5_me060_0, T),
                        new State(Properties.Resources.telretor5_me060_1, F),
                    }),
                new TouchElement(61, ElementSize.All, "QSGL", new []
                    {
                        new State(Properties.Resources.telretor5_me061_0, F),
                        new State(Properties.Resources.telretor5_me061_1, T),
                    }),

                new TouchElement(96, ElementSize.All, Properties.Resources.telretor5_me096, new[] { "T" } ),
                new TouchElement(97, ElementSize.All, Properties.Resources.telretor5_me097, new[] { "T" } ),
                new TouchElement(98, ElementSize.All, Properties.Resources.telretor5_me098, new[] { "T" } ),
                new TouchElement(99, ElementSize.All, Properties.Resources.telretor5_me099, new[] { "T" } ),
                new TouchElement(100, ElementSize.All, Properties.Resources.telretor5_me100,  new[] { "T" } ),
                new TouchElement(101, ElementSize.All, Properties.Resources.telretor5_me101,  new[] { "T" } ),
                new TouchElement(102, ElementSize.All, Properties.Resources.telretor5_me102,  new[] { "" } ),
                new TouchElement(103, ElementSize.All, Properties.Resources.telretor5_me103,  new[] { "" } ),
                new TouchElement(104, ElementSize.All, Properties.Resources.telretor5_me104,  new[] { "" } ),

                new TouchElement(144, ElementSize.All, Properties.Resources.telretor5_me144, new[] { Properties.Localization.MimicLabelGenerator }),
                new TouchElement(145, ElementSize.All, Properties.Resources.telretor5_me145, new[] { Properties.Localization.MimicLabelGenerator }),
                new TouchElement(146, ElementSize.All, Properties.Resources.telretor5_me146, new[] { Properties.Localization.MimicLabelDCMotor }),
                new TouchElement(147, ElementSize.All, Properties.Resources.telretor5_me147, new[] { Properties.Localization.MimicLabelMotor }),
                new TouchElement(148, ElementSize.All, Properties.Resources.telretor5_me148, new[] { Properties.Localization.MimicLabelMotor }),
                
                new TouchElement(192, ElementSize.All, Properties.Resources.telretor5_me192, new[] { Properties.Localization.MimicLabelReactor }),
                new TouchElement(193, ElementSize.All, Properties.Resources.telretor5_me193, new[] { Properties.Localization.MimicLabelSparkGap }),
                new TouchElement(194, ElementSize.All, Properties.Resources.telretor5_me194, new[] { Properties.Localization.MimicLabelSparkGap }),
                
                new TouchElement(195, ElementSize.All, "", new []
                    {
                        new State(Properties.Resources.telretor5_me195_0, TT),
                        new State(Properties.Resources.telretor5_me195_1, TF),
                        new State(Properties.Resources.telretor5_me195_2, FF),
                        new State(Properties.Resources.telretor5_me195_3, FT),
                    }),
                new TouchElement(196, ElementSize.All, "", new []
                    {
                        new State(Properties.Resources.telretor5_me196_0, F),
                        new State(Properties.Resources.telretor5_me196_1, T),
                    }),
                new TouchElement(197, ElementSize.All, "", new []
                    {
                        new State(Properties.Resources.telretor5_me197_0, TF),
                        new State(Properties.Resources.telretor5_me197_1, TT),
                        new State(Properties.Resources.telretor5_me197_2, FF),
                        new State(Properties.Resources.telretor5_me197_3, FT),
                    }),

                new TouchElement(WarnId, ElementSize.All, new[] 
                    {
                        new State(Properties.Resources.telretor5_A_me241_0, T),
                        new State(Properties.Resources.telretor5_A_me241_1, F),
                    }),
                new TouchElement(LockId, ElementSize.All, new[] 
                    {
                        new State(Properties.Resources.telretor5_A_me240_0, TT),
                        new State(Properties.Resources.telretor5_A_me240_1, TF),
                        new State(Properties.Resources.telretor5_A_me240_2, FF),
                    }),
            };

        /// <summary>
        /// Collects the distinct pixel colors of every catalogue initial image and every letter
        /// image, read in row-major order with each image cast to Bitmap. Sorting by brightness in
        /// descending order, dropping the first color and reversing gives the colors darkest first
        /// without the brightest one: brightnesses 1.0, 0.5 and 0 become 0 and 0.5. Ties in
        /// brightness keep an order set by where the colors first appear, so reordering the
        /// catalogue can reorder the palette. Built once at type initialization, after Elements
        /// because it is declared later.
        /// </summary>
        public static Color[] Palette { get; } =
            Elements
                .Select(e => e.InitialImage)
                .Concat(Letter.Telretor5Letters.Select(letter => letter.Image))
                .SelectMany(image => Enumerable.Range(0, image.Width*image.Height)
                    .Select(n => ((Bitmap)image).GetPixel(n%image.Width, n/image.Width))
                    )
                .Distinct()
                .OrderByDescending(c => c.GetBrightness())
                .Skip(1)
                .Reverse()
                .ToArray();

        /// <summary>
        /// Returns null when no template matches. Otherwise it copies the template's labels into a
        /// new array and builds new State objects from each template state's image and default
        /// values, so the result's states and label array are separate objects from the
        /// catalogue's.
        /// </summary>
        public static TouchElement Create(byte id, ElementSize size)
        {
            TouchElement result = null;
            var element = Elements.FirstOrDefault(x => x.Id == id && x.Size == size);

            if (element != null) {
                var labels = element.Labels.ToArray();

                var states = element.States
                    .Select(x => new State(x.Image, x.DiscreteDefaults))
                    .ToArray();

                result = new TouchElement(id, size, labels, states);
            }

            return result;
        }

        public static TouchElement Create(byte id, ElementSize size, byte[] caption)
        {
            TouchElement result = null;
            var element = Elements.FirstOrDefault(x => x.Id == id && x.Size == size);

            if (element != null) {
                // Encoding.Default depends on the runtime and system settings. The decoded text
                // becomes the only label, replacing the template's labels.
                var text = System.Text.Encoding.Default.GetString(caption);

                var states = element.States
                    .Select(x => new State(x.Image, x.DiscreteDefaults))
                    .ToArray();

                result = new TouchElement(id, size, text, states);
            }

            return result;
        }

        public static TouchElement Create(byte id, ElementSize size, List<byte[]> caption)
        {
            // Up to three labels are taken from the captions; unused slots stay empty strings.
            var text = new[] { "", "", "" };
            TouchElement result = null;
            var element = Elements.FirstOrDefault(x => x.Id == id && x.Size == size);

            if (element != null) {
                var states = element.States
                    .Select(x => new State(x.Image, x.DiscreteDefaults))
                    .ToArray();

                // A null list, or one of exactly 255 entries, is treated as having no captions.
                if (caption == null || caption.Count == 255) {
                    caption = new List<byte[]>();
                }

                for (var i = 0; i < caption.Count && i < text.Length; i++) {
                    // Each caption is decoded with Encoding.Default and trailing NUL characters
                    // are trimmed, so zero-padded fixed-width bytes give a clean label.
                    text[i] = System.Text.Encoding.Default.GetString(caption[i]).TrimEnd((char)0);
                }
                // For 0 to 3 captions, the labels match the caption count. With more than three,
                // the decoded texts are dropped and the element gets no labels. The template's own
                // labels are never used here.
                switch (caption.Count) {
                    case 0:
                        result = new TouchElement(id, size, states);
                        break;

                    case 1:
                        result = new TouchElement(id, size, text[0], states);
                        break;

                    case 2:
                        result = new TouchElement(id, size, text[0], text[1], states);
                        break;

                    case 3:
                        result = new TouchElement(id, size, text[0], text[1], text[2], states);
                        break;

                    default:
                        result = new TouchElement(id, size, states);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// The background is built directly rather than from Elements, with id 255, size None, one
        /// state holding the image, and no labels. The catalogue has no entry for this id and size,
        /// so Create cannot produce it.
        /// </summary>
        public static TouchElement CreateBackground(Image image)
        {
            return new TouchElement(BackgroundId, ElementSize.None, image);
        }
    }
}
