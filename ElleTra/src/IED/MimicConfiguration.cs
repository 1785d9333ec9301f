/*
 * Writes an indicator configuration out as a flat byte image of two-byte Modbus words and reads it
 * back, and includes a small holder type for the label slots. GetBytes walks the properties in a
 * fixed order, moving an offset forward two bytes per word, and FromBinaryData reads the same
 * fields in the same order. Any field that is added, removed or reordered must therefore change
 * both methods together. Both methods rely on Version, set through SetVersion, for the buffer
 * length, the display mode list and whether the sixteen label bytes are present. After reading,
 * FromBinaryData trims padding entries and turns sentinel zeros back into flags and defaults.
 */
using System;
using System.Linq;
using Es.Devices.Common.Protocols.Modbus;
using SolvoZa;

namespace IED
{
    public class MimicConfiguration : IndicatorConfiguration
    {

        #region IndicatorConfiguration Members

        /// <summary>
        /// Builds the configuration image. A new array is zero-filled, so any region the method
        /// skips goes out as zeros: the maxima when AutoMaximums is set, and empty ENIP text. The
        /// header words take bytes 0 to 11 and the six maxima bytes 12 to 23. The fixed block
        /// through the scale words ends at byte 62, where the display item words begin.
        /// </summary>
        public override Byte[] GetBytes()
        {
            // The size comes from Version, not from the fields written, so SetVersion must be
            // called before this method.
            Byte[] buffer = new Byte[this.Version.ByteLength];

            int offset = 0;

            // Install type
            ModbusBitConverter.GetBytes(Convert.ToUInt16(this.IsMaster)).CopyTo(buffer, offset); // Is Master
            offset += 2;
            // Address is widened to a word here, and FromBinaryData casts it back to Byte, so only
            // the low byte survives a round trip.
            ModbusBitConverter.GetBytes((UInt16)this.Address).CopyTo(buffer, offset); // Address
            offset += 2;
            ModbusBitConverter.GetBytes(this.BaudRate).CopyTo(buffer, offset); // BaudRate
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.ProtocolType).CopyTo(buffer, offset); // Protocol type
            offset += 2;

            // Display mode
            ModbusBitConverter.GetBytes(Version.DisplayModes[DisplayModeIndex].Value).CopyTo(buffer, offset);
            // The word just written is the Value of the mode that DisplayModeIndex selects in the
            // version's list, not the index itself; FromBinaryData maps it back by searching that
            // list.
            offset += 2;

            // Energy exchange protocol type
            ModbusBitConverter.GetBytes(EnipTypeIndex).CopyTo(buffer, offset);
            offset += 2;

            // With AutoMaximums set, the six maximum words are not written and the offset skips
            // their 12 bytes, which stay zero. FromBinaryData treats six zero maxima as
            // AutoMaximums, which closes the round trip.
            if (!this.AutoMaximums)
            {
                // Maximums
                ModbusBitConverter.GetBytes(this.MaximumVoltage).CopyTo(buffer, offset);
                offset += 2;
                ModbusBitConverter.GetBytes(this.MaximumLineVoltage).CopyTo(buffer, offset);
                offset += 2;
                ModbusBitConverter.GetBytes(this.MaximumCurrent).CopyTo(buffer, offset);
                offset += 2;
                ModbusBitConverter.GetBytes(this.MaximumActivePower).CopyTo(buffer, offset);
                offset += 2;
                ModbusBitConverter.GetBytes(this.MaximumReactivePower).CopyTo(buffer, offset);
                offset += 2;
                ModbusBitConverter.GetBytes(this.MaximumApparentPower).CopyTo(buffer, offset);
                offset += 2;
            }
            else
                offset += 0xc; // 2*ByteLenght*MeasuringChannelCount

            // Coefficients
            ModbusBitConverter.GetBytes(this.VoltageCoefficient).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.CurrentCoefficient).CopyTo(buffer, offset);
            offset += 2;

