namespace IED
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SolvoZa;
    using ElleTra.Properties;

    /// <summary>
    /// Structure which describes a type of an indicator.
    /// </summary>
    public class IndicatorVersion
    {
        /// <summary>
        /// Returns a list of all indicator models.
        /// </summary>
        public static IList<IndicatorModel> Models { get; private set; }

        /// <summary>
        /// Returns a list of all indicators versions.
        /// </summary>
        public static IList<IndicatorVersion> Versions { get; private set; }

        /// <summary>
        /// Static constructor.
        /// </summary>
        static IndicatorVersion()
        {
            // Table order matters. Lookups by Id take the first match, and the firmware fallback
            // takes the last match, so keep each Id's entries in ascending firmware order. In a
            // six-argument call the fourth argument is the firmware and the fifth the register
            // count. The same holds for five ints with no modes. A five-argument call ending in
            // modes has no firmware. Touch entries carry no display modes, so their DisplayModes
            // is null.
            Versions = Array.AsReadOnly(new IndicatorVersion[]
            {
                new IndicatorVersion(IndicatorModel.BasePQI, 1, 907485731, 23, IndicatorDisplayMode.BasePQIModes),
                new IndicatorVersion(IndicatorModel.BaseU, 1, 907485730, 17, IndicatorDisplayMode.BaseUModes),
                new IndicatorVersion(IndicatorModel.Full, 1, 0, 103, IndicatorDisplayMode.OldModes),
                new IndicatorVersion(IndicatorModel.Full, 2, 907481361, 116, IndicatorDisplayMode.OldModes),
                new IndicatorVersion(IndicatorModel.Full, 3, 907481362, 124, IndicatorDisplayMode.OldModes),
                new IndicatorVersion(IndicatorModel.Full, 4, 907481362, 1282, 124, IndicatorDisplayMode.FullModes),
                new IndicatorVersion(IndicatorModel.Full, 5, 907481362, 2, 124, IndicatorDisplayMode.FullModes),
                new IndicatorVersion(IndicatorModel.Full, 6, 907481362, 3, 188, IndicatorDisplayMode.FullModes),
                
                new IndicatorVersion(IndicatorModel.BasePQI2, 1, 3796046097, 256, 188, IndicatorDisplayMode.BasePQI2Modes),
                new IndicatorVersion(IndicatorModel.BasePQI2, 2, 3796046097, 768, 188, IndicatorDisplayMode.BasePQI2Modes),
                new IndicatorVersion(IndicatorModel.BaseU2, 1, 3796046098, 256, 188, IndicatorDisplayMode.BaseUModes),
                new IndicatorVersion(IndicatorModel.BaseU2, 2, 3796046098, 768, 188, IndicatorDisplayMode.BaseUModes),
                new IndicatorVersion(IndicatorModel.Full2, 1, 3796046099, 256, 188, IndicatorDisplayMode.Full2Modes),
                new IndicatorVersion(IndicatorModel.Full2, 2, 3796046099, 67330, 190, IndicatorDisplayMode.Full2Modes),

                new IndicatorVersion(IndicatorModel.BasePQI3, 1, 907481364, 1024, 188, IndicatorDisplayMode.Base3Modes),
                new IndicatorVersion(IndicatorModel.BaseU3, 1, 907481363, 1024, 188, IndicatorDisplayMode.Base3Modes),
                new IndicatorVersion(IndicatorModel.Full3, 1, 907481362, 1024, 188, IndicatorDisplayMode.Full3Modes),
                new IndicatorVersion(IndicatorModel.Full3, 2, 907481362, 5, 188, IndicatorDisplayMode.FullModes),
                new IndicatorVersion(IndicatorModel.Full3, 3, 907481362, 6, 188, IndicatorDisplayMode.Full3ModesExt),
                
                new IndicatorVersion(IndicatorModel.Mimic, 1, 3796046100, 256, 456, IndicatorDisplayMode.MimicModes),
                new IndicatorVersion(IndicatorModel.Mimic, 2, 3796046100, 1024, 456, IndicatorDisplayMode.MimicModes),
                new IndicatorVersion(IndicatorModel.Mimic, 3, 3796046100, 1024, 456, IndicatorDisplayMode.MimicModes),
                new IndicatorVersion(IndicatorModel.Mimic, 4, 3796046100, 131332, 464, IndicatorDisplayMode.MimicModes),
                
                new IndicatorVersion(IndicatorModel.Touch, 1, 327685, 819),
                new IndicatorVersion(IndicatorModel.Touch, 2, 327761, 819),
                new IndicatorVersion(IndicatorModel.Touch, 3, 327762, 100008, 891),
                
                new IndicatorVersion(IndicatorModel.Seven, 1, 3796046103, 256, 456, IndicatorDisplayMode.MimicModes),
                new IndicatorVersion(IndicatorModel.Seven, 2, 3796046103, 66049, 459, IndicatorDisplayMode.SevenModes),
            });

            // Lists every IndicatorModel member in ascending order of its underlying value,
            // whether or not Versions has an entry for it.
            Models = Array.AsReadOnly(Enum.GetValues(typeof(IndicatorModel)).Cast<IndicatorModel>().ToArray());
        }

        /// <summary>
        /// Returns the latest version of the specified model.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <returns>
        /// An instance of IndicatorVersion, which corresponds to the passed model and has the greatest number.
        /// </returns>
        public static IndicatorVersion GetLatestVersion(IndicatorModel model)
        {
            int result = -1;
            int number = 0;

            for (int i = 0; i < Versions.Count; i++)
            {
                var version = Versions[i];
                // The comparison is strict and starts from 0. On equal numbers the earliest entry
                // wins, and numbers of 0 or below never match.
                if (version.Model == model && version.Number > number)
                {
                    result = i;
                    number = version.Number;
                }
            }
            if (result == -1)
            {
                // This happens for any model with no entry in Versions.
                return null;
            }

            // Unlike GetVersion, this returns the table entry itself rather than a copy.
            return Versions[result];
        }

        /// <summary>
        /// Returns a specified version.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Number of a version.
        /// </param>
        /// <returns>
        /// An instance of IndicatorVersion, which corresponds to the passed model and has the greatest number.
        /// </returns>
        public static IndicatorVersion GetVersion(IndicatorModel model, int number)
        {
            // A copy is returned, so setting FirmwareVersion or HardwareVersion on the result
            // never alters the shared table entry.
            return Versions.FirstOrDefault(v => v.Model == model && v.Number == number)?.Clone();
        }

        /// <summary>
        /// Returns a specified version.
        /// </summary>
        /// <param name="id">
        /// Unique identifier of a version.
        /// </param>
        /// <returns>
        /// An instance of IndicatorVersion, which corresponds to the passed identifier or null if nothing was found.
        /// </returns>
        public static IndicatorVersion GetVersion(uint id)
        {
            // Ids are not unique: 907481362 is shared by Full versions 3 to 6 and Full3 versions 1
            // to 3. The first entry in table order wins, which here is Full version 3. The copy
            // lets callers change its versions without altering the shared table entry.
            return Versions.FirstOrDefault(v => v.Id == id)?.Clone();
        }

        /// <summary>
        /// Returns a specified version.
        /// </summary>
        /// <param name="id">
        /// Unique identifier of a version.
        /// </param>
        /// <param name="firmwareVersion">
        /// Version of a firmware.
        /// </param>
        /// <returns>
        /// An instance of IndicatorVersion, which corresponds to the passed identifier or null if nothing was found.
        /// </returns>
        public static IndicatorVersion GetVersion(uint id, int firmwareVersion)
        {
            IndicatorVersion result = null;
            // The reported value packs two decimal parts: the part above 10,000,000 is the
            // hardware version and the remainder is the firmware used for touch models. For
            // example, 20100008 gives hardwareVersion 2 and touchFW 100008.
            int hardwareVersion = firmwareVersion / 10000000;
            int touchFW = firmwareVersion % 10000000;
            // Ids without a case, including 327685 and the first-generation Ids, always yield null
            // here.
            switch (id)
            {
                case 907481362:
                    // For this Id only an exact firmware match counts, with no fallback. The Full
                    // version 3 entry has no firmware, so it is never returned here.
                    result = Versions.LastOrDefault(v => v.Id == id && v.FirmwareVersion != null && v.FirmwareVersion.Value == firmwareVersion)?.Clone();
                    break;
                case 3796046097:
                case 3796046098:
                case 3796046099:
                case 3796046100:
                case 3796046103:
                    // Entries sharing an Id must stay in ascending firmware order, because the
                    // fallback below takes the last entry not above the reported firmware.
                    result = Versions.LastOrDefault(v => v.Id == id && v.FirmwareVersion != null && v.FirmwareVersion.Value == firmwareVersion)?.Clone();
                    if (result == null)
                    {
                        // With no exact match, this falls back to the newest known entry at or
                        // below the reported firmware. Firmware below every entry gives null. For
                        // example, Id 3796046099 with 70000 matches nothing exactly, both 256 and
                        // 67330 qualify, and the Full2 version 2 entry is returned.
                        result = Versions.LastOrDefault(v => v.Id == id && v.FirmwareVersion != null && v.FirmwareVersion.Value <= firmwareVersion)?.Clone();
                    }
                    if (result != null)
                    {
                        // This replaces the table's firmware with the reported value, so the copy
                        // carries what the device sent even when a fallback entry was chosen. The
                        // 4, 16 layout must match the one the non-Touch constructor uses.
                        result.FirmwareVersion = new EsVersion(firmwareVersion, 4, 16);
                    }
                    break;
                case 327761:
                    // Touch version 2 has no firmware in the table, so both versions come from the
                    // reported value. HardwareVersion has to be set after cloning because Clone
                    // never copies it.
                    result = GetVersion(id)?.Clone();
                    if (result != null)
                    {
                        result.HardwareVersion = new EsVersion(hardwareVersion, 10, 10, 10);
                        result.FirmwareVersion = new EsVersion(touchFW, 100, 100, 1000);
                    }
                    break;
                case 327762:
                    // This takes the first entry at or below touchFW. With the single Touch
                    // version 3 entry, a touchFW below 100008 gives null. The firmware keeps the
                    // table value, not the reported one.
                    result = Versions.FirstOrDefault(v => v.Id == id && v.FirmwareVersion != null && v.FirmwareVersion.Value <= touchFW)?.Clone();
                    if (result != null)
                    {
                        result.HardwareVersion = new EsVersion(hardwareVersion, 10, 10, 10);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the name of a specified model.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <returns>
        /// Name of a model.
        /// </returns>
        public static string GetModelName(IndicatorModel model)
        {
            string result = Localization.TELRETOR; 
            int modelValue = (int)model;
            int index = 0;
            // The array length is the number of decimal digits of the model value. The digits are
            // filled least significant first.
            int[] digits = new int[(int)(Math.Log(modelValue) / Math.Log(10)) + 1];
            while (modelValue > 0)
            {
                digits[index++] = modelValue % 10;
                modelValue /= 10;
            }
            if (digits.Length > 1)
            {
                // Only the two lowest digits are used. A value of 23 gives digits {3, 2} and the
                // suffix "-2-X-3".
                result += $"-{digits[1]}-X-{digits[0]}";
            }
            else
            {
                result += modelValue.ToString();
            }
            return result;
        }

        /// <summary>
        /// Returns whether a model supports sub-modes or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <returns>
        /// True if a model supports sub-modes, and false otherwise.
        /// </returns>
        public static bool SupportsSubModes(IndicatorModel model)
        {
            return model == IndicatorModel.Full || model == IndicatorModel.Full3;
        }
        
        /// <summary>
        /// Returns whether a specified version supports settings.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Number of a version.
        /// </param>
        /// <returns>
        /// True if a version supports settings, and false otherwise.
        /// </returns>
        public static bool SupportsSettings(IndicatorModel model, int number)
        {
            switch (model)
            {
                case IndicatorModel.Full:
                    // Full version 1 is the only Full entry without settings. Models not listed,
                    // including Touch and the second and third generations, fall to the default
                    // and have settings.
                    return number > 1;
                case IndicatorModel.BasePQI:
                case IndicatorModel.BaseU:
                case IndicatorModel.Mimic:
                case IndicatorModel.Seven:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns whether a specified version has scales or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Number of a version.
        /// </param>
        /// <returns>
        /// True if a version has scales, and false otherwise.
        /// </returns>
        public static bool SupportsScales(IndicatorModel model, int number)
        {
            switch (model)
            {
                case IndicatorModel.BasePQI:
                case IndicatorModel.BaseU:
                    return false;
                case IndicatorModel.Full:
                    return number > 2;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns whether a model has support of ENIP descriptions or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <returns>
        /// True if a model has support of ENIP descriptions, and false otherwise.
        /// </returns>
        public static bool SupportsEnipDescriptions(IndicatorModel model)
        {
            switch (model)
            {
                case IndicatorModel.BasePQI:
                case IndicatorModel.BaseU:
                case IndicatorModel.Seven:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns whether a specified version has support of ENIP coefficients or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Number of a version.
        /// </param>
        /// <returns>
        /// True if a specified version has ENIP coefficients, and false otherwise.
        /// </returns>
        public static bool SupportsEnipCoefficients(IndicatorModel model, int number)
        {
            switch (model)
            {
                case IndicatorModel.BasePQI:
                case IndicatorModel.BaseU:
                    return false;
                case IndicatorModel.Full:
                    // Among table entries only Full version 6 passes.
                    return number > 5;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Getting whether a model include optional display modes or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Number of a version.
        /// </param>
        /// <returns>
        /// True if a specified version has optional displaing mode support, and false otherwise.
        /// </returns>
        public static bool SupportsOptionalDisplayModes(IndicatorModel model, int number)
        {
            return model == IndicatorModel.Full2 && number > 1;
        }

        /// <summary>
        /// Returns whether a model has support of periodical requests via MODBUS or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <returns>
        /// True if a model has support of updating, and false otherwise.
        /// </returns>
        public static bool SupportsPeriodicalModbus(IndicatorModel model)
        {
            switch (model)
            {
                case IndicatorModel.BasePQI:                
                case IndicatorModel.BaseU:
                case IndicatorModel.Seven:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns whether a specified version has support of ENIP types or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Number of a version.
        /// </param>
        /// <returns>
        /// True if a specified version has support of ENIP types, and false otherwise.
        /// </returns>
        public static bool SupportsEnipType(IndicatorModel model, int number)
        {
            switch (model)
            {
                case IndicatorModel.Full:
                    return number > 1;
                case IndicatorModel.BasePQI:
                case IndicatorModel.BaseU:
                case IndicatorModel.Seven:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Определяет поддержку изменения базового типа индикатора.
        /// </summary>
        /// <param name="model">Модель индикатора</param>
        /// <param name="number">Версия модели.</param>
        /// <returns>Возвращает true - если поддерживается, false - в противном случае.</returns>
        public static bool SupportDeviceTypeChange(IndicatorModel model, int number)
        {
            switch (model)
            {
                case IndicatorModel.Full:
                case IndicatorModel.BasePQI:
                case IndicatorModel.BaseU:
                case IndicatorModel.Seven:
                    // BasePQI and BaseU have only version 1 in the table, so among table entries
                    // this is true only for Full version 2 onward and Seven version 2.
                    return number > 1;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Определяет поддержку просмотра параметров входов.
        /// </summary>
        /// <param name="model">Модель индикатора.</param>
        /// <param name="number">Версия модели</param>
        /// <returns>Возвращает true - если поддерживает, false - если нет.</returns>
        public static bool SupportsDiscreteInputsCount(IndicatorModel model, int number)
        {
            switch (model)
            {
                case IndicatorModel.BasePQI2:
                case IndicatorModel.BaseU2:
                    return true;
                case IndicatorModel.Full:
                    return number > 1;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Получить доступность элемента "Текущий" в устройствах.
        /// </summary>
        /// <param name="model">Модель индикатора.</param>
        /// <returns>Возвращает true - если поддерживает, false - если нет.</returns>
        public static bool SupportsCurrentValues(IndicatorModel model)
        {
            switch (model)
            {
                case IndicatorModel.Touch:
                case IndicatorModel.Mimic:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns whether a specified version supports a resolution or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="resolution">
        /// Resolution which should be verified.
        /// </param>
        /// <returns>
        /// True if a version supports such resolution, and false otherwise.
        /// </returns>
        public static bool SupportsResolution(IndicatorModel model, EnipResolution resolution)
        {
            // Only the pair of current 200 with voltage 40 is rejected, and only for models other
            // than Touch, Mimic and Seven. Any other resolution passes.
            return resolution.Current.Value != 200 || resolution.Voltage.Value != 40 || model == IndicatorModel.Touch || model == IndicatorModel.Mimic || model == IndicatorModel.Seven;
        }

        /// <summary>
        /// Returns whether a specified version supports mimic diagrams or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Version of a firmware.
        /// </param>
        /// <returns>
        /// True if a version supports mimic diagrams, and false otherwise.
        /// </returns>
        public static bool SupportsMimicDiagram(IndicatorModel model, int number)
        {
            // Version 1 of both Mimic and Touch is excluded.
            return (model == IndicatorModel.Mimic || model == IndicatorModel.Touch) && number > 1;
        }

        /// <summary>
        /// Returns whether a specified version supports mimic tables or not.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Version of a firmware.
        /// </param>
        /// <returns>
        /// True if a version supports mimic tables, and false otherwise.
        /// </returns>
        public static bool SupportsMimicTable(IndicatorModel model, int number)
        {
            return model == IndicatorModel.Mimic && number >= 2;
        }

        /// <summary>
        /// Returns whether a specified version supports custom mimic labels or not.
        /// </summary>
        /// <param name="firmwareVersion">
        /// Version of a firmware.
        /// </param>
        /// <returns>
        /// True if a version supports custom mimic labels, and false otherwise.
        /// </returns>
        public static bool SupportsMimicLabelCustom(int firmwareVersion)
        {
            // This equals "at least 131332", the firmware of the Mimic version 4 entry.
            return firmwareVersion > 131331;
        }

        /// <summary>
        /// Returns whether a specified version supports ENMV devices or not.
        /// </summary>
        /// <param name="firmwareVersion">
        /// Version of a firmware.
        /// </param>
        /// <returns>
        /// True if a version supports ENMV devices, and false otherwise.
        /// </returns>
        public static bool SupportsENMVDevices(int firmwareVersion)
        {
            // 66049 is the firmware of the Seven version 2 entry.
            return firmwareVersion >= 66049;
        }

        /// <summary>
        /// Returns a maximum brightness value for a specified model of an indicator.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <returns>
        /// Maximum adjustable brightness value.
        /// </returns>
        public static int GetMaximumBrightness(IndicatorModel model)
        {
            switch (model)
            {
                case IndicatorModel.Touch:
                    return 255;
                case IndicatorModel.Mimic:
                case IndicatorModel.Seven:
                    return 100;
                case IndicatorModel.BasePQI2:
                case IndicatorModel.BasePQI3:
                case IndicatorModel.BaseU2:
                case IndicatorModel.BaseU3:
                case IndicatorModel.Full2:
                case IndicatorModel.Full3:
                    return 10;
                default:
                    // Full, BasePQI, BaseU and any model not listed above get 15.
                    return 15;
            }
        }
        
        /// <summary>
        /// Returns an unique identifier.
        /// </summary>
        internal uint Id { get; private set; }
        
        /// <summary>
        /// Returns a hardware version. It is only available for new indicators.
        /// </summary>
        internal EsVersion HardwareVersion { get; private set; }
        
        /// <summary>
        /// Returns a firmware version. It is only available for new indicators.
        /// </summary>
        internal EsVersion FirmwareVersion { get; private set; }

        /// <summary>
        /// Returns a model of an indicator.
        /// </summary>
        public IndicatorModel Model { get; private set; }

        /// <summary>
        /// Returns a version number.
        /// </summary>
        public int Number { get; private set; }
        
        /// <summary>
        /// Returns a specified version name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Returns a number of registers to read from an indicator.
        /// </summary>
        public int RegisterCount { get; private set; }

        /// <summary>
        /// Returns a number of bytes to read from an indicator.
        /// </summary>
        public int ByteLength { get; private set; }

        /// <summary>
        /// Returns an adjustable display modes.
        /// </summary>
        public IList<IndicatorDisplayMode> DisplayModes { get; private set; }

        /// <summary>
        /// Creates a copy of a current version.
        /// </summary>
        /// <returns>
        /// A copy of a current version.
        /// </returns>
        public IndicatorVersion Clone()
        {
            // Passing the firmware back through a constructor makes the Touch or non-Touch layout
            // be chosen again from Model. HardwareVersion is not copied, and the copy refers to
            // the same DisplayModes list.
            if (FirmwareVersion != null)
            {
                return new IndicatorVersion(Model, Number, Id, FirmwareVersion.Value, RegisterCount, DisplayModes);
            }
            return new IndicatorVersion(Model, Number, Id, RegisterCount, DisplayModes);
        }

        /// <summary>
        /// Returns whether a current version has support of sub-modes or not.
        /// </summary>
        public bool IncludesSubModes
        {
            get
            {
                return SupportsSubModes(Model);
            }
        }

        /// <summary>
        /// Returns whether a current version has support of settings or not.
        /// </summary>
        public bool IncludesSettings
        {
            get
            {
                return SupportsSettings(Model, Number);
            }
        } 

        /// <summary>
        /// Returns whether a current version has custom scales or not.
        /// </summary>
        public bool IncludesScales
        {
            get
            {
                return SupportsScales(this.Model, Number);
            }
        }

        /// <summary>
        /// Returns whether a model has support of ENIP descriptions or not.
        /// </summary>
        public bool IncludesEnipDescriptions
        {
            get
            {
                return SupportsEnipDescriptions(this.Model);
            }
        }
        
        /// <summary>
        /// Returns whether a model has support of ENIP coefficients or not.
        /// </summary>
        public bool IncludesEnipCoefficients
        {
            get
            {
                return SupportsEnipCoefficients(this.Model, Number);
            }
        } 
        
        /// <summary>
        /// Returns whether a indicator model has support of optional displaing modes or not.
        /// </summary>
        public bool IncludesOptionalDisplayModes
        {
            get
            {
                return SupportsOptionalDisplayModes(Model, Number);
            }            
        }

        /// <summary>
        /// Returns whether a model has support of periodical requests via MODBUS or not.
        /// </summary>
        public bool ModbusSlaveSupport
        {
            get
            {
                return SupportsPeriodicalModbus(this.Model);
            }
        }

        /// <summary>
        /// Returns a maximum brightness value.
        /// </summary>
        public int MaximumBrightness
        {
            get
            {
                return GetMaximumBrightness(Model);
            }
        }

        /// <summary>
        /// Returns whether a specified version supports custom mimic labels or not.
        /// </summary>
        public bool SupportMimicLabelCustom
        {
            get
            {
                // Entries without firmware (Full versions 1 to 3, BasePQI, BaseU, Touch versions 1
                // and 2) report false here instead of reaching the firmware comparison.
                return FirmwareVersion != null && SupportsMimicLabelCustom(this.FirmwareVersion.Value);
            }
        }

        /// <summary>
        /// Returns whether a specified version supports ENMV devices or not.
        /// </summary>
        public bool SupportENMVDevices
        {
            get
            {
                // Entries without firmware report false here instead of reaching the firmware
                // comparison.
                return FirmwareVersion != null && SupportsENMVDevices(this.FirmwareVersion.Value);
            }
        }

        /// <summary>
        /// Creates a new version without firmware and hardware versions.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Version number.
        /// </param>
        /// <param name="internalNumber">
        /// Unique internal number which determines a version of an indicator.
        /// </param>
        /// <param name="registerCount">
        /// Number of MODBUS registers to read from an indicator.
        /// </param>
        private IndicatorVersion(IndicatorModel model, int number, uint internalNumber, int registerCount)
        {
            this.Number = number;
            this.Id = internalNumber;
            this.Model = model;
            this.RegisterCount = registerCount;
            // Each MODBUS register is two bytes, so 188 registers give 376 bytes.
            this.ByteLength = registerCount * 2;
            // The name depends only on the model, so all versions of one model share it.
            this.Name = GetModelName(model);
        }

        /// <summary>
        /// Creates a new version.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Version number.
        /// </param>
        /// <param name="internalNumber">
        /// Unique internal number which determines a version of an indicator.
        /// </param>
        /// <param name="firmwareVersion">
        /// Version of firmware of an indicator.
        /// </param>
        /// <param name="registerCount">
        /// Number of MODBUS registers to read from an indicator.
        /// </param>
        private IndicatorVersion(IndicatorModel model, int number, uint internalNumber, int firmwareVersion, int registerCount)
            : this(model, number, internalNumber, registerCount)
        {
            // Touch firmware uses a different EsVersion layout. GetVersion(uint, int) applies
            // these same two layouts, so the two places must stay in step.
            if (model == IndicatorModel.Touch)
            {
                this.FirmwareVersion = new EsVersion(firmwareVersion, 100, 100, 1000);
            }
            else
            {
                this.FirmwareVersion = new EsVersion(firmwareVersion, 4, 16);
            }
        }

        /// <summary>
        /// Creates a new version without firmware and hardware versions and with additional data.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Version number.
        /// </param>
        /// <param name="internalNumber">
        /// Unique internal number which determines a version of an indicator.
        /// </param>
        /// <param name="registerCount">
        /// Number of MODBUS registers to read from an indicator.
        /// </param>
        /// <param name="modes">
        /// Adjustable display modes of an indicator.
        /// </param>
        private IndicatorVersion(IndicatorModel model, int number, uint internalNumber, int registerCount, IList<IndicatorDisplayMode> modes)
            : this(model, number, internalNumber, registerCount)
        {
            this.DisplayModes = modes;
        }

        /// <summary>
        /// Creates a new version with additional data.
        /// </summary>
        /// <param name="model">
        /// Model of an indicator.
        /// </param>
        /// <param name="number">
        /// Version number.
        /// </param>
        /// <param name="internalNumber">
        /// Unique internal number which determines a version of an indicator.
        /// </param>
        /// <param name="firmwareVersion">
        /// Version of firmware of an indicator.
        /// </param>
        /// <param name="registerCount">
        /// Number of MODBUS registers to read from an indicator.
        /// </param>
        /// <param name="modes">
        /// Adjustable display modes of an indicator.
        /// </param>
        private IndicatorVersion(IndicatorModel model, int number, uint internalNumber, int firmwareVersion, int registerCount, IList<IndicatorDisplayMode> modes)
            : this(model, number, internalNumber, firmwareVersion, registerCount)
        {
            this.DisplayModes = modes;
        }

        /// <summary>
        /// Returns a string representation of a version.
        /// </summary>
        /// <returns>
        /// A string representation of a version.
        /// </returns>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
