/*
 * Builds fixed catalogues of indicator display modes, where each mode pairs a ushort Value with a
 * display Name and may carry a read-only list of sub-modes. The static constructor runs once. It
 * first creates shared sub-mode instances and then wraps each table in a read-only list exposed
 * through a static property. Callers pick a catalogue and read its entries, and ToString returns
 * Name so that a mode shows as its label. List position and Value differ in some tables, and
 * several modes share one Value, so look entries up by Value and Name rather than by index.
 */
using System;
using System.Collections.Generic;
using ElleTra.Properties;

namespace IED
{
    /// <summary>
    /// Every property is get-only, so an instance cannot change after construction, which lets one
    /// sub-mode object appear in many tables at once.
    /// </summary>
    public class IndicatorDisplayMode
    {
        #region Constructors

        /// <summary>
        /// Runs before the first use of any static member. The sub-mode locals must be created
        /// before the tables that reference them. Every Localization string is read here once, so
        /// Names keep the text returned at that moment.
        /// </summary>
        static IndicatorDisplayMode()
        {
            // Sub-modes for the older tables. The three average values all take Value 7 and the
            // three power totals all take Value 8, so only Name tells them apart.
            var kilowattHours = new IndicatorDisplayMode(0, Localization.DisplayModeKilowattHours);
            var kilowattHoursReturned = new IndicatorDisplayMode(1, Localization.DisplayModeKilowattHoursReturned);
            var kilovarHours = new IndicatorDisplayMode(2, Localization.DisplayModeKilovarHours);
            var kilovarHoursReturned = new IndicatorDisplayMode(3, Localization.DisplayModeKilovarHoursReturned);
            var frequency = new IndicatorDisplayMode(4, Localization.DisplayModeHertz);
            var cosf = new IndicatorDisplayMode(5, "cosφ");
            var discreteInput = new IndicatorDisplayMode(6, "DI");
            var voltageTotal = new IndicatorDisplayMode(7, Localization.DisplayModeAverageVoltage);
            var lineVoltageTotal = new IndicatorDisplayMode(7, Localization.DisplayModeAverageLinearVoltage);
            var currentTotal = new IndicatorDisplayMode(7, Localization.DisplayModeAverageCurrent);
            var pTotal = new IndicatorDisplayMode(8, Localization.DisplayModeActivePower);
            var qTotal = new IndicatorDisplayMode(8, Localization.DisplayModeReactivePower);
            var sTotal = new IndicatorDisplayMode(8, Localization.DisplayModeApparentPower);

            // Variants for the Full3 tables carry different Values for the same labels. For
            // example, "DI" has Value 6 above but 4 here, and the hertz label has 4 above but 7
            // here.
            var inDiscreteInput = new IndicatorDisplayMode(4, "DI");
            var extFrequency = new IndicatorDisplayMode(7, Localization.DisplayModeHertz);
            var inVoltageTotal = new IndicatorDisplayMode(5, Localization.DisplayModeAverageVoltage);
            var inLineVoltageTotal = new IndicatorDisplayMode(5, Localization.DisplayModeAverageLinearVoltage);
            var inCurrentTotal = new IndicatorDisplayMode(5, Localization.DisplayModeAverageCurrent);
            var inPTotal = new IndicatorDisplayMode(6, Localization.DisplayModeActivePower);
            var inQTotal = new IndicatorDisplayMode(6, Localization.DisplayModeReactivePower);
            var inSTotal = new IndicatorDisplayMode(6, Localization.DisplayModeApparentPower);

            // Eight modes with Values 0 to 7 that equal their list index. Entries 1 to 6 put their
            // matching total first, ahead of the energy, frequency, cosφ and DI sub-modes. Entry 7
            // starts with cosf instead.
            OldModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "P, Q, I", new[] {kilowattHours, kilovarHours, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(1, "Ua, Ub, Uc", new[] {voltageTotal, kilowattHours, kilovarHours, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(2, "Uab, Ubc, Uca", new[] {lineVoltageTotal, kilowattHours, kilovarHours, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(3, "Ia, Ib, Ic", new[] {currentTotal, kilowattHours, kilovarHours, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(4, "Pa, Pb, Pc", new[] {pTotal, kilowattHours, kilovarHours, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(5, "Qa, Qb, Qc", new[] {qTotal, kilowattHours, kilovarHours, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(6, "Sa, Sb, Sc", new[] {sTotal, kilowattHours, kilovarHours, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(7, "cosφa, cosφb, cosφc", new[] {cosf, discreteInput, kilowattHours, kilovarHours, frequency}),
            });

            // Built without sub-modes, so SubModes is null for this entry and must be null-checked
            // before use.
            BasePQIModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "P, Q, I"),
            });

            // Two modes without sub-modes, with Values 0 and 1, so SubModes is null on both.
            BaseUModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "Ua, Ub, Uc"),
                new IndicatorDisplayMode(1, "Uab, Ubc, Uca"),
            });

            // Same layout as OldModes, but each energy sub-mode is followed by its returned
            // counterpart, giving 7 or 8 sub-modes. The cosφ entry keeps the same five sub-modes
            // as in OldModes.
            FullModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "P, Q, I", new[] {kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(1, "Ua, Ub, Uc", new[] {voltageTotal, kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(2, "Uab, Ubc, Uca", new[] {lineVoltageTotal, kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(3, "Ia, Ib, Ic", new[] {currentTotal, kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(4, "Pa, Pb, Pc", new[] {pTotal, kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(5, "Qa, Qb, Qc", new[] {qTotal, kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(6, "Sa, Sb, Sc", new[] {sTotal, kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, frequency, cosf, discreteInput}),
                new IndicatorDisplayMode(7, "cosφa, cosφb, cosφc", new[] {cosf, discreteInput, kilowattHours, kilovarHours, frequency}),
            });

            // The single entry has Value 7, not 0, which matches the "P, Q, I" entry at Value 7 in
            // Base2NewModes.
            BasePQI2Modes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(7, "P, Q, I"),
            });

            // Eleven modes without sub-modes, with index equal to Value from 0 to 10.
            Base2NewModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "Ua, Ub, Uc"),
                new IndicatorDisplayMode(1, "Uab, Ubc, Uca"),
                new IndicatorDisplayMode(2, "Ia, Ib, Ic"),
                new IndicatorDisplayMode(3, "Pa, Pb, Pc"),
                new IndicatorDisplayMode(4, "Qa, Qb, Qc"),
                new IndicatorDisplayMode(5, "Sa, Sb, Sc"),
                new IndicatorDisplayMode(6, "cosφa, cosφb, cosφc"),
                new IndicatorDisplayMode(7, "P, Q, I"),
                new IndicatorDisplayMode(8, "P, Q, U"),
                new IndicatorDisplayMode(9, "P, Q, " + Localization.DisplayModeLinearVoltage),
                new IndicatorDisplayMode(10, "P, Q, S"),
            });

            // The first eleven entries repeat Base2NewModes, followed by two more with Values 11
            // and 12.
            Full2Modes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "Ua, Ub, Uc"),
                new IndicatorDisplayMode(1, "Uab, Ubc, Uca"),
                new IndicatorDisplayMode(2, "Ia, Ib, Ic"),
                new IndicatorDisplayMode(3, "Pa, Pb, Pc"),
                new IndicatorDisplayMode(4, "Qa, Qb, Qc"),
                new IndicatorDisplayMode(5, "Sa, Sb, Sc"),
                new IndicatorDisplayMode(6, "cosφa, cosφb, cosφc"),
                new IndicatorDisplayMode(7, "P, Q, I"),
                new IndicatorDisplayMode(8, "P, Q, U"),
                new IndicatorDisplayMode(9, "P, Q, " + Localization.DisplayModeLinearVoltage),
                new IndicatorDisplayMode(10, "P, Q, S"),
                new IndicatorDisplayMode(11, "f, cosφ"),
                new IndicatorDisplayMode(12, "DI"),
            });

            // Values 0 to 10 repeat Base2NewModes, while entry 11 pairs f and cosφ with the
            // linear-voltage label.
            Base3Modes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "Ua, Ub, Uc"),
                new IndicatorDisplayMode(1, "Uab, Ubc, Uca"),
                new IndicatorDisplayMode(2, "Ia, Ib, Ic"),
                new IndicatorDisplayMode(3, "Pa, Pb, Pc"),
                new IndicatorDisplayMode(4, "Qa, Qb, Qc"),
                new IndicatorDisplayMode(5, "Sa, Sb, Sc"),
                new IndicatorDisplayMode(6, "cosφa, cosφb, cosφc"),
                new IndicatorDisplayMode(7, "P, Q, I"),
                new IndicatorDisplayMode(8, "P, Q, U"),
                new IndicatorDisplayMode(9, "P, Q, " + Localization.DisplayModeLinearVoltage),
                new IndicatorDisplayMode(10, "P, Q, S"),
                new IndicatorDisplayMode(11, "f, cosφ, " + Localization.DisplayModeLinearVoltage),
            });

            // Every entry starts with the four energy sub-modes and inDiscreteInput. Entries 0 to
            // 6 then add one matching sub-mode: a Value 5 total, a Value 6 total, or cosf for the
            // phase cosφ entry. Entries 7 to 11 stop at five sub-modes.
            Full3Modes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "Ua, Ub, Uc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inVoltageTotal}),
                new IndicatorDisplayMode(1, "Uab, Ubc, Uca",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inLineVoltageTotal}),
                new IndicatorDisplayMode(2, "Ia, Ib, Ic",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inCurrentTotal}),
                new IndicatorDisplayMode(3, "Pa, Pb, Pc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inPTotal}),
                new IndicatorDisplayMode(4, "Qa, Qb, Qc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inQTotal}),
                new IndicatorDisplayMode(5, "Sa, Sb, Sc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inSTotal}),
                new IndicatorDisplayMode(6, "cosφa, cosφb, cosφc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, cosf}),
                new IndicatorDisplayMode(7, "P, Q, I",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput}),
                new IndicatorDisplayMode(8, "P, Q, U",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput}),
                new IndicatorDisplayMode(9, "P, Q, " + Localization.DisplayModeLinearVoltage,  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput}),
                new IndicatorDisplayMode(10, "P, Q, S",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput}),
                new IndicatorDisplayMode(11, "f, cosφ, " + Localization.DisplayModeLinearVoltage,  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput}),
            });