            // Sleep mode
            ModbusBitConverter.GetBytes(Convert.ToUInt16(this.UseSleepMode)).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.SleepModeDelay).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.SleepModeBrightness).CopyTo(buffer, offset);
            offset += 2;

            // Screen
            ModbusBitConverter.GetBytes(this.Brightness).CopyTo(buffer, offset);
            offset += 2;

            // Request delay
            ModbusBitConverter.GetBytes(this.RequestInterval).CopyTo(buffer, offset);
            offset += 2;

            // Decimals
            ModbusBitConverter.GetBytes((UInt16)this.VoltageDecimals).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.CurrentDecimals).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.ActivePowerDecimals).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.ReactivePowerDecimals).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.ApparentPowerDecimals).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.FrequencyDecimals).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.PowerFactorDecimals).CopyTo(buffer, offset);
            offset += 2;

            // Scale
            ModbusBitConverter.GetBytes((UInt16)this.VoltageScale).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.CurrentScale).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.ActivePowerScale).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.ReactivePowerScale).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((UInt16)this.ApparentPowerScale).CopyTo(buffer, offset);
            offset += 2;

            // Display items
            for (int i = 0; i < this.DisplayItems.Size; i++)
            {
                // Slots beyond the list's current count are padded with the Empty item's value, so
                // this section always spans Size words. For example, two items in a four-slot list
                // write item, item, Empty, Empty.
                UInt16 value = IndicatorDisplayItem.Empty.Value;
                if (i < this.DisplayItems.Count)
                    value = this.DisplayItems[i].Value;
                ModbusBitConverter.GetBytes(value).CopyTo(buffer, offset);
                offset += 2;
            }

            // Display settings
            ModbusBitConverter.GetBytes(Convert.ToUInt16(this.InvertDisplay)).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(Convert.ToUInt16(this.PowerSaving)).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(Convert.ToUInt16(this.RevertToPresetMode)).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(Convert.ToUInt16(this.ReverseActivePowerDirection)).CopyTo(buffer, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(Convert.ToUInt16(this.ReverseReactivePowerDirection)).CopyTo(buffer, offset);
            offset += 2;

            // Enip descriptions
            for (int i = 0; i < this.EnipDescriptions.Size; i++)
            {
                // Each ENIP entry takes 26 bytes: an address word, a voltage coefficient word, a
                // current coefficient word, then a 20-byte text field. Positions past the list's
                // count, up to Size, are written from a newly constructed MimicEnipDecription.
                MimicEnipDecription enipDescription;
                if (i < this.EnipDescriptions.Count)
                {
                    enipDescription = this.EnipDescriptions[i] as MimicEnipDecription;
                }
                else
                    enipDescription = new MimicEnipDecription();

                ModbusBitConverter.GetBytes((UInt16)enipDescription.EnipAddress).CopyTo(buffer, offset);
                offset += 2;
                ModbusBitConverter.GetBytes(enipDescription.VoltageCoefficient).CopyTo(buffer, offset);
                offset += 2;
                ModbusBitConverter.GetBytes(enipDescription.CurrentCoefficient).CopyTo(buffer, offset);
                offset += 2;
                // Null or empty text writes nothing, so the 20-byte field stays zero.
                if (!String.IsNullOrEmpty(enipDescription.Text))
                {
                    // The text is encoded with code page 1251 into a zeroed 20-byte scratch array;
                    // an encoding longer than 20 bytes makes CopyTo throw, so Text must fit in 20
                    // bytes.
                    Byte[] sourceData = new Byte[20];
                    Byte[] swappedData = new Byte[20];
                    System.Text.Encoding.GetEncoding(1251).GetBytes(enipDescription.Text).CopyTo(sourceData, 0);
                    // Swaps the bytes within each pair; j stops at 18, which covers all ten pairs.
                    // For example, "AB" is stored as the byte for B, then the byte for A, then
                    // zeros.
                    for (int j = 0; j < sourceData.Length - 1; j += 2)
                    {
                        swappedData[j] = sourceData[j + 1];
                        swappedData[j + 1] = sourceData[j];
                    }
                    swappedData.CopyTo(buffer, offset);
                }
                // The offset moves forward by 20 whether or not text was written, which keeps
                // later entries at fixed positions.
                offset += 20;
            }


            // Only versions with SupportMimicLabelCustom carry the label block, which uses one
            // byte per slot for sixteen slots rather than two-byte words.
            if (Version.SupportMimicLabelCustom)
            {
                for (int i = 0; i < 16; i++)
                {
                    // LabelOnMimicDisplays must hold at least sixteen entries, which the
                    // constructor provides. An empty slot writes the Empty id, which equals its
                    // MeasID anyway, because IsEmpty tests exactly that.
                    buffer[offset++] = LabelOnMimicDisplays[i].IsEmpty ? (byte)MeasurementsLabelOnMimicDisplayItems.Empty : LabelOnMimicDisplays[i].MeasID;
                }

            }


            return buffer;
        }

        /// <summary>
        /// Reads an image laid out as GetBytes writes it back into the properties, in the same
        /// field order. Unlike GetBytes, it always reads the six maximum words. It expects data to
        /// be long enough for every section, including Size display items and Size ENIP entries.
        /// </summary>
        public override void FromBinaryData(Byte[] data)
        {
            int dataOffset = 0;

            // The display mode word is kept aside here and resolved to DisplayModeIndex near the
            // end of the method.
            UInt16 displayModeValue = 0;
            // Any nonzero word counts as true, which matches the 1 or 0 that GetBytes writes
            // through Convert.ToUInt16.
            this.IsMaster = ModbusBitConverter.ToUInt16(data, dataOffset) > 0;
            dataOffset += 2;
            this.Address = (Byte)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.BaudRate = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.ProtocolType = (IndicatorProtocolType)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            displayModeValue = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.EnipTypeIndex = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            
            this.MaximumVoltage = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.MaximumLineVoltage = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.MaximumCurrent = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.MaximumActivePower = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.MaximumReactivePower = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.MaximumApparentPower = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.VoltageCoefficient = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.CurrentCoefficient = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.UseSleepMode = ModbusBitConverter.ToUInt16(data, dataOffset) > 0;
            dataOffset += 2;
            this.SleepModeDelay = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.SleepModeBrightness = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.Brightness = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.RequestInterval = ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.VoltageDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.CurrentDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.ActivePowerDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.ReactivePowerDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.ApparentPowerDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.FrequencyDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.PowerFactorDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.VoltageScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.CurrentScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.ActivePowerScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.ReactivePowerScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;
            this.ApparentPowerScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, dataOffset);
            dataOffset += 2;

            // The list is cleared and refilled from the stored words. A word that matches neither
            // Empty nor any entry of IndicatorDisplayItem.Items is dropped, so later items shift
            // forward and the list can end up shorter than Size.
            this.DisplayItems.Clear();
            for (int i = 0; i < this.DisplayItems.Size; i++)
            {
                UInt16 itemValue = ModbusBitConverter.ToUInt16(data, dataOffset);
                dataOffset += 2;

                // Empty is checked first, so an empty slot is added as the Empty item and is
                // removed later only by the trailing trim.
                foreach (var item in new[] { IndicatorDisplayItem.Empty }.Concat(IndicatorDisplayItem.Items))
                {
                    if (itemValue == item.Value)
                    {
                        this.DisplayItems.Add(item);
                        break;
                    }
                }
            }

            this.InvertDisplay = ModbusBitConverter.ToUInt16(data, dataOffset) > 0;
            dataOffset += 2;
            this.PowerSaving = ModbusBitConverter.ToUInt16(data, dataOffset) > 0;
            dataOffset += 2;
            this.RevertToPresetMode = ModbusBitConverter.ToUInt16(data, dataOffset) > 0;
            dataOffset += 2;
            this.ReverseActivePowerDirection = ModbusBitConverter.ToUInt16(data, dataOffset) > 0;
            dataOffset += 2;
            this.ReverseReactivePowerDirection = ModbusBitConverter.ToUInt16(data, dataOffset) > 0;
            dataOffset += 2;

            // Every stored entry is added, including unused ones with address 0; trailing unused
            // entries are trimmed after the loop.
            this.EnipDescriptions.Clear();
            for (int i = 0; i < this.EnipDescriptions.Size; i++)
            {
                MimicEnipDecription enipDescription = new MimicEnipDecription();
                // The address word is narrowed to a byte.
                enipDescription.EnipAddress = (Byte)ModbusBitConverter.ToUInt16(data, dataOffset);
                dataOffset += 2;
                enipDescription.VoltageCoefficient = ModbusBitConverter.ToUInt16(data, dataOffset);
                dataOffset += 2;
                enipDescription.CurrentCoefficient = ModbusBitConverter.ToUInt16(data, dataOffset);
                dataOffset += 2;
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                // Undoes the pair swap from GetBytes by taking the second byte of each pair first,
                // and skips bytes below 32, including the zero padding. For example, stored bytes
                // 0x42, 0x41, 0, 0 yield "A" and then "B", giving "AB".
                for (int j = 0; j < 20; j += 2)
                {
                    if(data[dataOffset + j + 1] >= 32)
                        stringBuilder.Append(System.Text.Encoding.GetEncoding(1251).GetString(data, dataOffset + j + 1, 1));
                    if (data[dataOffset + j] >= 32)
                        stringBuilder.Append(System.Text.Encoding.GetEncoding(1251).GetString(data, dataOffset + j, 1));
                }
                enipDescription.Text = stringBuilder.ToString();
                dataOffset += 20;
                this.EnipDescriptions.Add(enipDescription);
            }

            // The sixteen label bytes are copied into the existing slot objects, so
            // LabelOnMimicDisplays must already hold sixteen entries.
            if (Version.SupportMimicLabelCustom)
            {
                byte[] measIds = new byte[16];
                Array.Copy(data, dataOffset, measIds, 0, 16);
                for (int i = 0; i < measIds.Length; i++)
                {
                    LabelOnMimicDisplays[i].MeasID = measIds[i];
                }
                dataOffset += 17;
            }



            // Removes Empty items from the end only; an Empty item between real items stays in
            // place and keeps its slot position.
            for (int i = this.DisplayItems.Count - 1; i >= 0; i--)
            {
                if (this.DisplayItems[i].Value != IndicatorDisplayItem.Empty.Value)
                    break;
                this.DisplayItems.RemoveAt(i);
            }
            // Removes trailing entries whose address is 0; an entry counts as used only when its
            // address is above zero.
            for (int i = this.EnipDescriptions.Count - 1; i >= 0; i--)
            {
                if (this.EnipDescriptions[i].EnipAddress > 0)
                    break;
                this.EnipDescriptions.RemoveAt(i);
            }
            // An image with no used entries still leaves one default entry, the same one the
            // constructor adds.
            if (this.EnipDescriptions.Count == 0)
                this.EnipDescriptions.Add(new MimicEnipDecription(1, null));

            // A stored value that is not in the version's display modes falls back to index 0.
            this.DisplayModeIndex = 0;
            for (int i = 0; i < Version.DisplayModes.Count; i++)
            {
                IndicatorDisplayMode displayMode = Version.DisplayModes[i];
                if (displayModeValue == displayMode.Value)
                {
                    this.DisplayModeIndex = i;
                    break;
                }
            }

            // AutoMaximums becomes true only if all six maxima read as zero, which is the pattern
            // GetBytes leaves when it skips them.
            this.AutoMaximums = true;
            this.AutoMaximums &= this.MaximumVoltage == 0;
            this.AutoMaximums &= this.MaximumLineVoltage == 0;
            this.AutoMaximums &= this.MaximumCurrent == 0;
            this.AutoMaximums &= this.MaximumActivePower == 0;
            this.AutoMaximums &= this.MaximumReactivePower == 0;
            this.AutoMaximums &= this.MaximumApparentPower == 0;

            // In that case each maximum is set to 1, so the properties hold nonzero values while
            // AutoMaximums is on. GetBytes does not write them until AutoMaximums is turned off.
            if (this.AutoMaximums)
            {
                this.MaximumVoltage = 1;
                this.MaximumLineVoltage = 1;
                this.MaximumCurrent = 1;
                this.MaximumActivePower = 1;
                this.MaximumReactivePower = 1;
                this.MaximumApparentPower = 1;
            }

            // A zero delay is read as sleep mode off, and the delay is reset to 1.
            if (this.SleepModeDelay == 0)
            {
                this.UseSleepMode = false;
                this.SleepModeDelay = 1;
            }
        }

        /// <summary>
        /// This is the same value that sizes the buffer in GetBytes.
        /// </summary>
        public override int ByteLength { get { return Version.ByteLength; } }


        /// <summary>
        /// These match what Convert.ToUInt16 gives for IsMaster true and false in GetBytes.
        /// </summary>
        public override byte MasterValue { get { return 1; } }

        public override byte SlaveValue { get { return 0; } }

        #endregion

        /// <summary>
        /// Sets defaults for a new configuration before any device data is read. Version is not set
        /// here, so SetVersion must be called before GetBytes, FromBinaryData, ByteLength or
        /// RegisterCount.
        /// </summary>
        public MimicConfiguration()
        {
            // The capacities passed here are four display items, 32 ENIP descriptions and sixteen
            // label slots; both serialisers loop over each list's Size.
            this.DisplayItems = new RestrictedList<IndicatorDisplayItem>(4);
            this.EnipDescriptions = new IndicatorEnipDescriptionCollection(32);
            this.LabelOnMimicDisplays = new RestrictedList<MeasurementsLabelOnMimicDisplay>(16);

            this.Address = 1;
            this.BaudRate = 19200;
            this.RequestInterval = 1000;
            this.Brightness = 100;
            this.SleepModeDelay = 5;
            this.MaximumVoltage = 100;
            this.MaximumLineVoltage = 100;
            this.MaximumCurrent = 5;
            this.MaximumActivePower = 100;
            this.MaximumReactivePower = 100;
            this.MaximumApparentPower = 100;
            this.FrequencyDecimals = IndicatorDecimals.Three;
            this.PowerFactorDecimals = IndicatorDecimals.Three;
            this.ProtocolType = IndicatorProtocolType.Modbus;
            this.EnipDescriptions.Add(new MimicEnipDecription(1, null));

            this.DisplayItems.AddRange(new IndicatorDisplayItem[]
            {
                IndicatorDisplayItem.ActivePower,
                IndicatorDisplayItem.ReactivePower,
                IndicatorDisplayItem.AverageCurrent,
                IndicatorDisplayItem.AverageLineVoltage
            });


            // All sixteen label slots are filled because both serialisers index slots 0 to 15
            // directly. Slots 0, 1, 2 and 5 get I, UL, P and Q, and the rest get Empty.
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.I));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.UL));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.P));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Q));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));
            LabelOnMimicDisplays.Add(new MeasurementsLabelOnMimicDisplay((byte)MeasurementsLabelOnMimicDisplayItems.Empty));

        }

        /// <summary>
        /// Accepts only Mimic or Seven versions. Null throws ArgumentNullException and any other
        /// model throws InvalidIndicatorVersionException, and in both cases Version is left
        /// unchanged.
        /// </summary>
        public override void SetVersion(IndicatorVersion version)
        {
            if (version == null)
                throw new ArgumentNullException();
            if (version.Model != IndicatorModel.Mimic && version.Model != IndicatorModel.Seven)
                throw new InvalidIndicatorVersionException();
            this.Version = version;
        }


        public int RegisterCount { get { return this.Version.RegisterCount; } }
        public bool InvertDisplay { get; set; }
        public bool PowerSaving { get; set; }
        public bool RevertToPresetMode { get; set; }
        public bool ReverseActivePowerDirection { get; set; }
        public bool ReverseReactivePowerDirection { get; set; }
        /// <summary>
        /// Not stored in the image as its own word: GetBytes uses it to skip the maxima, and
        /// FromBinaryData derives it from them.
        /// </summary>
        public bool AutoMaximums { get; set; }
        public UInt16 MaximumVoltage { get; set; }
        public UInt16 MaximumLineVoltage { get; set; }
        public UInt16 MaximumCurrent { get; set; }
        public UInt16 MaximumActivePower { get; set; }
        public UInt16 MaximumReactivePower { get; set; }
        public UInt16 MaximumApparentPower { get; set; }
        /// <summary>
        /// The lists are created once in the constructor, and FromBinaryData edits them in place
        /// rather than replacing them, so references held elsewhere see the new contents.
        /// </summary>
        public SolvoZa.RestrictedList<IndicatorDisplayItem> DisplayItems { get; private set; }
        public SolvoZa.RestrictedList<MeasurementsLabelOnMimicDisplay> LabelOnMimicDisplays { get; private set; }

    }



    /// <summary>
    /// Holds one label slot as a raw measurement id byte, which is written to and read from the
    /// image unchanged.
    /// </summary>
    public class MeasurementsLabelOnMimicDisplay
    {
        public byte MeasID;

        /// <summary>
        /// True only when MeasID equals the byte value of
        /// MeasurementsLabelOnMimicDisplayItems.Empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (MeasID != (byte)MeasurementsLabelOnMimicDisplayItems.Empty)
                    return false;

                return true;
            }
        }

        public MeasurementsLabelOnMimicDisplay(byte measId)
        {
            MeasID = measId;
        }

        /// <summary>
        /// Formats the id and the empty flag as text.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Meas: {0} IsEmpty: {1}", MeasID, IsEmpty);
        }
    }
}
