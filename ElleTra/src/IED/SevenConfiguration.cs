/*
 * Holds the settings of a seven-segment indicator and converts them to and from the flat byte
 * block exchanged with the device. GetBytes writes a header of 16-bit fields, then one 26-byte
 * record per ENIP slot, then eight 4-byte transformer records and eight 2-byte unit records.
 * FromBinaryData reads the same layout back in the same order and then trims and normalises the
 * result. The block size and the display modes both come from Version, which SetVersion accepts
 * only for the Seven model, so a version must be in place before either conversion runs.
 */
namespace IED
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Es.Devices.Common;
    using Es.Devices.Common.Protocols.Modbus;
    using SolvoZa;

    /// <summary>
    /// Конфигурация семисегментного индикатора
    /// </summary>
    public class SevenConfiguration : IndicatorConfiguration
    {
        /// <summary>
        /// Master and slave are coded as 1 and 0 respectively.
        /// </summary>
        public override byte MasterValue
        {
            get
            {
                return 1;
            }
        }

        public override byte SlaveValue
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Длина массива байтов, записываемого в индикатор
        /// </summary>
        public override int ByteLength
        {
            // The length is taken from Version rather than computed from the fields. The layout
            // GetBytes writes must therefore fit within Version.ByteLength, or its CopyTo calls
            // throw.
            get
            {
                return Version.ByteLength;
            }
        }

        /// <summary>
        /// Количество регистров, в которых записана конфигурация
        /// </summary>
        public int RegisterCount
        {
            get
            {
                return Version.RegisterCount;
            }
        }

        /// <summary>
        /// Инвертировать ли изображение на дисплее
        /// </summary>
        public bool InvertDisplay
        {
            get;
            set;
        }

        /// <summary>
        /// Включить ли экономию энергии
        /// </summary>
        public bool PowerSaving
        {
            get;
            set;
        }

        /// <summary>
        /// Включить ли возврат к предустановленным типам подключения
        /// </summary>
        public bool RevertToPresetMode
        {
            get;
            set;
        }

        /// <summary>
        /// Реверс активной мощности
        /// </summary>
        public bool ReverseActivePowerDirection
        {
            get;
            set;
        }

        /// <summary>
        /// Реверс реактивной мощности
        /// </summary>
        public bool ReverseReactivePowerDirection
        {
            get;
            set;
        }

        /// <summary>
        /// Использовать ли автоматические максимумы
        /// </summary>
        public bool AutoMaximums
        {
            // FromBinaryData sets this to true only when all six maximums are zero.
            get;
            set;
        }

        /// <summary>
        /// Максимальное напряжение фазного напряжения
        /// </summary>
        public ushort MaximumVoltage
        {
            get;
            set;
        }

        /// <summary>
        /// Максимальное значение линейного напряжения
        /// </summary>
        public ushort MaximumLineVoltage
        {
            get;
            set;
        }

        /// <summary>
        /// Максимальное значение тока
        /// </summary>
        public ushort MaximumCurrent
        {
            get;
            set;
        }

        /// <summary>
        /// Максимальное значение активной мощности
        /// </summary>
        public ushort MaximumActivePower
        {
            get;
            set;
        }

        /// <summary>
        /// Максимальное значение реактивной мощности
        /// </summary>
        public ushort MaximumReactivePower
        {
            get;
            set;
        }

        /// <summary>
        /// Максимальное значение полной мощности
        /// </summary>
        public ushort MaximumApparentPower
        {
            get;
            set;
        }

        /// <summary>
        /// Параметры коэффициентов для мнемосхем трансформаторов
        /// </summary>
        public ENMVTrans[] Trans { get; protected set; }
        /// <summary>
        /// Параметры Единиц Измерения
        /// </summary>
        public ENMVUnits[] UnitsEnmvAnalog { get; protected set; }

        /// <summary>
        /// The constructor gives this list room for four items. GetBytes does not write these
        /// items, and FromBinaryData clears the list.
        /// </summary>
        public RestrictedList<IndicatorDisplayItem> DisplayItems
        {
            get;
        }

        /// <summary>
        /// The constructor fixes the capacity at 16. Neither GetBytes nor FromBinaryData touches
        /// this list.
        /// </summary>
        public RestrictedList<MeasurementsLabelOnMimicDisplay> LabelOnMimicDisplays
        {
            get;
        }

        /// <summary>
        /// The array lengths fix part of the binary layout. Trans and UnitsEnmvAnalog get eight
        /// slots each, and both conversions walk every slot, so changing either length changes the
        /// block size. The slots start as null, and GetBytes writes zeros for them until
        /// FromBinaryData fills them.
        /// </summary>
        public SevenConfiguration()
        {
            this.DisplayItems = new RestrictedList<IndicatorDisplayItem>(4);
            this.EnipDescriptions = new IndicatorEnipDescriptionCollection(32);
            LabelOnMimicDisplays = new RestrictedList<MeasurementsLabelOnMimicDisplay>(16);
            Trans = new ENMVTrans[8];
            UnitsEnmvAnalog = new ENMVUnits[8];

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

            // The starting entry is one ENIP at address 1 with no text. FromBinaryData falls back
            // to this same entry when every slot it reads has address 0.
            this.EnipDescriptions.Add(new SevenEnipDescription(1, null));

            this.DisplayItems.AddRange(new IndicatorDisplayItem[]
            {
                IndicatorDisplayItem.ActivePower,
                IndicatorDisplayItem.ReactivePower,
                IndicatorDisplayItem.AverageCurrent,
                IndicatorDisplayItem.AverageLineVoltage,
            });
        }

        /// <summary>
        /// The buffer is Version.ByteLength long, and any bytes past the written layout stay zero.
        /// The header takes 38 bytes: 4 for the version and 2 for each of the other 17 fields. With
        /// n = EnipDescriptions.Size the whole layout is 38 + 26n + 32 + 16 bytes, so n = 32 would
        /// give 918.
        /// </summary>
        public override byte[] GetBytes()
        {
            byte[] bytes = new byte[this.Version.ByteLength];

            int offset = 0;
            // Booleans take a full 16-bit word, 1 for true and 0 for false.
            ModbusBitConverter.GetBytes(Convert.ToUInt16(this.IsMaster)).CopyTo(bytes, offset);
            offset += 2;
            // Address is widened to a word here, but FromBinaryData keeps only its low byte, so
            // only values up to 255 round-trip.
            ModbusBitConverter.GetBytes((ushort)this.Address).CopyTo(bytes, offset);
            offset += 2;
            // The version's BitConverter bytes are reversed, then written as a 32-bit value with
            // the low word first. FromBinaryData undoes these two steps in the opposite order, so
            // the two places must change together.
            byte[] versionBytes = BitConverter.GetBytes(this.SoftVersion);
            Array.Reverse(versionBytes);
            ModbusBitConverter.GetBytes(BitConverter.ToUInt32(versionBytes, 0), WordOrder.LowFirst).CopyTo(bytes, offset);
            offset += 4;
            ModbusBitConverter.GetBytes(this.BaudRate).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((ushort)this.ProtocolType).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.OperationMode).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.VoltageCoefficient).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.CurrentCoefficient).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(Convert.ToUInt16(this.UseSleepMode)).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.SleepModeDelay).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.SleepModeBrightness).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.Brightness).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes(this.RequestInterval).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((ushort)this.VoltageScale).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((ushort)this.CurrentScale).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((ushort)this.ActivePowerScale).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((ushort)this.ReactivePowerScale).CopyTo(bytes, offset);
            offset += 2;
            ModbusBitConverter.GetBytes((ushort)this.ApparentPowerScale).CopyTo(bytes, offset);
            offset += 2;

            // Every slot up to Size is written, not just the filled ones, because slots past Count
            // get a blank SevenEnipDescription. Each record holds the address, the voltage
            // coefficient and the current coefficient (2 bytes each), then 20 bytes of text.
            for (int i = 0; i < this.EnipDescriptions.Size; i++)
            {
                SevenEnipDescription description =
                    (i < this.EnipDescriptions.Count ?
                        this.EnipDescriptions[i] as SevenEnipDescription :
                        new SevenEnipDescription());

                ModbusBitConverter.GetBytes((ushort)description.EnipAddress).CopyTo(bytes, offset);
                offset += 2;
                ModbusBitConverter.GetBytes(description.VoltageCoefficient).CopyTo(bytes, offset);
                offset += 2;
                ModbusBitConverter.GetBytes(description.CurrentCoefficient).CopyTo(bytes, offset);
                offset += 2;

                // Null or empty text leaves the 20 text bytes as zeros, which FromBinaryData skips
                // when it rebuilds the string.
                if (!string.IsNullOrEmpty(description.Text))
                {
                    byte[] text = new byte[20];
                    byte[] reversed = new byte[20];
                    // The code-page 1251 encoding must fit in 20 bytes, or CopyTo throws. Shorter
                    // text is zero-padded.
                    System.Text.Encoding.GetEncoding(1251).GetBytes(description.Text).CopyTo(text, 0);

                    // Bytes are swapped within each pair, so "AB" is stored as 'B','A'.
                    // FromBinaryData reads the second byte of each pair first to undo this.
                    for (int j = 0; j < text.Length - 1; j += 2)
                    {
                        reversed[j] = text[j + 1];
                        reversed[j + 1] = text[j];
                    }

                    reversed.CopyTo(bytes, offset);
                }
                // The offset moves by 20 whether or not text was written, which keeps every record
                // 26 bytes.
                offset += 20;
            }

            // Each transformer entry takes 4 bytes: MaxLevel element 1, then element 0, then
            // AddLevel in the same order. A null entry leaves its 4 bytes zero.
            for (int i = 0; i < Trans.Length; i++)
            {
                if (Trans[i] != null)
                {
                    bytes[offset++] = Trans[i].MaxLevel[1];
                    bytes[offset++] = Trans[i].MaxLevel[0];
                    bytes[offset++] = Trans[i].AddLevel[1];
                    bytes[offset++] = Trans[i].AddLevel[0];
                }
                else
                {
                    offset += 4;
                }
            }

            // Each unit entry takes 2 bytes, Order first and Type second. A null entry leaves both
            // bytes zero.
            for (int i = 0; i < UnitsEnmvAnalog.Length; i++)
            {
                if (UnitsEnmvAnalog[i] != null)
                {
                    bytes[offset++] = UnitsEnmvAnalog[i].Order;
                    bytes[offset++] = UnitsEnmvAnalog[i].Type;
                }
                else
                {
                    offset += 2;
                }
            }
            return bytes;
        }

        /// <summary>
        /// Reads the GetBytes layout field by field in the same order. If data is shorter than the
        /// layout, an exception is thrown partway, after earlier properties have already been
        /// overwritten. After reading, it drops trailing unused ENIP slots, looks up the display
        /// mode, derives AutoMaximums, corrects a zero sleep delay and resets out-of-range unit
        /// codes.
        /// </summary>
        public override void FromBinaryData(byte[] data)
        {
            int offset = 0;

            // Local copy of the raw mode word, used for the display-mode lookup near the end.
            ushort operationMode = 0;

            this.IsMaster = ModbusBitConverter.ToUInt16(data, offset) > 0;
            offset += 2;
            this.Address = (byte)ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            // Reverses the version encoding done in GetBytes.
            byte[] versionBytes = BitConverter.GetBytes(ModbusBitConverter.ToUInt32(data, offset, WordOrder.LowFirst));
            Array.Reverse(versionBytes);
            this.SoftVersion = BitConverter.ToUInt32(versionBytes, 0);
            offset += 4;
            this.BaudRate = ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.ProtocolType = (IndicatorProtocolType)ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.OperationMode = operationMode = ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.VoltageCoefficient = ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.CurrentCoefficient = ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.UseSleepMode = ModbusBitConverter.ToUInt16(data, offset) > 0;
            offset += 2;
            this.SleepModeDelay = ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.SleepModeBrightness = ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.Brightness = ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.RequestInterval = ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.VoltageScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.CurrentScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.ActivePowerScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.ReactivePowerScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;
            this.ApparentPowerScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, offset);
            offset += 2;

            this.DisplayItems.Clear();
            // Clearing first lets the loop below refill all Size slots with Add.
            this.EnipDescriptions.Clear();

            // Each of the Size records is read as 26 bytes (address, two coefficients, 20 text
            // bytes), including records for unused slots.
            for (int i = 0; i < this.EnipDescriptions.Size; i++)
            {
                SevenEnipDescription description = new SevenEnipDescription();
                description.EnipAddress = (byte)ModbusBitConverter.ToUInt16(data, offset);
                offset += 2;
                description.VoltageCoefficient = ModbusBitConverter.ToUInt16(data, offset);
                offset += 2;
                description.CurrentCoefficient = ModbusBitConverter.ToUInt16(data, offset);
                offset += 2;

                StringBuilder text = new StringBuilder();
                // For each byte pair the second byte is taken first, which undoes the swap in
                // GetBytes. Bytes below a space (0x20), such as zero padding, are skipped, so
                // stored 'B','A',0,0 gives "AB".
                for (int j = 0; j < 20; j += 2)
                {
                    if (data[offset + j + 1] >= (byte)' ')
                    {
                        text.Append(System.Text.Encoding.GetEncoding(1251).GetString(data, offset + j + 1, 1));
                    }
                    if (data[offset + j] >= (byte)' ')
                    {
                        text.Append(System.Text.Encoding.GetEncoding(1251).GetString(data, offset + j, 1));
                    }
                }
                description.Text = text.ToString();
                offset += 20;

                this.EnipDescriptions.Add(description);
            }

            // Every transformer entry is replaced by a new object, with element 1 read before
            // element 0 as GetBytes wrote them.
            for (int i = 0; i < Trans.Length; i++)
            {
                Trans[i] = new ENMVTrans();
                Trans[i].MaxLevel[1] = data[offset++];
                Trans[i].MaxLevel[0] = data[offset++];
                Trans[i].AddLevel[1] = data[offset++];
                Trans[i].AddLevel[0] = data[offset++];
            }
            // Order is read before Type, matching GetBytes. The values are range-checked at the
            // end of the method.
            for (int i = 0; i < UnitsEnmvAnalog.Length; i++)
            {
                UnitsEnmvAnalog[i] = new ENMVUnits();
                UnitsEnmvAnalog[i].Order = data[offset++];
                UnitsEnmvAnalog[i].Type = data[offset++];
            }
            // Removes Empty display items from the end of the list, stopping at the last non-empty
            // one.
            for (int i = this.DisplayItems.Count - 1; i >= 0; i--)
            {
                if (this.DisplayItems[i].Value != IndicatorDisplayItem.Empty.Value)
                {
                    break;
                }

                this.DisplayItems.RemoveAt(i);
            }

            // Drops trailing slots whose address is 0, while a zero-address slot before a non-zero
            // one is kept. For example, addresses 3,0,5,0,0 become 3,0,5.
            for (int i = this.EnipDescriptions.Count - 1; i >= 0; i--)
            {
                if (this.EnipDescriptions[i].EnipAddress != 0)
                {
                    break;
                }

                this.EnipDescriptions.RemoveAt(i);
            }

            // If no slot is left, the constructor's default entry (address 1, no text) is added
            // back, so the collection is never empty after a read.
            if (this.EnipDescriptions.Count == 0)
            {
                this.EnipDescriptions.Add(new SevenEnipDescription(1, null));
            }

            // Takes the index of the first Version display mode whose Value equals the mode word
            // read. An unmatched word leaves the index at 0.
            this.DisplayModeIndex = 0;
            for (int i = 0; i < this.Version.DisplayModes.Count; i++)
            {
                IndicatorDisplayMode mode = this.Version.DisplayModes[i];
                if (operationMode == mode.Value)
                {
                    this.DisplayModeIndex = i;
                    break;
                }
            }

            // AutoMaximums ends up true only when all six maximums are 0, and in that case each
            // one is set to 1. A single non-zero value, such as the default current of 5, keeps it
            // false and leaves the values unchanged.
            this.AutoMaximums = true;
            this.AutoMaximums &= this.MaximumVoltage == 0;
            this.AutoMaximums &= this.MaximumLineVoltage == 0;
            this.AutoMaximums &= this.MaximumCurrent == 0;
            this.AutoMaximums &= this.MaximumActivePower == 0;
            this.AutoMaximums &= this.MaximumReactivePower == 0;
            this.AutoMaximums &= this.MaximumApparentPower == 0;

            if (this.AutoMaximums)
            {
                this.MaximumVoltage = 1;
                this.MaximumLineVoltage = 1;
                this.MaximumCurrent = 1;
                this.MaximumActivePower = 1;
                this.MaximumReactivePower = 1;
                this.MaximumApparentPower = 1;
            }
            // A delay of 0 is read as sleep mode off: UseSleepMode is cleared and the delay
            // becomes 1.
            if (this.SleepModeDelay == 0)
            {
                this.UseSleepMode = false;
                this.SleepModeDelay = 1;
            }

            // Order codes above 3 and Type codes above 6 are reset to 0, so Order stays in 0–3 and
            // Type in 0–6.
            for (int i = 0; i < UnitsEnmvAnalog.Length; i++)
            {
                if (UnitsEnmvAnalog[i].Order > 3)
                {
                    UnitsEnmvAnalog[i].Order = 0;
                }
                if (UnitsEnmvAnalog[i].Type > 6)
                {
                    UnitsEnmvAnalog[i].Type = 0;
                }
            }
        }

        /// <summary>
        /// A null version throws ArgumentNullException and a non-Seven model throws
        /// InvalidIndicatorVersionException. In both cases the current Version is left unchanged.
        /// </summary>
        public override void SetVersion(IndicatorVersion version)
        {
            if (version == null)
            {
                throw new ArgumentNullException();
            }

            if (version.Model != IndicatorModel.Seven)
            {
                throw new InvalidIndicatorVersionException();
            }

            this.Version = version;
        }
    }
}