            // Each entry repeats the matching Full3Modes sub-modes and appends extFrequency last,
            // so entries 0 to 6 have seven sub-modes and entries 7 to 11 have six.
            Full3ModesExt = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "Ua, Ub, Uc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inVoltageTotal, extFrequency}),
                new IndicatorDisplayMode(1, "Uab, Ubc, Uca",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inLineVoltageTotal, extFrequency}),
                new IndicatorDisplayMode(2, "Ia, Ib, Ic",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inCurrentTotal, extFrequency}),
                new IndicatorDisplayMode(3, "Pa, Pb, Pc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inPTotal, extFrequency}),
                new IndicatorDisplayMode(4, "Qa, Qb, Qc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inQTotal, extFrequency}),
                new IndicatorDisplayMode(5, "Sa, Sb, Sc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, inSTotal, extFrequency}),
                new IndicatorDisplayMode(6, "cosφa, cosφb, cosφc",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, cosf, extFrequency}),
                new IndicatorDisplayMode(7, "P, Q, I",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, extFrequency}),
                new IndicatorDisplayMode(8, "P, Q, U",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, extFrequency}),
                new IndicatorDisplayMode(9, "P, Q, " + Localization.DisplayModeLinearVoltage,  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, extFrequency}),
                new IndicatorDisplayMode(10, "P, Q, S",  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, extFrequency}),
                new IndicatorDisplayMode(11, "f, cosφ, " + Localization.DisplayModeLinearVoltage,  new[] { kilowattHours, kilowattHoursReturned, kilovarHours, kilovarHoursReturned, inDiscreteInput, extFrequency}),
            });

            // List order differs from Value. The user mode (Value 7) is last, so
            // MimicModes[7].Value is 8 (cosφ) and MimicModes[8].Value is 9 (energy). None of these
            // entries has sub-modes.
            MimicModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, Localization.DisplayModeGeneral),
                new IndicatorDisplayMode(1, "Ua, Ub, Uc"),
                new IndicatorDisplayMode(2, "Uab, Ubc, Uca"),
                new IndicatorDisplayMode(3, "Ia, Ib, Ic"),
                new IndicatorDisplayMode(4, "Pa, Pb, Pc"),
                new IndicatorDisplayMode(5, "Qa, Qb, Qc"),
                new IndicatorDisplayMode(6, "Sa, Sb, Sc"),
                new IndicatorDisplayMode(8, "cosφa, cosφb, cosφc"),
                new IndicatorDisplayMode(9, Localization.DisplayModeEnergy),
                new IndicatorDisplayMode(7, Localization.DisplayModeUser),
            });

            // Holds the same Values and Names as MimicModes but as separate instances, so a
            // reference comparison between entries of the two lists is false.
            SevenModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, Localization.DisplayModeGeneral),
                new IndicatorDisplayMode(1, "Ua, Ub, Uc"),
                new IndicatorDisplayMode(2, "Uab, Ubc, Uca"),
                new IndicatorDisplayMode(3, "Ia, Ib, Ic"),
                new IndicatorDisplayMode(4, "Pa, Pb, Pc"),
                new IndicatorDisplayMode(5, "Qa, Qb, Qc"),
                new IndicatorDisplayMode(6, "Sa, Sb, Sc"),
                new IndicatorDisplayMode(8, "cosφa, cosφb, cosφc"),
                new IndicatorDisplayMode(9, Localization.DisplayModeEnergy),
                new IndicatorDisplayMode(7, Localization.DisplayModeUser),
            });
        }

        /// <summary>
        /// Leaves Value at 0 and both Name and SubModes null, so ToString on such an instance
        /// returns null.
        /// </summary>
        public IndicatorDisplayMode()
        {
        }

        public IndicatorDisplayMode(int value, string name)
        {
            // In the default unchecked context the cast keeps only the low 16 bits, so 65536
            // becomes 0 and -1 becomes 65535.
            Value = (ushort)value;
            Name = name;
        }

        public IndicatorDisplayMode(int value, string name, IndicatorDisplayMode[] subModes)
            : this(value, name)
        {
            // Array.AsReadOnly wraps the given array without copying it and throws
            // ArgumentNullException when subModes is null. Every caller here passes a fresh array
            // literal.
            SubModes = Array.AsReadOnly(subModes);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The label shown for the mode, which ToString returns.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The numeric mode code. It is not unique within a sub-mode set, because the average and
        /// total sub-modes share 7 and 8.
        /// </summary>
        public ushort Value { get; }

        /// <summary>
        /// Null for modes created without a sub-mode array. Otherwise it is a read-only list whose
        /// Add or Remove throws NotSupportedException.
        /// </summary>
        public IList<IndicatorDisplayMode> SubModes { get; }

        /// <summary>
        /// The static catalogues are read-only wrappers, so attempts to modify them through IList
        /// throw NotSupportedException. The mode objects inside are shared between catalogues.
        /// </summary>
        public static IList<IndicatorDisplayMode> OldModes { get; }

        public static IList<IndicatorDisplayMode> BasePQIModes { get; }

        public static IList<IndicatorDisplayMode> BaseUModes { get; }

        public static IList<IndicatorDisplayMode> FullModes { get; }

        public static IList<IndicatorDisplayMode> BasePQI2Modes { get; }

        public static IList<IndicatorDisplayMode> Base2NewModes { get; }

        public static IList<IndicatorDisplayMode> Full2Modes { get; }

        public static IList<IndicatorDisplayMode> Base3Modes { get; }

        public static IList<IndicatorDisplayMode> Full3Modes { get; }

        public static IList<IndicatorDisplayMode> Full3ModesExt { get; }

        public static IList<IndicatorDisplayMode> MimicModes { get; }

        public static IList<IndicatorDisplayMode> SevenModes { get; }

        #endregion

        #region Overrides of Object

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Returns the stored label unchanged, so anything that formats the mode with ToString
            // shows Name.
            return Name;
        }

        #endregion
    }
}
