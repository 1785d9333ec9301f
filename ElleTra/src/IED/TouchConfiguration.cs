/*
 * Holds the settings of a touchscreen indicator and converts them to and from the byte image
 * exchanged with the device. GetBytes and FromBinaryData walk the same sequence of fields with a
 * running byte offset, so any field added, removed or resized must change both methods in the same
 * place. The version passed to SetVersion sizes the buffer and decides whether each alarm setting
 * carries a hysteresis. Colors, Settings and EnipDescriptions are fixed-size containers filled in
 * place by both methods. The constructor sets factory defaults, including one description whose
 * address matches the default Address.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SolvoZa;
using Es.Devices.Common;
using Es.Devices.Common.Protocols.Modbus;
using ElleTra.Properties;

namespace IED
{
    /// <summary>
    /// Класс конфигурации устройства ЭНИП "Тачскрин"
    /// </summary>
    public class TouchConfiguration : IndicatorConfiguration
    {
        /// <summary>
        /// GetBytes writes the master or slave value as a full register. FromBinaryData compares
        /// only the second byte of that register with MasterValue, so any other value reads back as
        /// slave.
        /// </summary>
        public override byte MasterValue => 1;
        public override byte SlaveValue => 0;

        /// <summary>
        /// Длина конфигурации в байтах
        /// </summary>
        public override int ByteLength => Version.ByteLength;

        /// <summary>
        /// Длина конфигурации в регистрах
        /// </summary>
        public int RegisterCount => Version.RegisterCount;

        /// <summary>
        /// Разрешение ЭНИП
        /// </summary>
        public EnipResolution Resolution { get; set; }

        /// <summary>
        /// Отображаемое напряжение
        /// </summary>
        public TouchIndicatorVoltage DisplayedVoltage { get; set; }

        /// <summary>
        /// Контрастность
        /// </summary>
        public ushort Contrast { get; set; } = 64;

        /// <summary>
        /// Минимальное напряжение в аналоговом параметре
        /// </summary>
        public ushort AnalogVoltageMinimum { get; set; }

        /// <summary>
        /// Максимальное напряжение в аналоговом параметре
        /// </summary>
        public ushort AnalogVoltageMaximum { get; set; } = 100;
        /// <summary>
        /// Минимальный ток в аналоговом параметре
        /// </summary>
        public ushort AnalogCurrentMinimum { get; set; }
        /// <summary>
        /// Максимальный ток в аналоговом параметре
        /// </summary>
        public ushort AnalogCurrentMaximum { get; set; } = 100;
        /// <summary>
        /// Автоматическое считывание коэффициентов
        /// </summary>
        public bool AutoReadCoefficients { get; set; }

        /// <summary>
        /// Signed, unlike the voltage and current limits: GetBytes writes it as a short and
        /// FromBinaryData reads it back with ToInt16, so negative limits survive the round trip.
        /// </summary>
        public short AnalogPowerMinimum { get; set; }

        public short AnalogPowerMaximum { get; set; } = 100;

        /// <summary>
        /// A named color cell. It starts white and is shown by Name within Group;
        /// RestoreDefaultColors sets its real starting value.
        /// </summary>
        public class IndicatorColor : ColorRgb565
        {
            public string Name { get; private set; }

            public string Group { get; private set; }

            public IndicatorColor(string name, string group) : base(Color.White)
            {
                Name = name;
                Group = group;
            }
        }

        /// <summary>
        /// The array order is the order on the wire. The first 19 entries are written as one block
        /// after the general settings, and entries 19 to 21 are written later, after the alarm
        /// flags. DefaultColors must follow this order and have the same 22 entries.
        /// </summary>
        public IndicatorColor[] Colors { get; } = new IndicatorColor[]
        {
            new IndicatorColor(Localization.TouchColorAverageValues, Localization.TouchColorGroupPhases),
            new IndicatorColor(Localization.TouchColorPhaseA, Localization.TouchColorGroupPhases),
            new IndicatorColor(Localization.TouchColorPhaseB, Localization.TouchColorGroupPhases),
            new IndicatorColor(Localization.TouchColorPhaseC, Localization.TouchColorGroupPhases),

            new IndicatorColor(Localization.TouchColorBackground, Localization.TouchColorGroupAnalog),
            new IndicatorColor(Localization.TouchColorUnits, Localization.TouchColorGroupAnalog),
            new IndicatorColor(Localization.TouchColorArrow, Localization.TouchColorGroupAnalog),
            new IndicatorColor(Localization.TouchColorBackground, Localization.TouchColorGroupAnalog),

            new IndicatorColor(Localization.TouchColorUnits, Localization.TouchColorGroupDigital),
            new IndicatorColor(Localization.TouchColorValues, Localization.TouchColorGroupDigital),

            new IndicatorColor(Localization.TouchColorScreen, Localization.TouchColorGroupGraph),
            new IndicatorColor(Localization.TouchColorBackground, Localization.TouchColorGroupGraph),
            new IndicatorColor(Localization.TouchColorUnits, Localization.TouchColorGroupGraph),
            new IndicatorColor(Localization.TouchColorValues, Localization.TouchColorGroupGraph),

            new IndicatorColor(Localization.TouchColorBackground, Localization.TouchColorGroupVectorDiagram),
            new IndicatorColor(Localization.TouchColorUnits, Localization.TouchColorGroupVectorDiagram),
            new IndicatorColor(Localization.TouchColorValues, Localization.TouchColorGroupVectorDiagram),
            new IndicatorColor(Localization.TouchColorPowerVector, Localization.TouchColorGroupVectorDiagram),
            new IndicatorColor(Localization.TouchColorApparentPowerVector, Localization.TouchColorGroupVectorDiagram),

            new IndicatorColor(Localization.TouchColorBackground, Localization.TouchColorMimicTouchDiagram),
            new IndicatorColor(Localization.TouchColorUnits, Localization.TouchColorMimicTouchDiagram),
            new IndicatorColor(Localization.TouchColorValues, Localization.TouchColorMimicTouchDiagram)
        };

        /// <summary>
        /// Seven groups, each holding five TouchSetting cells from the private constructor, so 35
        /// alarm settings are serialised in this array order.
        /// </summary>
        public TouchSettingCollection[] Settings { get; } =
        {
            new TouchSettingCollection(Localization.TouchSettingVoltage, "U", PhysicalMeaning.Voltage),
            new TouchSettingCollection(Localization.TouchSettingCurrent, "I", PhysicalMeaning.Current),
            new TouchSettingCollection(Localization.TouchSettingActivePower, "P", PhysicalMeaning.ActivePower),
            new TouchSettingCollection(Localization.TouchSettingReactivePower, "Q", PhysicalMeaning.ReactivePower),
            new TouchSettingCollection(Localization.TouchSettingApparentPower, "S", PhysicalMeaning.ApparentPower),
            new TouchSettingCollection(Localization.TouchSettingPowerFactor, "cosφ", PhysicalMeaning.Cosine),
            new TouchSettingCollection(Localization.TouchSettingFrequency, "f", PhysicalMeaning.Frequency),
        };

        /// <summary>
        /// Each duration takes one byte. Inputs 1 and 2 share one register and inputs 4 and 5 share
        /// the next register after RequestInterval.
        /// </summary>
        public byte DiscreteInput1Duration { get; set; } = 2;

        public byte DiscreteInput2Duration { get; set; } = 2;

        public byte DiscreteInput4Duration { get; set; } = 2;

        public byte DiscreteInput5Duration { get; set; } = 2;
        
        /// <summary>
        /// Sixty-four alarm flags. They are packed into one 64-bit word and sent as four registers,
        /// so the length must stay 64.
        /// </summary>
        public bool[] AlarmDios = new bool[64];

        /// <summary>
        /// Default colors, indexed in step with Colors. RestoreDefaultColors reads this array by
        /// the Colors index, so it must have at least as many entries as Colors.
        /// </summary>
        private static Color[] DefaultColors { get; } = new Color[]
        {
            Color.Black,  Color.Yellow, Color.FromArgb(0, 190, 0), Color.Red,
            Color.White, Color.Blue, Color.Black,
            Color.White, Color.Blue, Color.Black,
            Color.White, Color.FromArgb(165, 166, 165),
            Color.Blue, Color.Black, Color.FromArgb(165, 166, 165),
            Color.Blue, Color.Black, Color.Black, Color.Red, Color.White,
            Color.Black,  Color.Black
        };

        /// <summary>
        /// RequestInterval, the coefficients and the scales go to base-class members that GetBytes
        /// and FromBinaryData also serialise.
        /// </summary>
        public TouchConfiguration()
        {
            VoltageCoefficient = 1;
            CurrentCoefficient = 1;
            RequestInterval = 500;

            Address = 1;
            BaudRate = 19200;
            Brightness = 128;
            SleepModeDelay = 5;
            Resolution = EnipResolution.Resolutions[0];
            ProtocolType = IndicatorProtocolType.Modbus;
            VoltageScale = IndicatorScale.NotScaled;
            CurrentScale = IndicatorScale.NotScaled;
            PowerScale = IndicatorScale.NotScaled;
            RestoreDefaultColors();

            // Capacity 32 sets EnipDescriptions.Size, which fixes how many description slots both
            // serialisers write or read. The single entry at address 1 matches Address, so
            // GetBytes finds its coefficients instead of writing 1000.
            EnipDescriptions = new IndicatorEnipDescriptionCollection(32);
            EnipDescriptions.Add(new TouchEnipDecription(1, null));
        }

        /// <summary>
        /// Copies each default into the matching color cell by index, so both tables must list
        /// colors in the same order.
        /// </summary>
        public void RestoreDefaultColors()
        {
            for (var x = 0; x < Colors.Length; ++x)
            {
                Colors[x].Color = DefaultColors[x];
            }
        }

        /// <summary>
        /// Builds the image by writing each field at a running offset. Most fields are one two-byte
        /// register through ModbusBitConverter. The few single-byte fields come in pairs so that
        /// each pair fills one register.
        /// </summary>
        public override byte[] GetBytes()
        {
            // The length comes from Version, so SetVersion must have supplied a version whose
            // ByteLength covers every field below. Otherwise a CopyTo near the end fails.
            var buffer = new byte[ByteLength];
            var index = 0;
            ModbusBitConverter.GetBytes((ushort) (IsMaster ? MasterValue : SlaveValue)).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort) Address).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes(BaudRate).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort) ProtocolType).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort) DisplayedVoltage).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes(Brightness).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes(Contrast).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes(SleepModeDelay).CopyTo(buffer, index);
            index += 2;

            // Writes colors 0 to 18 as one block. The last three colors go out separately further
            // down.
            for (var x = 0; x < Colors.Length - 3; ++x)
            {
                ModbusBitConverter.GetBytes(Colors[x].Value).CopyTo(buffer, index);
                index += 2;
            }
            // Writes the coefficients of the description whose EnipAddress equals this device's
            // Address. If no description has that address, 1000 is written for both.
            // FromBinaryData skips these four bytes and takes coefficients only from the
            // per-description block.
            var isFound = false;
            foreach (TouchEnipDecription enip in EnipDescriptions)
            {
                if (enip.EnipAddress == Address)
                {
                    ModbusBitConverter.GetBytes(enip.VoltageCoefficient).CopyTo(buffer, index);
                    index += 2;
                    ModbusBitConverter.GetBytes(enip.CurrentCoefficient).CopyTo(buffer, index);
                    index += 2;
                    isFound = true;
                    break;
                }
            }
            if (!isFound)
            {
                ModbusBitConverter.GetBytes((ushort)1000).CopyTo(buffer, index);
                index += 2;
                ModbusBitConverter.GetBytes((ushort)1000).CopyTo(buffer, index);
                index += 2;
            }

            ModbusBitConverter.GetBytes(AnalogVoltageMaximum).CopyTo(buffer, index);
            index += 2;

            ModbusBitConverter.GetBytes(AnalogCurrentMaximum).CopyTo(buffer, index);
            index += 2;

            ModbusBitConverter.GetBytes(AnalogPowerMaximum).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort)VoltageScale).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort)CurrentScale).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort)PowerScale).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort)VoltageDecimals).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort)CurrentDecimals).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort)PowerDecimals).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort)FrequencyDecimals).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes((ushort)PowerFactorDecimals).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes(Resolution.Current.Value).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes(Resolution.Voltage.Value).CopyTo(buffer, index);
            index += 2;
            buffer[index] = DiscreteInput1Duration;
            index++;
            buffer[index] = DiscreteInput2Duration;
            index++;
            ModbusBitConverter.GetBytes(RequestInterval).CopyTo(buffer, index);
            index += 2;
            buffer[index] = DiscreteInput4Duration;
            index++;
            buffer[index] = DiscreteInput5Duration;
            index++;
            ModbusBitConverter.GetBytes(AnalogVoltageMinimum).CopyTo(buffer, index);
            index += 2;

            ModbusBitConverter.GetBytes(AnalogCurrentMinimum).CopyTo(buffer, index);
            index += 2;

            ModbusBitConverter.GetBytes(AnalogPowerMinimum).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes(Convert.ToUInt16(AutoReadCoefficients)).CopyTo(buffer, index);
            index += 2;

            // Packs the flags so that bit x holds AlarmDios[x]. For example, flags 0 and 17 give
            // 0x20001, and the loop below writes registers 0x0001, 0x0002, 0, 0, low word first.
            var value = 0UL;
            for (var x = 0; x < AlarmDios.Length; ++x)
            {
                if (AlarmDios[x])
                {
                    value |= 1UL << x;
                }
            }

            for (var x = 0; x < 4; ++x)
            {
                ModbusBitConverter.GetBytes((ushort) (value >> 16 * x)).CopyTo(buffer, index);
                index += 2;
            }

            // The last three color cells, taken from the mimic-diagram group, are written here
            // rather than in the first color block.
            ModbusBitConverter.GetBytes(Colors[19].Value).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes(Colors[20].Value).CopyTo(buffer, index);
            index += 2;
            ModbusBitConverter.GetBytes(Colors[21].Value).CopyTo(buffer, index);
            index += 2;

            // These 28 bytes are left as zeros. FromBinaryData skips the same 28 bytes, which
            // keeps both walks aligned with the settings block.
            index += 28;

            Trace.WriteLine(index);

            // Each setting is scaled and rounded, then cast through long to uint so that negative
            // values keep their two's-complement bits. For example, Value -0.5 with Scale 100
            // gives -50, written as 0xFFFFFFCE. The reader restores it as Int32 when the group's
            // range allows negatives.
            for (var x = 0; x < Settings.Length; ++x)
            {
                for (var y = 0; y < Settings[x].Count; ++y)
                {
                    ModbusBitConverter.GetBytes((uint) (long) Math.Round(Settings[x][y].Value *
                        Settings[x].Scale), WordOrder.LowFirst).CopyTo(buffer, index);
                    index += 4;

                    // Hysteresis exists only for version numbers above 2. Each setting then takes
                    // 12 bytes instead of 8, and FromBinaryData must apply the same test.
                    if (Version.Number > 2)
                    {
                        ModbusBitConverter.GetBytes((uint)(long)Math.Round(Settings[x][y].Hysteresis *
                            Settings[x].Scale), WordOrder.LowFirst).CopyTo(buffer, index);
                        index += 4;
                    }

                    // One register packs the enable, emergency, flashing and trigger bits. The
                    // color follows in the next register.
                    ModbusBitConverter.GetBytes(Settings[x][y].GetBitSettings()).CopyTo(buffer, index);
                    index += 2;
                    ModbusBitConverter.GetBytes(Settings[x][y].Color.Value).CopyTo(buffer, index);
                    index += 2;
                }
            }

            // Always writes Size slots so the block has a fixed length. Slots past Count use blank
            // descriptions, and a slot with empty text is left as zero bytes while the offset
            // still advances by MaximumTextLength.
            for (var x = 0; x < EnipDescriptions.Size; ++x)
            {
                TouchEnipDecription description = null;
                if (x < EnipDescriptions.Count)
                {
                    description = EnipDescriptions[x] as TouchEnipDecription;
                }
                else
                {
                    description = new TouchEnipDecription();
                }
                ModbusBitConverter.GetBytes((ushort)description.EnipAddress).CopyTo(buffer, index);
                index += 2;
                if (string.IsNullOrEmpty(description.Text) == false)
                {
                    // The text is encoded with code page 1251 into a 32-byte field and each byte
                    // pair is swapped, so "AB" becomes 'B','A' followed by zeros. Text must encode
                    // to at most MaximumTextLength bytes, because a longer one makes the CopyTo
                    // into bytes throw.
                    var bytes = new byte[TouchEnipDecription.MaximumTextLength];
                    var result = new byte[TouchEnipDecription.MaximumTextLength];
                    var encoder = Encoding.GetEncoding(1251);

                    encoder.GetBytes(description.Text).CopyTo(bytes, 0);
                    for (var i = 0; i < bytes.Length - 1; i += 2)
                    {
                        result[i] = bytes[i + 1];
                        result[i + 1] = bytes[i];
                    }
                    result.CopyTo(buffer, index);
                }
                index += TouchEnipDecription.MaximumTextLength;
            }
            // A second pass over the same Size slots writes the voltage and current coefficients
            // of each description, four bytes per slot. Blank descriptions fill the slots past
            // Count here too.
            for (var x = 0; x < EnipDescriptions.Size; ++x)
            {
                TouchEnipDecription description = null;
                if (x < EnipDescriptions.Count)
                {
                    description = EnipDescriptions[x] as TouchEnipDecription;
                }
                else
                {
                    description = new TouchEnipDecription();
                }
                ModbusBitConverter.GetBytes(description.VoltageCoefficient).CopyTo(buffer, index);
                index += 2;
                ModbusBitConverter.GetBytes(description.CurrentCoefficient).CopyTo(buffer, index);
                index += 2;
            }
            return buffer;
        }

        /// <summary>
        /// Reads fields in the same order and at the same offsets as GetBytes. The data must be at
        /// least as long as that layout; a shorter array throws IndexOutOfRangeException partway
        /// through, leaving the fields read so far already changed.
        /// </summary>
        public override void FromBinaryData(byte[] data)
        {
            var index = 0;
            IsMaster = data[index + 1] == MasterValue;
            index += 2;
            Address = (byte) ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            BaudRate = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            ProtocolType = (IndicatorProtocolType) data[index + 1];
            index += 2;
            DisplayedVoltage = (TouchIndicatorVoltage) data[index + 1];
            index += 2;
            Brightness = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            Contrast = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            SleepModeDelay = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            for (var x = 0; x < Colors.Length - 3; ++x)
            {
                Colors[x].Value = ModbusBitConverter.ToUInt16(data, index);
                index += 2;
            }

            // Skips the selected-address coefficients written by GetBytes. Each description's
            // coefficients are read later from its own slot.
            index += 2; //коэффициенты
            index += 2;
            AnalogVoltageMaximum = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            AnalogCurrentMaximum = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            AnalogPowerMaximum = ModbusBitConverter.ToInt16(data, index);
            index += 2;
            VoltageScale = (IndicatorScale) ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            CurrentScale = (IndicatorScale) ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            PowerScale = (IndicatorScale) ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            VoltageDecimals = (IndicatorDecimals) ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            CurrentDecimals = (IndicatorDecimals) ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            PowerDecimals = (IndicatorDecimals) ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            FrequencyDecimals = (IndicatorDecimals) ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            PowerFactorDecimals = (IndicatorDecimals) ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            // Both resolution values are kept in locals and turned into Resolution only after the
            // settings block, because the constructor needs both values.
            var currentResolution = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            var voltageResolution = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            DiscreteInput1Duration = data[index];
            index++;
            DiscreteInput2Duration = data[index];
            index++;
            RequestInterval = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            DiscreteInput4Duration = data[index];
            index++;
            DiscreteInput5Duration = data[index];
            index++;
            AnalogVoltageMinimum = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            AnalogCurrentMinimum = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            AnalogPowerMinimum = ModbusBitConverter.ToInt16(data, index);
            index += 2;
            AutoReadCoefficients = ModbusBitConverter.ToUInt16(data, index) > 0;
            index += 2;

            // Rebuilds the 64-bit word from four registers, the first being the lowest 16 bits.
            // Each flag is then set from its own bit.
            var value = 0UL;
            for (var x = 0; x < 4; ++x)
            {
                value |= (ulong) ModbusBitConverter.ToUInt16(data, index) << 16 * x;
                index += 2;
            }

            for (var x = 0; x < AlarmDios.Length; ++x)
            {
                AlarmDios[x] = (value & 1UL << x) != 0;
            }

            Colors[19].Value = ModbusBitConverter.ToUInt16(data, index);
            index += 2;
            Colors[20].Value = ModbusBitConverter.ToUInt16(data, index);
            // Colors[20] is also copied into TouchMnemoUnitColor, so that property follows the
            // value just read.
            TouchMnemoUnitColor = Colors[20].Color;
            index += 2;
            Colors[21].Value = ModbusBitConverter.ToUInt16(data, index);
            index += 2;

            index += 28;

            // Signed or unsigned reading follows the group's range: a negative minimum means
            // values were stored in two's complement. The raw integer is divided by Scale and
            // rounded to Decimals. For example, 0xFFFFFFCE read as Int32 is -50, which with Scale
            // 100 gives -0.5.
            for (var x = 0; x < Settings.Length; ++x)
            {
                for (var y = 0; y < Settings[x].Count; ++y)
                {
                    var doubleValue = 0.0;
                    if (Settings[x].AcceptableValuesRange.Minimum < 0.0)
                    {
                        doubleValue = ModbusBitConverter.ToInt32(data, index, WordOrder.LowFirst);
                    }
                    else
                    {
                        doubleValue = ModbusBitConverter.ToUInt32(data, index, WordOrder.LowFirst);
                    }

                    index += 4;
                    Settings[x][y].Value = (float) Math.Round(doubleValue / Settings[x].Scale,
                        Settings[x].Decimals);
                    if (Version.Number > 2)
                    {
                        var hysteresis = 0.0;
                        if (Settings[x].AcceptableValuesRange.Minimum < 0.0)
                        {
                            hysteresis = ModbusBitConverter.ToInt32(data, index, WordOrder.LowFirst);
                        }
                        else
                        {
                            hysteresis = ModbusBitConverter.ToUInt32(data, index, WordOrder.LowFirst);
                        }

                        Settings[x][y].Hysteresis = (float)Math.Round(hysteresis / Settings[x].Scale,
                            Settings[x].Decimals);

                        index += 4;
                    }

                    Settings[x][y].SetBitSettings(ModbusBitConverter.ToUInt16(data, index));
                    index += 2;
                    Settings[x][y].Color.Value = ModbusBitConverter.ToUInt16(data, index);
                    index += 2;
                }
            }

            Resolution = new EnipResolution(currentResolution, voltageResolution);

            // Clearing first matters because the loop below adds exactly Size descriptions. The
            // coefficient pass then indexes those same slots with a cast.
            EnipDescriptions.Clear();
            // The fixed 1088 matches the end of the text block only when Size slots of 2 +
            // MaximumTextLength bytes total 1088, as with 32 slots of 34 bytes.
            var enipPosition = 1088 + index;
            for (var z = 0; z < EnipDescriptions.Size; ++z)
            {
                var description = new TouchEnipDecription
                {
                    EnipAddress = (byte) ModbusBitConverter.ToUInt16(data, index)
                };
                index += 2;
                var builder = new StringBuilder();
                // Reverses the byte swap done by GetBytes by reading the second byte of each pair
                // first. Bytes below 32, including the zero padding, are dropped, so short names
                // come back without trailing padding.
                for (var i = 0; i < TouchEnipDecription.MaximumTextLength; i += 2)
                {
                    if (data[index + i + 1] >= 32)
                    {
                        builder.Append(Encoding.GetEncoding(1251).GetString(data, index + i + 1, 1));
                    }

                    if (data[index + i] >= 32)
                    {
                        builder.Append(Encoding.GetEncoding(1251).GetString(data, index + i, 1));
                    }
                }

                description.Text = builder.ToString();
                index += TouchEnipDecription.MaximumTextLength;
                EnipDescriptions.Add(description);
            }
            for (var z = 0; z < EnipDescriptions.Size; ++z)
            {
                var description = (TouchEnipDecription) EnipDescriptions[z];
                description.VoltageCoefficient = ModbusBitConverter.ToUInt16(data, enipPosition);
                enipPosition += 2;
                description.CurrentCoefficient = ModbusBitConverter.ToUInt16(data, enipPosition);
                enipPosition += 2;
            }
            // Trims only the trailing slots whose address is 0, stopping at the last non-zero
            // entry. A zero-address slot between used slots is kept.
            for (var z = EnipDescriptions.Count - 1; z >= 0; --z)
            {
                if (EnipDescriptions[z].EnipAddress != 0)
                {
                    break;
                }

                EnipDescriptions.RemoveAt(z);
            }
            // If every slot was empty, one blank description at the device's own Address is added,
            // matching the constructor's single entry.
            if (EnipDescriptions.Count == 0)
            {
                EnipDescriptions.Add(new TouchEnipDecription(Address, string.Empty));
            }
        }

        /// <summary>
        /// Устанавливает версию конфигурации
        /// </summary>
        public override void SetVersion(IndicatorVersion version)
        {
            // The version decides ByteLength and whether hysteresis is present, so only Touch
            // model versions are accepted.
            if (version == null)
                throw new ArgumentNullException();
            if (version.Model != IndicatorModel.Touch)
                throw new InvalidIndicatorVersionException();
            Version = version;
        }
    }
}
