/*
 * Converts one indicator element, either a mimic-diagram element or a touchscreen element, to and
 * from XML through the IXmlSerializable contract. A constructor given an element sets the model
 * and the one field that WriteXml reads. ReadXml instead creates both elements from Id and Size,
 * then fills only the one chosen by the Type attribute. Reading takes attributes first, then
 * optional States and Labels children in that order, and finally the closing tag. Each discrete is
 * packed into one byte, with the number shifted left by one and the state in the low bit, and
 * written as two hex digits.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
using IED.MimicDiagram;
using IED;
using SolvoZa;

namespace ElleTra
{
    public class SerializedMimicObject : IXmlSerializable
    {
        /// <summary>
        /// Объект мнемосхемы
        /// </summary>
        MimicElement obj;

        /// <summary>
        /// Тачскрин-объект 
        /// </summary>
        TouchElement objTouch;

        /// <summary>
        /// Модель генерации примитива
        /// </summary>
        IndicatorModel model;

        /// <summary>
        /// Возвращает объект мнемосхемы.
        /// </summary>
        public MimicElement MimicElement
        {
            get { return obj; }
        }

        /// <summary>
        /// Возвращает объект тачскрина 
        /// </summary>
        public TouchElement TouchElement
        {
            get { return objTouch; }
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; both elements stay null and
        /// model keeps the enum's default until ReadXml runs.
        /// </summary>
        public SerializedMimicObject()
        {
        }

        /// <summary>
        /// Инициализирует экземпляр SerializedMimicObject.
        /// </summary>
        /// <param name="element">Объект мнемосхемы.</param>
        public SerializedMimicObject(MimicElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            // model decides which branch WriteXml takes, and only obj is set here, so writing
            // follows the mimic branch.
            model = IndicatorModel.Mimic;
            this.obj = element;
        }

        public SerializedMimicObject(TouchElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            model = IndicatorModel.Touch;
            this.objTouch = element;
        }

        public XmlSchema GetSchema()
        {
            // Returning null is the usual answer for IXmlSerializable.GetSchema.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Positions the reader on the element itself, so the attribute lookups below read that
            // element's attributes.
            reader.MoveToContent();
            ElementSize size = ElementSize.None;
            string strId = reader["Id"];
            // Enum.Parse throws ArgumentException for an unknown Size name; that exception is
            // swallowed, so size stays ElementSize.None.
            if (!string.IsNullOrEmpty(reader["Size"]))
            {
                try
                {
                    size = (ElementSize)Enum.Parse(typeof(ElementSize), reader["Size"]);
                }
                catch (ArgumentException)
                {
                }
            }

            if (!string.IsNullOrEmpty(strId))
            {
                // Both elements are created from the same Id and size because Type has not been
                // read yet; byte.Parse throws on an Id that is not a number from 0 to 255.
                obj = MimicElement.Create(byte.Parse(strId), size);
                objTouch = TouchElement.Create(byte.Parse(strId), size);
            }

            int type = 0;
            // WriteXml writes Type only for touch elements, so mimic output arrives without it and
            // TryParse leaves type at 0, which then takes the mimic branch as long as 0 is not the
            // Touch value.
            int.TryParse(reader["Type"], out type);

            if (obj == null && objTouch == null)
            {
                // Skip moves past the whole element, so the caller's reader still advances when no
                // element could be created.
                reader.Skip();
                return;
            }
            // Keeps model in step with the branch taken, so a later WriteXml writes the same
            // element that was read.
            model = type == (int)IndicatorModel.Touch ? IndicatorModel.Touch : IndicatorModel.Mimic;
            if (type == (int)IndicatorModel.Touch)
                ReadTouchMimicXML(reader);
            else
                ReadMimicXML(reader);
        }

        private void ReadTouchMimicXML(XmlReader reader)
        {
            // byte.Parse throws when X or Y is missing or outside 0 to 255.
            objTouch.X = byte.Parse(reader["X"]);
            objTouch.Y = byte.Parse(reader["Y"]);
            UInt16 color = 0;
            // This attribute carries the colour when WriteXml wrote no States; if it is missing or
            // invalid, TryParse gives 0.
            UInt16.TryParse(reader["Color"], out color);
            objTouch.States[0].Color = new ColorRgb565(color).Color;

            // Moves off the start tag to its first child, so the States and Labels checks below
            // look at that child.
            reader.Read();
            if (reader.NodeType == XmlNodeType.Element && reader.Name == "States")
            {
                reader.ReadStartElement("States");
                int i = 0;
                while ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "State"))
                {
                    // State elements beyond States.Length are still stepped over by the Read
                    // below, but they fill nothing.
                    if (i < objTouch.States.Length)
                    {
                        // On failure TryParse sets color to 0, so a State without Color gets
                        // colour 0 instead of keeping the top-level colour.
                        UInt16.TryParse(reader["Color"], out color);
                        objTouch.States[i].Color = new ColorRgb565(color).Color;
                        string discretesString = reader["Discretes"];
                        // Discretes is a run of two-digit hex bytes: for example "0B" is 11, which
                        // gives number 11 >> 1 = 5 and state 11 & 1 = 1, that is true.
                        for (int j = 0; j < discretesString.Length; j += 2)
                        {
                            byte discreteByte = byte.Parse(discretesString.Substring(j, 2), NumberStyles.HexNumber);
                            // Discretes are appended to the list on the created element, not
                            // replacing it.
                            objTouch.States[i].Discretes.Add(new Discrete(discreteByte >> 1, (discreteByte & 0x01) > 0));
                        }
                    }
                    i++;
                    reader.Read();
                }
                reader.ReadEndElement();
            }

            if (reader.NodeType == XmlNodeType.Element && reader.Name == "Labels")
            {
                reader.ReadStartElement("Labels");
                int i = 0;
                while ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "Label"))
                {
                    if (i < objTouch.Labels.Length)
                    {
                        // ReadElementString also moves past the end tag, so this loop needs no
                        // separate Read; Label elements beyond Labels.Length are skipped.
                        objTouch.Labels[i] = reader.ReadElementString();
                    }
                    else
                    {
                        reader.Skip();
                    }
                    i++;
                }
                reader.ReadEndElement();
            }
            // Takes the element's own closing tag, so the reader ends up after this element for
            // the caller.
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
            }
        }

        private void ReadMimicXML(XmlReader reader)
        {
            // Works like the touch reader without colours: X and Y must parse as bytes, and States
            // and Labels are filled by position.
            obj.X = byte.Parse(reader["X"]);
            obj.Y = byte.Parse(reader["Y"]);
            reader.Read();
            if (reader.NodeType == XmlNodeType.Element && reader.Name == "States")
            {
                reader.ReadStartElement("States");
                int i = 0;
                while ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "State"))
                {
                    if (i < obj.States.Length)
                    {
                        // Each pair of hex digits becomes one discrete, with the number in the
                        // upper seven bits and the state in the low bit.
                        string discretesString = reader["Discretes"];
                        for (int j = 0; j < discretesString.Length; j += 2)
                        {
                            byte discreteByte = byte.Parse(discretesString.Substring(j, 2), NumberStyles.HexNumber);
                            obj.States[i].Discretes.Add(new Discrete(discreteByte >> 1, (discreteByte & 0x01) > 0));
                        }
                    }
                    i++;
                    reader.Read();
                }
                reader.ReadEndElement();
            }

            if (reader.NodeType == XmlNodeType.Element && reader.Name == "Labels")
            {
                reader.ReadStartElement("Labels");
                int i = 0;
                while ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "Label"))
                {
                    if (i < obj.Labels.Length)
                    {
                        // Labels fill slots in order; surplus Label elements are skipped and slots
                        // with no Label keep their earlier text.
                        obj.Labels[i] = reader.ReadElementString();
                    }
                    else
                    {
                        reader.Skip();
                    }
                    i++;
                }
                reader.ReadEndElement();
            }
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Becomes true once any state has at least one discrete; if none has, no States
            // element is written at all.
            bool hasDiscretes = false;

            if (model == IndicatorModel.Mimic)
            {
                foreach (State state in obj.States)
                {
                    // The |= keeps the flag set, and the break stops at the first state that has
                    // discretes.
                    if (hasDiscretes |= state.Discretes.Count > 0)
                        break;
                }

                // Size is written by its enum name to match Enum.Parse in ReadXml, and the numbers
                // use invariant culture so they read back unchanged.
                writer.WriteAttributeString("Size", obj.Size.ToString());
                writer.WriteAttributeString("Id", obj.Id.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("X", obj.X.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Y", obj.Y.ToString(CultureInfo.InvariantCulture));

                if (hasDiscretes)
                {
                    writer.WriteStartElement("States");
                    foreach (State state in obj.States)
                    {
                        writer.WriteStartElement("State");

                        writer.WriteStartAttribute("Discretes");
                        foreach (Discrete discrete in state.Discretes)
                        {
                            // Packs one discrete, for example number 5 with state true: (5 << 1) |
                            // 1 = 11, written as "0B".
                            byte discreteByte = (byte)((discrete.Number << 1) | (discrete.State ? 1 : 0));
                            // Every WriteValue inside the open attribute adds to the same value,
                            // so all the pairs join into one hex string.
                            writer.WriteValue(discreteByte.ToString("X2", CultureInfo.InvariantCulture));
                        }
                        writer.WriteEndAttribute();

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                // Labels are written only when the array has entries; ReadXml fills them back by
                // position.
                if (obj.Labels.Length > 0)
                {
                    writer.WriteStartElement("Labels");
                    foreach (string text in obj.Labels)
                    {
                        writer.WriteElementString("Label", text);
                    }
                    writer.WriteEndElement();
                }

            }

            if (model == IndicatorModel.Touch)
            {
                foreach (State state in objTouch.States)
                {
                    if (hasDiscretes |= state.Discretes.Count > 0)
                        break;
                }

                writer.WriteAttributeString("Size", objTouch.Size.ToString());
                writer.WriteAttributeString("Id", objTouch.Id.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("X", objTouch.X.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Y", objTouch.Y.ToString(CultureInfo.InvariantCulture));
                // Type is written only here, and ReadXml uses it to choose the touch reader.
                writer.WriteAttributeString("Type", ((int)model).ToString());

                if (hasDiscretes)
                {
                    writer.WriteStartElement("States");
                    foreach (State state in objTouch.States)
                    {
                        writer.WriteStartElement("State");
                        writer.WriteStartAttribute("Color");
                        // The colour is written as the integer RGB565 value, which ReadXml parses
                        // as UInt16 and turns back into a colour with ColorRgb565.
                        writer.WriteValue((int)EsColorConverter.ToRgb565(state.Color));
                        writer.WriteEndAttribute();

                        writer.WriteStartAttribute("Discretes");
                        foreach (Discrete discrete in state.Discretes)
                        {
                            byte discreteByte = (byte)((discrete.Number << 1) | (discrete.State ? 1 : 0));
                            writer.WriteValue(discreteByte.ToString("X2", CultureInfo.InvariantCulture));
                        }
                        writer.WriteEndAttribute();

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                else
                {
                    // Without States, only the first state's colour is kept, as an attribute of
                    // the element itself.
                    writer.WriteStartAttribute("Color");
                    writer.WriteValue((int)EsColorConverter.ToRgb565(objTouch.States[0].Color));
                    writer.WriteEndAttribute();
                }

                if (objTouch.Labels.Length > 0)
                {
                    writer.WriteStartElement("Labels");
                    foreach (string sss in objTouch.Labels)
                    {
                        // NUL characters are not allowed in XML text, so leading and trailing NULs
                        // are trimmed before writing; mimic labels are written as they are.
                        string s = sss.Trim('\0');
                        writer.WriteElementString("Label", s);
                    }
                    writer.WriteEndElement();
                }
            }
        }
    }
}
