/*
 * Converts between mimic-diagram elements and their byte form. Serialize hands the elements and a
 * color to ElementSerializer and pads the written buffer to an even length. Deserialize parses the
 * bytes with MimicDiagramTouch, builds each element from the TouchElement catalogue by id, and
 * then applies state colors, bound discretes and position through ApplyProperties.
 */
using ElleTra;
using SolvoZa.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IED.MimicDiagram
{
    public class ElementTouchSerializer
    {
        public static byte[] Serialize(TouchElement[] elements, System.Drawing.Color color)
        {
            using (var writer = new ByteWriter())
            {
                new ElementSerializer().Serialize(writer, elements, color);

                return ResizeToEven(writer.GetBuffer());
            }
        }

        static byte[] ResizeToEven(byte[] bytes)
        {
            // Array.Resize fills the added slot with zero, so 7 bytes become 8 with a trailing 0,
            // while 8 bytes stay 8.
            Array.Resize(ref bytes, bytes.Length + bytes.Length % 2);
            return bytes;
        }

        public static TouchElement[] Deserialize(byte[] elementBytes)
        {
            // Any exception from parsing, or from indexing the element's States with the parsed
            // state count, makes the whole call return null instead of a partial array.
            try {
                MimicObject[] mimics = new MimicDiagramTouch(elementBytes).Mimics();
                TouchElement[] elements = new TouchElement[mimics.Length];

                HashSet<Discrete>[] discretes;

                int i = 0;
                foreach (var mimic in mimics) {
                    // Create returns null for an id with no catalogue entry. Such elements skip
                    // filling here and are removed by the final filter.
                    var element = TouchElement.Create(mimic.id, ElementSize.All, mimic.label);

                    // There is one slot per parsed state. A state with no tsPos entries keeps a
                    // null slot, which ApplyProperties skips.
                    discretes = new HashSet<Discrete>[ mimic.stateCount];
                    for (int j = 0; j < mimic.stateCount; j++)
                    {
                        if ( element != null)
                        {
                            element.States[j].Color = new SolvoZa.ColorRgb565(mimic.States[j].colorValue).Color;

                            foreach ( var tsPos in mimic.States[j].tsPos )
                            {
                                // Only a tsPol equal to 1 gives a true state; any other value
                                // gives false.
                                bool polarity = tsPos.tsPol == 1;

                                if ( discretes[j] == null )
                                {
                                    discretes[j] = new HashSet<Discrete>();
                                }

                                discretes[j].Add(new Discrete((int)tsPos.tsNum, polarity));
                            }
                        }
                    }

                    if ( element != null )
                        ApplyProperties(element, mimic.X, mimic.Y, element.Labels, discretes);

                    elements[i++] = element;
                }

                return elements.Where(x => x != null).ToArray();
            }
            catch ( Exception ) {
                return null;
            }
        }

        private static void ApplyProperties(TouchElement element, byte x, byte y, string[] labels, HashSet<Discrete>[] states)
        {
            element.X = x;
            element.Y = y;

            // Only indices present in both the collected slots and the element's own States are
            // filled.
            for (var i = 0; i < states.Length && i < element.States.Length; i++) 
            {
                if (states[i] != null)
                {
                    for (int j = 0; j < states[i].Count; j++)
                    {
                        element.States[i].Discretes.Add(states[i].ElementAt(j));
                    }

                }

            }
            for ( var i = 0; i < labels.Length && i < element.Labels.Length; i++)
                element.Labels[i] = labels[i];
        }
    }
}
