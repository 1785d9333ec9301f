/*
 * Parses a byte buffer into an array of MimicObject records in a single pass inside the
 * constructor, with index as the shared read cursor. The buffer starts with a 64-byte table and a
 * 15-byte block, then a count byte and that many objects. Each object holds a header, then its
 * states with their packed entries and an encoded image, then 10-byte labels. ReadImage decodes
 * each state's image into a grayscale Bitmap and returns how many bytes it used, so the
 * constructor can advance the cursor. Mimics returns the parsed array itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ElleTra
{
    public class MimicDiagramTouch
    {
        private byte countObjects;
        private MimicObject[] mimicObjects;
        private int index;
        private byte LEN_SIGN = 10;
        private byte[] table = new byte[64];
        private byte[] nameConnectionsBytes = new byte[15];

        public MimicDiagramTouch(byte[] telretor5Mimic)
        {
            try
            {
                index = 0;
                Array.Copy(telretor5Mimic, table, table.Length);
                index += table.Length;
                Array.Copy(telretor5Mimic, index, nameConnectionsBytes, 0, nameConnectionsBytes.Length);
                index += nameConnectionsBytes.Length;
                countObjects = telretor5Mimic[index];
                mimicObjects = new MimicObject[countObjects];

                index++;
                // Each object is six single-byte fields (id, width, height, X, Y, state count),
                // then its states, then a label count and its labels. A buffer that ends early
                // makes a read throw, and the exception reaches the caller.
                for (int i = 0; i < countObjects; i++)
                {
                    mimicObjects[i].id = telretor5Mimic[index++];
                    mimicObjects[i].imageWidth = telretor5Mimic[index++];
                    mimicObjects[i].imageHeight = telretor5Mimic[index++];
                    mimicObjects[i].X = telretor5Mimic[index++];
                    mimicObjects[i].Y = telretor5Mimic[index++];
                    mimicObjects[i].stateCount = telretor5Mimic[index++];
                    mimicObjects[i].States = new StateObjects[mimicObjects[i].stateCount];
                    for (int j = 0; j < mimicObjects[i].stateCount; j++)
                    {
                        mimicObjects[i].States[j].stateNum = telretor5Mimic[index++];
                        mimicObjects[i].States[j].tsCount = telretor5Mimic[index++];
                        mimicObjects[i].States[j].tsPos = new TSPosition[mimicObjects[i].States[j].tsCount];

                        // A state with no entries still takes up one byte, which the else branch
                        // skips.
                        if (mimicObjects[i].States[j].tsCount >= 1)
                        {
                            for (int k = 0; k < mimicObjects[i].States[j].tsPos.Length; k++)
                            {
                                // Each entry is one byte, with bits 1 to 7 holding tsNum and bit 0
                                // holding tsPol. For example, 0x0B (00001011) gives tsNum 5 and
                                // tsPol 1.
                                mimicObjects[i].States[j].tsPos[k].tsNum = (byte)((telretor5Mimic[index] >> 1) & 0x7F);
                                mimicObjects[i].States[j].tsPos[k].tsPol = (byte)(telretor5Mimic[index++] & 0x01);
                            }
                        }
                        else  index++;

                        index += ReadImage(telretor5Mimic, index, i, j);
                    }

                    byte labelCount = telretor5Mimic[index];
                    index++;
                    mimicObjects[i].label = new List<byte[]>();
                    for (int j = 0; j < labelCount; j++)
                    {
                        byte[] bytes = new byte[LEN_SIGN];
                        Array.Copy(telretor5Mimic, index, bytes, 0, LEN_SIGN);
                        mimicObjects[i].label.Add(bytes);
                        index += LEN_SIGN;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public MimicObject[] Mimics()
        {
            return mimicObjects;
        }

        /// <summary>
        /// The image at startAddress is height, width, a big-endian 16-bit size, a big-endian
        /// 16-bit colour, then run bytes. The size field is stored, but the returned length comes
        /// from the run bytes actually read: 6 header bytes plus i.
        /// </summary>
        private int ReadImage(byte[] img, int startAddress, int objectIndex, int stateIndex)
        {
            byte[] palette = new byte[] { 0, 85, 170, 255 };
            byte Height = img[startAddress];
            mimicObjects[objectIndex].States[stateIndex].imageElement.Height = Height;
            byte Width = img[1 + startAddress];
            mimicObjects[objectIndex].States[stateIndex].imageElement.Width = Width;
            int Size = (img[2 + startAddress] << 8) + img[3 + startAddress];
            mimicObjects[objectIndex].States[stateIndex].imageElement.Size = Size;
            int color = (img[4 + startAddress] << 8) + img[5 + startAddress];
            mimicObjects[objectIndex].States[stateIndex].colorValue = (UInt16)color;
            Bitmap imgOut = new Bitmap(Width, Height);

            int i = 0;
            int pixelCount = Width * Height;
            int index = 0;
            while (index < pixelCount)
            {
                // In each run byte, the top two bits pick one of the four gray levels and the low
                // six bits give a run of 0 to 63 pixels, filled row by row. For example, 0xC5
                // selects 255 (white) for 5 pixels. A zero-length run uses up its byte and draws
                // nothing.
                byte num = img[6 + i + startAddress];
                int rgb = (num >> 6) & 0x03;
                int runLength = num & 0x3F;
                i++;
                for (int j = 0; j < runLength; j++)
                {
                    // This turns the linear pixel position into a row and a column: with Width 8,
                    // position 19 is y 2, x 3.
                    int y = (index + j) / Width;
                    int x = (index + j) - y * Width;
                    imgOut.SetPixel(x, y, Color.FromArgb(palette[rgb], palette[rgb], palette[rgb]));
                }
                index += runLength;
            }
            mimicObjects[objectIndex].States[stateIndex].imageElement.InitialImage = imgOut;
            return 6 + i;
        }
    }
}
