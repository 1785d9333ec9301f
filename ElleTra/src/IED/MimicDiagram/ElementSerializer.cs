/*
 * Converts mimic diagram elements to and from a compact byte layout, and builds a separate byte
 * image for touch elements. The static Serialize and Deserialize methods wrap a ByteWriter or
 * ByteReader around a fresh instance. That instance writes a count byte, then for each element its
 * id, coordinates, a packed label-count/size byte, fixed-width discrete tables per state, and
 * fixed-length labels; reading mirrors that order field by field. The touch path assembles an
 * offset table, a name area and element records whose state images are run-length encoded by
 * ImageParse using four shade levels per pixel.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using SolvoZa.IO;
using SolvoZa.Extensions;

namespace IED.MimicDiagram
{
    public class ElementSerializer
    {
      /// <summary>
      /// Reading starts at the given offset. Elements whose id MimicElement.Create does not yield
      /// an object are dropped, so the result can be shorter than the stored count.
      /// </summary>
      public static MimicElement[] Deserialize(byte[] bytes, int index)
      {
         using (ByteReader reader = new ByteReader(bytes, index))
         {
            var serializer = new ElementSerializer();
            return serializer.Deserialize(reader);
         }
      }
      public static byte[] Serialize(MimicElement[] elements)
      {
          using (ByteWriter writer = new ByteWriter())
          {
            var serializer = new ElementSerializer();
            serializer.Serialize(writer, elements);
            // An odd-length buffer gains one zero byte; for example, 37 bytes become 38.
            return ResizeToEven(writer.GetBuffer());
         }
      }
      private static byte[] ResizeToEven(byte[] bytes)
      {
          // bytes.Length % 2 is 1 only for odd lengths, so even buffers keep their size.
          Array.Resize(ref bytes, bytes.Length + (bytes.Length % 2));   return bytes;
      }

      public MimicElement[] Deserialize(BinaryReader reader)
      {
        // The count occupies one byte, so a stream describes at most 255 elements.
        byte count = reader.ReadByte();
        MimicElement[] elements = new MimicElement[count];
        for (int n = 0; n < count; n++)
            elements[n] = ReadElement(reader);
        return elements.Where(x => x != null).ToArray();
      }
      private MimicElement ReadElement(BinaryReader reader)
      {
        byte id = reader.ReadByte();
        byte x = reader.ReadByte();
        byte y = reader.ReadByte();
        // One byte carries two fields: the low-order read gives a 5-bit label count (0–31), then a
        // 3-bit ElementSize (0–7). The read order must match the BitWriter calls in WriteElement.
        BitReader bitReader = BitReader.ReadByte(reader);
        int labelCount = bitReader.Read(5);
        string[] labels = new string[labelCount];
        ElementSize size = (ElementSize)bitReader.Read(3);

        byte stateCount = reader.ReadByte();
        HashSet<Discrete>[] states = new HashSet<Discrete>[stateCount];
        for (int n = 0; n < stateCount; n++)
        {
          byte discreteCount = reader.ReadByte();
          states[n] = new HashSet<Discrete>();
          // Each state always stores MaxDiscreteCount bytes, and all of them are consumed to stay
          // aligned with the stream. Only non-zero bytes among the first discreteCount are kept,
          // and a count of 255 yields an empty set.
          for (int i = 0; i < State.MaxDiscreteCount; i++)
          {
            byte discrete = reader.ReadByte();
            if ((discreteCount != 255) && (i < discreteCount) && (discrete > 0))
                states[n].Add(new Discrete((ushort)(discrete >> 1), ((discrete & 1) > 0)));
          }
          // The 16-bit image byte count written by WriteElement is read and discarded.
          reader.ReadUInt16();
        }
        for (int n = 0; n < labelCount; n++)
            labels[n] = reader.ReadString(MimicElement.MaxLabelLength);

        // Create runs only after the whole record is consumed, so a null result still leaves the
        // reader at the next element.
        MimicElement element = MimicElement.Create(id, size);
        if (element != null)
            ApplyProperties(element, x, y, labels, states);
        return element;
      }
      private void ApplyProperties(MimicElement element, byte x, byte y, string[] labels, HashSet<Discrete>[] states)
      {
        element.X = x;
        element.Y = y;
        // Only as many states and labels as both the decoded data and the created element hold are
        // copied. Discretes are added to the element's existing sets.
        for (int n = 0; (n < states.Length) && (n < element.States.Length); n++)
        {
          for (int z = 0; z < states[n].Count; z++)
                  element.States[n].Discretes.Add(states[n].ElementAt(z));
        }
        for (int n = 0; (n < labels.Length) && (n < element.Labels.Length); n++)
            element.Labels[n] = labels[n];
      }

      public void Serialize(BinaryWriter writer, MimicElement[] elements)
      {
        // The element count is cast to a single byte, matching the read side.
        writer.Write((byte)elements.Length);
        foreach (MimicElement element in elements)
            WriteElement(writer, element);
      }

      public void Serialize(BinaryWriter writer, TouchElement[] elements, Color color)
      {
         // The touch layout is built in memory and then written as one block.
         writer.Write(WriteElement(elements, color));
      }

      //------------------------------------------------------------------------------------

      int GetPixelFormat(Image img, int X, int Y)
      {
            // Maps a pixel to a shade level 0–3 from its darkest channel. nof is 256/4 = 64, so a
            // minimum component of 200 gives 3, and 63 gives 0.
            byte minColor = 4;
            byte nof = (byte)(256 / minColor);

            byte R = ((Bitmap)img).GetPixel(X, Y).R;
            byte G = ((Bitmap)img).GetPixel(X, Y).G;
            byte B = ((Bitmap)img).GetPixel(X, Y).B;
            byte min_component = R;
            if (G < min_component) min_component = G;
            if (B < min_component) min_component = B;
            return min_component / nof;
      }

      /// <summary>
      /// The output starts with height, width, two placeholder bytes for the total length and the
      /// RGB565 colour (high byte first). Each following byte holds a level in its top two bits and
      /// a run of 1–63 pixels in its low six bits. Runs continue across row ends because i is not
      /// reset per row. Example: 70 pixels at level 2 give 191 ((2&lt;&lt;6)+63) and then 135
      /// (128+7).
      /// </summary>
      byte[] ImageParse(Image img, Color color)
      {
            byte max = 63;
            ushort color565 = SolvoZa.EsColorConverter.ToRgb565(color);
            
            // Width and height are stored as single bytes.
            byte w = (byte)img.Width;
            byte h = (byte)img.Height;
            int i = 0;
            int pf = 0, fp = 0;
            List<byte> arr;
            arr = new List<byte>();
            arr.Add(h);
            arr.Add(w);
            arr.Add(0);
            arr.Add(0);
            arr.Add((byte)((color565 & 0xff00) >> 8));
            arr.Add((byte)(color565 & 0x00ff));

            for (int k = 0; k < h; k++)
            {
                for (int j = 0; j < w; j++)
                {
                    if (i == 0)
                    {
                        pf = GetPixelFormat(img, j, k);
                        i = 1;
                    }
                    else if (pf == GetPixelFormat(img, j, k))
                    {
                        i++;
                        // Six bits hold at most 63, so the run is flushed at max, and the next
                        // pixel starts a new run through the i == 0 branch.
                        if (i >= max)
                        {
                            arr.Add((byte)((pf << 6) + max));
                            i = 0;
                        }
                    }
                    else
                    {
                        arr.Add((byte)((pf << 6) + i));
                        pf = GetPixelFormat(img, j, k);
                        i = 1;
                    }
                }

            }
            if (i > 0) arr.Add((byte)((pf << 6) + i));
            // The length is patched in big-endian order after encoding, and it includes the six
            // header bytes.
            arr[2] = (byte)((arr.Count >> 8) & 0xFF);
            arr[3] = (byte)(arr.Count & 0xFF);
            return arr.ToArray();
      }

        /// <summary>
        /// Builds an 8bpp copy with a 256-entry gray palette. Each source pixel gets the index of
        /// the palette entry equal to it, or 255 when no entry matches.
        /// </summary>
        private Bitmap ConvertImage(Image source)
      {
            // Create a Bitmap object from the image data we have been given
            Bitmap sourceBitmap = new Bitmap(source);

            // Create the new bitmap
            Bitmap convertedBitmap = new Bitmap(sourceBitmap.Width, sourceBitmap.Height, PixelFormat.Format8bppIndexed);

            // Create the color palette for the 8bpp image
            ColorPalette convertedPalette = convertedBitmap.Palette;

            for (int i = 0; i < 256; i++)
            {
                convertedPalette.Entries[i] = Color.FromArgb(i, i, i);
            }

            convertedBitmap.Palette = convertedPalette;

            // Create the pixel map for the gray scale image
            BitmapData bitmapData = convertedBitmap.LockBits(new Rectangle(0, 0, convertedBitmap.Width, convertedBitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            
            // The buffer is sized by Stride, which can exceed Width, so pixels are addressed as j
            // * Stride + i.
            byte[] pixels = new byte[bitmapData.Height * bitmapData.Stride];
            
            Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);

            for (int i = 0; i < convertedBitmap.Width; i++)
            {
                for (int j = 0; j < convertedBitmap.Height; j++)
                {
                  Color color = sourceBitmap.GetPixel(i, j);
                  int pixel = 255;
                  for (int n = 0; n < convertedPalette.Entries.Length; n++)
                  {
                     if (convertedPalette.Entries[n] == color)
                     {
                        pixel = n;
                        break;
                     }
                  }
                  pixels[(j * bitmapData.Stride) + i] = (byte)pixel;
                }
            }

            // Copy the bytes back to the bitmap
            Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);

            // Clean up and return the new image
            convertedBitmap.UnlockBits(bitmapData);

            return convertedBitmap;  
    }

      //------------------------------------------------------------------------------------

      byte[] WriteElement(TouchElement[] elements, Color color)
      {
         // The result is a LEN_TABLE_OBJ-byte table of 16-bit big-endian element offsets, then
         // LEN_NAME name bytes, then a count byte and the element records.
         try
         { 
            List<byte> elementsData = new List<byte>();
            List<int> LL = new List<int>();
            List<byte> elementData = new List<byte>();
            List<byte> statesData = new List<byte>();
            List<byte> stateData = new List<byte>();

            byte[] empty = new byte[0];

            elementsData.Add((byte)0);
            int n = 0;
            byte flag = 0;

            foreach (TouchElement element in elements)
            {
                elementData.Clear();
                elementsData[0] += 1;
                // Each offset counts the table, the name and the bytes already collected. The
                // first element therefore starts at 64 + 15 + 1 = 80.
                LL.Add(LEN_TABLE_OBJ + LEN_NAME + elementsData.Count);
                elementData.Add((byte)element.Id);
                elementData.Add((byte)element.InitialImage.Width);
                elementData.Add((byte)element.InitialImage.Height);
                elementData.Add((byte)element.X);
                elementData.Add((byte)element.Y);
                stateData.Clear();
                stateData.Add((byte)0);
                stateData.Add((byte)0);

                int ok = 0;

                statesData.Clear();
                foreach (State state in element.States)
                {
                    
                    Discrete[] discretes;
                    discretes = state.Discretes.ToArray();
                    // States without discretes are skipped. Each kept state adds a zero byte, a
                    // discrete count, the packed discretes and the ImageParse output. statesData
                    // gains its leading count byte only with the first kept state.
                    if (discretes.Length > 0)
                    {
                        if (statesData.Count == 0)
                        {
                            statesData.Add((byte)0);
                        }
                        stateData.Clear();
                        stateData.Add((byte)0);
                        stateData.Add((byte)0);
                        for (n = 0; n < state.Discretes.Count; n++)
                        {
                            byte discrete = (byte)((discretes[n].Number << 1) | (discretes[n].State ? 1 : 0));
                            stateData.Add(discrete);
                            stateData[1] += 1;
                        }
                        byte[] arr = ImageParse(state.Image, state.Color);
                        stateData.AddRange(arr);
                        statesData.AddRange(stateData);
                        ok = 1;
                        flag++;
                        statesData[0] += 1;
                    }
                }
                elementData.AddRange(statesData);
                // When no state had discretes, one state built from InitialImage is emitted with
                // its count byte set to 1. Id 255 uses the colour passed in; other ids use the
                // first state's colour, so they need at least one state.
                if (ok == 0)
                {
                    stateData[0] = (byte)0;
                    stateData.Add(0);
                    stateData.Add(0);
                    byte[] arr = element.Id == 255 ? ImageParse(element.InitialImage, color) : ImageParse(element.InitialImage, element.States[0].Color);
                    stateData.AddRange(arr);
                    statesData.AddRange(stateData);
                    statesData[0]++;
                    elementData.AddRange(statesData.ToArray());
                }
                // The labels follow as a count byte, then each label in Encoding.Default,
                // zero-padded to LEN_SIGN bytes.
                elementData.Add((byte)element.Labels.Length);
                n = 0;
                for (; n < element.Labels.Length; n++)
                {
                    byte[] label = System.Text.Encoding.Default.GetBytes(element.Labels[n]);
                    elementData.AddRange(label);
                    empty = new byte[LEN_SIGN - label.Length];
                    elementData.AddRange(empty);
                }
                elementsData.AddRange(elementData);               
            }

            string name = "";
            n = 0;
            List<byte> result = new List<byte>();
            // Only the first LEN_TABLE_OBJ / 2 = 32 offsets fit in the table. The rest of the 64
            // bytes is zero-filled.
            for (; (n < LL.Count) && (n < LEN_TABLE_OBJ / 2); n++)
            {
                result.Add((byte)((LL[n] >> 8) & 0xFF));
                result.Add((byte)(LL[n] & 0xFF));
            }
            empty = new byte[LEN_TABLE_OBJ - result.Count];
            result.AddRange(empty);

            // name is empty, so the name area is LEN_NAME zero bytes.
            byte[] nameBytes = System.Text.Encoding.Default.GetBytes(name);
            result.AddRange(nameBytes);
            empty = new byte[LEN_NAME - name.Length];
            result.AddRange(empty);

            result.AddRange(elementsData);
            return result.ToArray();
         }
         catch (Exception)
         {
            throw;
         }
     }

      void WriteElement(BinaryWriter writer, MimicElement element)
      {
        // Field order must match ReadElement exactly.
        writer.Write(element.Id);
        writer.Write(element.X);
        writer.Write(element.Y);
        using (BitWriter bitWriter = BitWriter.WriteByte(writer))
        {
           bitWriter.Write(element.Labels.Length, 5);
           bitWriter.Write((int)element.Size, 3);
        }
        writer.Write((byte)element.States.Length);
        foreach (State state in element.States)
        {
          // An empty state is written as 255, but when the element has only one state, its count
          // (possibly 0) is written instead.
          writer.Write((byte)((state.Discretes.Count > 0) || (element.States.Length == 1) ? state.Discretes.Count : 255));
          for (int i = 0; i < State.MaxDiscreteCount; i++)
          {
            // Unused slots are filled with Discrete(0, false), which encodes to 0, so the reader
            // ignores them.
            Discrete discrete = state.Discretes.ElementAtOrDefault(i) ?? new Discrete(0, false);
            writer.Write((byte)((discrete.Number << 1) | (discrete.State ? 1 : 0)));
            
          }  
          // The image size goes out as UInt16; ReadElement skips it.
          writer.Write((UInt16)SolvoZa.EsImage.GetByteCount(state.Image));
        }
        foreach (string label in element.Labels)
            writer.Write(label, MimicElement.MaxLabelLength);
      }

        //--------------------------------------------------------
        ushort LEN_NAME = 15;           //длина наименования оборудования в LL для элемента
        ushort LEN_SIGN = 10;           //длина надписи на объекте
        /// <summary>
        /// These are instance fields; LEN_TABLE_OBJ / 2 sets the 32-entry limit on the offset
        /// table.
        /// </summary>
        ushort LEN_TABLE_OBJ = 64;      //длина таблицы объектов

    }
}
