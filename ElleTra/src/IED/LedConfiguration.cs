/*
 * Holds the settings of an LED indicator and converts them to and from the byte image of its
 * Modbus configuration area. The layout of that image depends on the indicator Version set through
 * SetVersion. GetBytes walks the fields in a fixed order, advancing a byte offset n, and skips or
 * zero-fills blocks according to Version's model, number and Include flags. FromBinaryData reads
 * the same sequence back under the same tests, so a change to one must be mirrored in the other.
 * After reading, it trims ENIP descriptions, turns raw display mode values into indices into
 * Version.DisplayModes and repairs a zero sleep delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Es.Devices.Common.Protocols.Modbus;
using Es.Devices.Common;
using System.Collections;

namespace IED
{
    /// <summary>
    /// Класс, описывающий настроечные параметры работы с устройствами Лед.
    /// </summary>
    public class LedConfiguration : IndicatorConfiguration
    {
        /// <summary>
        /// Создает объект класса LedConfiguration.
        /// </summary>
        public LedConfiguration()
        {
            // These defaults stand until FromBinaryData overwrites them from a device image;
            // fields not assigned here are left to the base class.
            Address = 1;
            BaudRate = 19200;
            RequestInterval = 500;
            DiscreteInputsCount = 4;
            Brightness = 15;
            SleepModeDelay = 5;
            VoltageCoefficient = 1;
            CurrentCoefficient = 1;
            FrequencyDecimals = IndicatorDecimals.Two;
            PowerFactorDecimals = IndicatorDecimals.Three;
            ProtocolType = IndicatorProtocolType.Modbus;
            // The seven settings get priorities 7 down to 1, which sum to 28, and FromBinaryData
            // treats a priority block summing to exactly 28 as user priorities. Array.AsReadOnly
            // wraps a fixed array, so the count stays 7 and only element values change. Both byte
            // methods index the list by position, from 0 for voltage to 6 for frequency, and the
            // model-specific skips rely on this order.
            Settings = Array.AsReadOnly(new LedSetting[]
            {
                new LedSetting(ElleTra.Properties.Localization.LedSettingVoltage, 7),
                new LedSetting(ElleTra.Properties.Localization.LedSettingVoltageLine, 6),
                new LedSetting(ElleTra.Properties.Localization.LedSettingCurrent, 5),
                new LedSetting(ElleTra.Properties.Localization.LedSettingActivePower, 4),
                new LedSetting(ElleTra.Properties.Localization.LedSettingReactivePower, 3),
                new LedSetting(ElleTra.Properties.Localization.LedSettingApparentPower, 2),
                new LedSetting(ElleTra.Properties.Localization.LedSettingFrequency, 1)
            });
            // Описания присоединений по ЕНИП
            EnipDescriptions = new IndicatorEnipDescriptionCollection(32);
            // The one starting description is built with enipAddress 1 and bayNumber 0; the byte
            // methods walk EnipDescriptions.Size slots and pad or fill the rest.
            EnipDescriptions.Add(new LedEnipDecription(1, 0));
        }

        /// <summary>
        /// Возвращает значение, обозначающее, что индикатор работает в режиме Мастер.
        /// </summary>
        public override byte MasterValue
        {
            // This matches the word GetBytes writes when IsMaster is true, since
            // Convert.ToUInt16(true) is 1; FromBinaryData treats any nonzero word as master.
            get { return 1; }
        }

        /// <summary>
        /// Возвращает значение, обозначающее, что индикатор работает в режиме Слейв.
        /// </summary>
        public override byte SlaveValue
        {
            // This matches Convert.ToUInt16(false), which GetBytes writes for a slave.
            get { return 0; }
        }

        /// <summary>
        /// Возвращает размер массива байт от начала до конца области конфигурации.
        /// </summary>
        public override int ByteLength
        {
            // The length comes from the current Version, so it changes after SetVersion, and
            // GetBytes sizes its buffer from it.
            get { return Version.ByteLength; }
        }

        /// <summary>
        /// Возвращает количество регистров, в которой должны быть записаны биты индикации.
        /// </summary>
        public int RegisterCount
        {
            // The count is also taken from Version and is not derived from the layout that
            // GetBytes builds.
            get { return Version.RegisterCount; }
        }

        /// <summary>
        /// Получает или задает значение, указывающее, нужно ли использовать приоритеты из списка настроек.
        /// </summary>
        public bool UsePriority { get; set; }

        #region Dsp configuration

        /// <summary>
        /// Возвращает или задает значения, определяющие доступные режимы дисплея.
        /// </summary>
        public bool[] DisplayModes { get; set; } = Enumerable.Repeat(true, 32).ToArray();

        #endregion

        /// <summary>
        /// Получает или задает значение, указывающее, нужно ли отображать соответствующую
        /// величину с использованием значений уставок.
        /// </summary>
        public bool UstavDisplayMode { get; set; }

        /// <summary>
        /// Возвращает список настроек, используемых для сигнализации.
        /// </summary>
        public IList<LedSetting> Settings { get; }

        /// <summary>
        /// Представляет текущую конфигурацию в виде массива байтов.
        /// </summary>
        /// <returns>Массив байтов, представляющий текущую конфигурацию.</returns>
        public override byte[] GetBytes()
        {
            // Each write lands at offset n inside a buffer sized up front by Version, and any slot
            // a model leaves unwritten stays zero.
            byte[] bytes = new byte[Version.ByteLength];
            int n = 0;

            // 0x0000 1 адрес Мастер/ Слэйв
            ModbusBitConverter.GetBytes(Convert.ToUInt16(IsMaster)).CopyTo(bytes, n);
            
            // Offsets are in bytes: each 16-bit register advances n by sizeof(short), which is 2,
            // and each 32-bit pair by sizeof(int), which is 4.
            n += sizeof(short);

            // 0x0001 1 Локальный адрес МИП
            ModbusBitConverter.GetBytes((ushort)Address).CopyTo(bytes, n);
            n += sizeof(short);

            // 0x0002 1 Скорость МИП
            ModbusBitConverter.GetBytes(BaudRate).CopyTo(bytes, n);
            n += sizeof(short);

            // Тип протокола - Modbus | Enip
            ModbusBitConverter.GetBytes((ushort)ProtocolType).CopyTo(bytes, n);
            n += sizeof(short);

            // Режим отображения
            ModbusBitConverter.GetBytes(Version.DisplayModes[DisplayModeIndex].Value).CopyTo(bytes, n);
            n += sizeof(short);
            // The sub-mode register is always reserved, since n advances afterwards either way,
            // but it is filled only when Version has sub-modes. DisplayModeIndex and
            // AdditionalDisplayModeIndex are indices into Version.DisplayModes, not raw values,
            // and must be in range for this version.
            if (Version.IncludesSubModes)
            {
                // Подрежим отображения
                ModbusBitConverter.GetBytes(Version.DisplayModes[DisplayModeIndex].SubModes[AdditionalDisplayModeIndex].Value).CopyTo(bytes, n);
            }
            n += sizeof(short);
            // Full3 version 2 stores 32-bit values with the low word first, and every other
            // version high word first. For example, a coefficient of 100 goes out as words 100, 0
            // in the first case and 0, 100 otherwise. The same test recurs for the current
            // coefficient and the thresholds and must match FromBinaryData.
            if (Version.Model == IndicatorModel.Full3 && Version.Number == 2)
            {
                ModbusBitConverter.GetBytes((uint)VoltageCoefficient, WordOrder.LowFirst).CopyTo(bytes, n);
            }
            else
            {
                ModbusBitConverter.GetBytes((uint)VoltageCoefficient, WordOrder.HighFirst).CopyTo(bytes, n);
            }
            n += sizeof(int);
            // BaseU has no current coefficient slot, so n does not advance for it. BaseU2 has the
            // slot but always receives the constant 1 instead of CurrentCoefficient.
            if (Version.Model != IndicatorModel.BaseU)
            {
                if (Version.Model != IndicatorModel.BaseU2)
                {
                    if (Version.Model == IndicatorModel.Full3 && Version.Number == 2)
                    {
                        ModbusBitConverter.GetBytes((uint)CurrentCoefficient, WordOrder.LowFirst).CopyTo(bytes, n);
                    }
                    else
                    {
                        ModbusBitConverter.GetBytes((uint)CurrentCoefficient, WordOrder.HighFirst).CopyTo(bytes, n);
                    }
                }
                else
                {
                    ModbusBitConverter.GetBytes(1u, WordOrder.HighFirst).CopyTo(bytes, n);
                }
                n += sizeof(int);
            }
            // The ENIP type and discrete count registers exist only when Version includes
            // settings; the priority and sleep block further down is gated by the same flag.
            if (Version.IncludesSettings)
            {
                // Тип ЕНИП интерфейса
                ModbusBitConverter.GetBytes(EnipTypeIndex).CopyTo(bytes, n);
                n += sizeof(short);
                // Количество дискретных выходов
                ModbusBitConverter.GetBytes(DiscreteInputsCount).CopyTo(bytes, n);
                n += sizeof(short);
            }
            // Threshold pairs go out in Settings order, two 32-bit slots per setting. BasePQI
            // skips settings 0 and 1 without reserving space and stops after setting 4, so it
            // stores three pairs. BaseU stops after setting 1 and stores two, and every other
            // model stores all seven.
            for (int i = 0; i < Settings.Count; i++)
            {
                if (!(i < 2 && Version.Model == IndicatorModel.BasePQI))
                {
                    // BasePQI2 and BaseU2 reserve the eight bytes for each setting but leave them
                    // zero.
                    if (Version.Model != IndicatorModel.BasePQI2 && Version.Model != IndicatorModel.BaseU2)
                    {
                        // Нижний порог
                        if (Version.Model == IndicatorModel.Full3 && Version.Number == 2)
                        {
                            // For Full3 version 2 the thresholds go out as whole numbers because
                            // the float-to-uint cast drops the fraction, so 12.7 becomes 12; other
                            // versions pass the float itself to the converter.
                            ModbusBitConverter.GetBytes((uint)Settings[i].MinValue, WordOrder.LowFirst).CopyTo(bytes, n);
                        }
                        else
                        {
                            ModbusBitConverter.GetBytes(Settings[i].MinValue, WordOrder.HighFirst).CopyTo(bytes, n);
                        }
                    }
                    n += sizeof(int);
                    if (Version.Model != IndicatorModel.BasePQI2 && Version.Model != IndicatorModel.BaseU2)
                    {
                        // Верхний порог
                        if (Version.Model == IndicatorModel.Full3 && Version.Number == 2)
                        {
                            ModbusBitConverter.GetBytes((uint)Settings[i].MaxValue, WordOrder.LowFirst).CopyTo(bytes, n);
                        }
                        else
                        {
                            ModbusBitConverter.GetBytes(Settings[i].MaxValue, WordOrder.HighFirst).CopyTo(bytes, n);
                        }
                    }
                    n += sizeof(int);
                    // This break must match the one in FromBinaryData, or every later field would
                    // be read at a shifted offset.
                    if ((i == 1 && Version.Model == IndicatorModel.BaseU) || (i == 4 && Version.Model == IndicatorModel.BasePQI))
                    {
                        break;
                    }
                }
            }
            if (Version.IncludesSettings)
            {
                // Приоритеты
                // в целях проверки индикаторов на очередность отображения приоритеты всегда проставляются при конфигурации
                if (UsePriority)
                {
                    // With UsePriority set, the stored priorities are written as they are. Without
                    // it, every setting gets priority 1, a block summing to 7, which
                    // FromBinaryData reads back as UsePriority false because only a sum of 28
                    // turns it on.
                    for (int i = 0; i < Settings.Count; i++)
                    {
                        ModbusBitConverter.GetBytes(Settings[i].Priority).CopyTo(bytes, n);
                        n += sizeof(short);
                    }
                }
                else
                {
                    for (int i = 0; i < Settings.Count; i++)
                    {
                        ModbusBitConverter.GetBytes((ushort)1).CopyTo(bytes, n);
                        n += sizeof(short);
                    }
                }

                // Дополнительные флаги
                ModbusBitConverter.GetBytes((ushort)(Convert.ToUInt16(UseSleepMode) | (Convert.ToUInt16(UstavDisplayMode) << 1))).CopyTo(bytes, n);
                // The flags word packs UseSleepMode into bit 0 and UstavDisplayMode into bit 1, so
                // both on gives 3.
                n += sizeof(short);

                // Задержка спящего режима
                ModbusBitConverter.GetBytes(SleepModeDelay).CopyTo(bytes, n);
                n += sizeof(short);

                // Яркость спящего режима
                ModbusBitConverter.GetBytes(SleepModeBrightness).CopyTo(bytes, n);
                n += sizeof(short);

                // Яркость
                ModbusBitConverter.GetBytes(Brightness).CopyTo(bytes, n);
                n += sizeof(short);
            }

            // Интервал опроса
            ModbusBitConverter.GetBytes(RequestInterval).CopyTo(bytes, n);
            n += sizeof(short);

            // The scales block holds five decimal-count registers and then three scale divisors,
            // in this order, and is present only when Version includes scales.
            if (Version.IncludesScales)
            {
                // Кол-во знаков после запятой напряжение
                ModbusBitConverter.GetBytes((ushort)VoltageDecimals).CopyTo(bytes, n);
                n += sizeof(short);

                // Кол-во знаков после запятой ток
                ModbusBitConverter.GetBytes((ushort)CurrentDecimals).CopyTo(bytes, n);
                n += sizeof(short);

                // Кол-во знаков после запятой мощность
                ModbusBitConverter.GetBytes((ushort)PowerDecimals).CopyTo(bytes, n);
                n += sizeof(short);

                // Кол-во знаков после запятой частота
                if ((ushort)FrequencyDecimals != 0)
                {
                    // A zero frequency decimals value is never sent: it is replaced by 4 here, and
                    // FromBinaryData in turn raises a zero read back to 1.
                    ModbusBitConverter.GetBytes((ushort)FrequencyDecimals).CopyTo(bytes, n);
                }
                else
                {
                    ModbusBitConverter.GetBytes((ushort)4).CopyTo(bytes, n);
                }
                n += sizeof(short);

                // Кол-во знаков после запятой Cos Phi
                if ((ushort)PowerFactorDecimals != 0)
                {
                    // The power factor decimals get the same zero substitution as the frequency
                    // decimals.
                    ModbusBitConverter.GetBytes((ushort)PowerFactorDecimals).CopyTo(bytes, n);
                }
                else
                {
                    ModbusBitConverter.GetBytes((ushort)4).CopyTo(bytes, n);
                }
                n += sizeof(short);

                // Делитель шкалы напряжение
                ModbusBitConverter.GetBytes((ushort)VoltageScale).CopyTo(bytes, n);
                n += sizeof(short);

                // Делитель шкалы ток
                ModbusBitConverter.GetBytes((ushort)CurrentScale).CopyTo(bytes, n);
                n += sizeof(short);

                // Делитель шкалы мощность
                ModbusBitConverter.GetBytes((ushort)PowerScale).CopyTo(bytes, n);
                n += sizeof(short);
            }

            // Exactly EnipDescriptions.Size slots are written however many descriptions exist, and
            // missing ones come from a default-constructed LedEnipDecription. Each slot holds the
            // bay number and address, plus both coefficients when Version includes them, so it
            // takes 4 or 8 bytes.
            if (Version.IncludesEnipDescriptions)
            {
                // Ячейки Enip
                for (int j = 0; j < EnipDescriptions.Size; j++)
                {
                    LedEnipDecription desc = null;
                    if (j < EnipDescriptions.Count)
                    {
                        desc = EnipDescriptions[j] as LedEnipDecription;
                    }
                    else
                    {
                        desc = new LedEnipDecription();
                    }
                    ModbusBitConverter.GetBytes(desc.BayNumber).CopyTo(bytes, n);
                    n += sizeof(short);

                    // EnipAddress is widened to a full register here, and FromBinaryData keeps
                    // only its low byte.
                    ModbusBitConverter.GetBytes((ushort)desc.EnipAddress).CopyTo(bytes, n);
                    n += sizeof(short);
                    
                    if (Version.IncludesEnipCoefficients)
                    {
                        ModbusBitConverter.GetBytes(desc.VoltageCoefficient).CopyTo(bytes, n);
                        n += sizeof(short);

                        ModbusBitConverter.GetBytes(desc.CurrentCoefficient).CopyTo(bytes, n);
                        n += sizeof(short);
                    }
                }
            }

            // DisplayModes is packed into one 32-bit mask, with bit i set when element i is true.
            // A null array gives 0 because the lifted comparison with null is false, and elements
            // past 32 are ignored. For example, enabling only modes 0 and 2 gives 5. The mask is
            // written low word first for every model, unlike the coefficients.
            if (Version.IncludesOptionalDisplayModes)
            {
                int displayModeBits = 0;
                for (int i = 0; i < 32 && i < DisplayModes?.Length; i++)
                {
                    // When i is 31, 1 << 31 sets the sign bit, so all 32 true gives the int -1,
                    // whose bit pattern is 0xFFFFFFFF.
                    displayModeBits |= DisplayModes[i] ? 1 << i : 0;
                }

                ModbusBitConverter.GetBytes(displayModeBits, WordOrder.LowFirst).CopyTo(bytes, n);

                n += sizeof(int);
            }

            return bytes;
        }

        /// <summary>
        /// Устанавливает значения конфигурации по ее бинарному представлению.
        /// </summary>
        /// <param name="data">Бинарное представления конфигурации в виде массива байтов.</param>
        public override void FromBinaryData(byte[] data)
        {
            // The image is read in exactly the order GetBytes writes it, with n advancing by the
            // same amounts under the same Version tests. The raw display mode words are held in
            // locals and turned into indices only at the end, after the sub-mode remap.
            int n = 0;
            ushort displayModeValue = 0;
            ushort subDisplayModeValue = 0;

            IsMaster = (ModbusBitConverter.ToUInt16(data, n) > 0);
            // The next register becomes Address through a byte cast that keeps only its low byte,
            // so 0x0105 reads as 5.
            n += sizeof(ushort);
            // Локальный адрес МИП
            Address = (byte)ModbusBitConverter.ToUInt16(data, n);
            n += sizeof(short);
            // Скорость МИП
            BaudRate = ModbusBitConverter.ToUInt16(data, n);
            n += sizeof(short);

            // Тип протокола - Modbus | Enip
            ProtocolType = (IndicatorProtocolType)ModbusBitConverter.ToUInt16(data, n);
            n += sizeof(short);
            // Индекс режима отображения
            displayModeValue = ModbusBitConverter.ToUInt16(data, n);
            n += sizeof(short);
            // When Version has no sub-modes, the sub-mode slot is skipped rather than read, and
            // subDisplayModeValue stays 0.
            if (Version.IncludesSubModes)
            {
                // Индекс подрежима отображения
                subDisplayModeValue = ModbusBitConverter.ToUInt16(data, n);
            }
            n += sizeof(short);
            // Coefficients are read as 32-bit values in the same word order as GetBytes and then
            // cut to ushort, so only the low 16 bits survive; for example, 70000 (0x11170) comes
            // back as 4464 (0x1170).
            if (Version.Model == IndicatorModel.Full3 && Version.Number == 2)
            {
                // Коэффициент Ктн
                VoltageCoefficient = (ushort)ModbusBitConverter.ToUInt32(data, n, WordOrder.LowFirst);
            }
            else
            {
                // Коэффициент Ктн
                VoltageCoefficient = (ushort)ModbusBitConverter.ToUInt32(data, n, WordOrder.HighFirst);
            }
            n += sizeof(int);
            // BaseU2 skips its slot without reading it, so CurrentCoefficient keeps its previous
            // value; BaseU has no slot at all.
            if (Version.Model != IndicatorModel.BaseU)
            {
                if (Version.Model != IndicatorModel.BaseU2)
                {
                    if (Version.Model == IndicatorModel.Full3 && Version.Number == 2)
                    {
                        // Коэффициент Ктт
                        CurrentCoefficient = (ushort)ModbusBitConverter.ToUInt32(data, n, WordOrder.LowFirst);
                    }
                    else
                    {
                        // Коэффициент Ктт
                        CurrentCoefficient = (ushort)ModbusBitConverter.ToUInt32(data, n, WordOrder.HighFirst);
                    }
                }
                n += sizeof(int);
            }
            if (Version.IncludesSettings)
            {
                // Тип ЕНИП интерфейса
                EnipTypeIndex = ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);
                // Количество дискретных выходов
                DiscreteInputsCount = ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);
            }
            // Reading follows the same skips and breaks as GetBytes. For BasePQI2 and BaseU2 the
            // zero-filled slots are read too, so an image made by GetBytes gives those thresholds
            // 0. Full3 version 2 values arrive as whole numbers converted to float.
            for (int i = 0; i < Settings.Count; i++)
            {
                if (!(i < 2 && Version.Model == IndicatorModel.BasePQI))
                {
                    if (Version.Model == IndicatorModel.Full3 && Version.Number == 2)
                    {
                        // Нижний порог
                        Settings[i].MinValue = ModbusBitConverter.ToUInt32(data, n, WordOrder.LowFirst);
                    }
                    else
                    {
                        // Нижний порог
                        Settings[i].MinValue = ModbusBitConverter.ToSingle(data, n, WordOrder.HighFirst);
                    }
                    n += sizeof(int);
                    if (Version.Model == IndicatorModel.Full3 && Version.Number == 2)
                    {
                        // Верхний порог
                        Settings[i].MaxValue = ModbusBitConverter.ToUInt32(data, n, WordOrder.LowFirst);
                    }
                    else
                    {
                        // Верхний порог
                        Settings[i].MaxValue = ModbusBitConverter.ToSingle(data, n, WordOrder.HighFirst);
                    }
                    n += sizeof(int);
                    if ((i == 1 && Version.Model == IndicatorModel.BaseU) || (i == 4 && Version.Model == IndicatorModel.BasePQI))
                    {
                        break;
                    }
                }
            }
            if (Version.IncludesSettings)
            {
                // Приоритеты
                ushort[] priority = new ushort[Settings.Count];
                uint sum = 0;
                for (int i = 0; i < Settings.Count; i++)
                {
                    priority[i] = ModbusBitConverter.ToUInt16(data, n);
                    n += sizeof(short);
                    sum += priority[i];
                }
                // Priorities are always read into a scratch array and applied only when they sum
                // to 28, the sum of the constructor's 7 to 1. Any other mix summing to 28 also
                // counts as user priorities. Otherwise, including the all-ones block, the settings
                // keep their current priorities.
                UsePriority = (sum == 28);
                if (UsePriority)
                {
                    for (int i = 0; i < Settings.Count; i++)
                    {
                        Settings[i].Priority = priority[i];
                    }
                }

                // Дополнительные флаги
                int flags = ModbusBitConverter.ToUInt16(data, n);
                // Bit 0 of the flags word is UseSleepMode and bit 1 is UstavDisplayMode; higher
                // bits are ignored.
                UseSleepMode = ((flags & 0x0001) > 0);
                UstavDisplayMode = (((flags >> 1) & 0x0001) > 0);
                n += sizeof(short);

                // Задержка спящего режима
                SleepModeDelay = ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);

                // Яркость спящего режима
                SleepModeBrightness = ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);

                // Яркость
                Brightness = ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);
            }

            // Интервал опроса
            RequestInterval = ModbusBitConverter.ToUInt16(data, n);
            n += sizeof(short);

            if (Version.IncludesScales)
            {
                // Кол-во знаков после запятой напряжение
                VoltageDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);

                // Кол-во знаков после запятой ток
                CurrentDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);

                // Кол-во знаков после запятой мощность
                PowerDecimals = (IndicatorDecimals)ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);

                // Кол-во знаков после запятой частота
                FrequencyDecimals = (IndicatorDecimals)Math.Max(ModbusBitConverter.ToUInt16(data, n), (ushort)1);
                n += sizeof(short);

                // Кол-во знаков после запятой Cos Phi
                PowerFactorDecimals = (IndicatorDecimals)Math.Max(ModbusBitConverter.ToUInt16(data, n), (ushort)1);
                n += sizeof(short);

                // Делитель шкалы напряжение
                VoltageScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);

                // Делитель шкалы ток
                CurrentScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);

                // Делитель шкалы мощность
                PowerScale = (IndicatorScale)ModbusBitConverter.ToUInt16(data, n);
                n += sizeof(short);
            }

            // The collection is cleared even when Version has no ENIP descriptions, which leaves
            // only the fallback entry added below.
            EnipDescriptions.Clear();
            // Every slot up to Size is read and added, including empty ones, and trailing empty
            // ones are trimmed afterwards.
            if (Version.IncludesEnipDescriptions)
            {
                // Ячейки Enip
                for (int j = 0; j < EnipDescriptions.Size; j++)
                {
                    var desc = new LedEnipDecription();
                    desc.BayNumber = ModbusBitConverter.ToUInt16(data, n);
                    n += sizeof(short);
                    // Only the low byte of the address register is kept.
                    desc.EnipAddress = (byte)ModbusBitConverter.ToUInt16(data, n);
                    n += sizeof(short);
                    if (Version.IncludesEnipCoefficients)
                    {
                        // The coefficients are assigned after BayNumber and EnipAddress so that
                        // the LedEnipDecription setters see both. A zero coefficient then becomes
                        // 1 when the bay number and the address are both nonzero.
                        desc.VoltageCoefficient = ModbusBitConverter.ToUInt16(data, n);
                        n += sizeof(short);

                        desc.CurrentCoefficient = ModbusBitConverter.ToUInt16(data, n);
                        n += sizeof(short);
                    }
                    EnipDescriptions.Add(desc);
                }
            }

            // Доступные режимы индикации
            if (Version.IncludesOptionalDisplayModes)
            {
                // The 32-bit mask is unpacked into exactly 32 booleans, bit i to element i,
                // replacing the previous array.
                int displayModeBits = ModbusBitConverter.ToInt32(data, n, WordOrder.LowFirst);
                DisplayModes = Enumerable.Range(0, 32).Select(i => ((displayModeBits >> i) & 1) > 0).ToArray();
                n += sizeof(int);
            }

            // Proper setup would be to do it on loading a configuration such that only as many EnipDescriptions are
            // configured as is the BayLimit of the device, but this will do for safety
            for (int i = EnipDescriptions.Count - 1; i >= 0; i--)
            {
                // Descriptions are removed from the end until the first nonzero address, so
                // zero-address entries between configured ones stay in place. For example,
                // addresses 3, 0, 5, 0, 0 leave three entries.
                if (EnipDescriptions[i].EnipAddress != 0)
                {
                    break;
                }

                EnipDescriptions.RemoveAt(i);
            }

            // Not configured yet
            if (EnipDescriptions.Count == 0)
            {
                // An empty list gets one description built with enipAddress 1 and bayNumber 1,
                // unlike the constructor's bayNumber 0.
                EnipDescriptions.Add(new LedEnipDecription(1, 1));
            }

            // Both indices are reset first, so a raw value that has no match in
            // Version.DisplayModes falls back to index 0.
            DisplayModeIndex = 0;
            AdditionalDisplayModeIndex = 0;

            // For Full version 3 the raw sub-mode value is shifted to that version's numbering
            // before the lookup: 2 becomes 1, 4 becomes 2 and 5 becomes 3, while 0, 1 and 3 pass
            // through.
            if (Version.Model == IndicatorModel.Full && Version.Number == 3)
            {
                // 2 is АВ - в 3-ей Версии АВ=1, АС=2, ВС=3
                if (subDisplayModeValue == 2)
                {
                    subDisplayModeValue = 1;
                }
                // Старше 4 - 3-я версия имеет физически на 2 режима отображения меньше
                else if (subDisplayModeValue >= 4)
                {
                    subDisplayModeValue -= 2;
                }
            }

            // Ищем индекс режима, а не значение всвязи с тем, что в зависимости от версии значения могут не совпадать
            for (ushort i = 0; i < Version.DisplayModes.Count; i++)
            {
                // The first mode whose Value matches wins, and its sub-modes are then searched the
                // same way; when no sub-mode matches, AdditionalDisplayModeIndex stays 0.
                var displayMode = Version.DisplayModes[i];
                if (displayModeValue == displayMode.Value)
                {
                    DisplayModeIndex = i;
                    if (displayMode.SubModes != null)
                    {
                        for (ushort j = 0; j < displayMode.SubModes.Count; j++)
                        {
                            if (subDisplayModeValue == displayMode.SubModes[j].Value)
                            {
                                AdditionalDisplayModeIndex = j;
                                break;
                            }
                        }
                    }
                    break;
                }
            }

            // A zero sleep delay read from the device turns sleep mode off and sets the delay to
            // 1, so the delay held after a read is at least 1.
            if (SleepModeDelay == 0)
            {
                UseSleepMode = false;
                SleepModeDelay = 1;
            }
        }

        /// <summary>
        /// Устанавливает версию индикатора, к которому применяется конфигурация.
        /// </summary>
        /// <param name="version">Версия индикатора, к которому применяется конфигурация.</param>
        public override void SetVersion(IndicatorVersion version)
        {
            // SetVersion must run before the byte conversions, because ByteLength, RegisterCount,
            // GetBytes and FromBinaryData all read Version.
            if (version == null)
            {
                throw new ArgumentNullException();
            }
            // Mimic and Touch versions are rejected, so Version never holds those models through
            // this method.
            if (version.Model == IndicatorModel.Mimic || version.Model == IndicatorModel.Touch)
            {
                throw new InvalidIndicatorVersionException();
            }
            Version = version;
        }
    }
}
