using System;
using System.Collections.Generic;
using ElleTra.Properties;

namespace IED
{
    public class IndicatorDisplayMode
    {
        #region Constructors

        static IndicatorDisplayMode()
        {
            var amp = new IndicatorDisplayMode(0, Localization.DisplayModeKilowattHours);
            var revamp = new IndicatorDisplayMode(1, Localization.DisplayModeKilowattHoursReturned);
            var areamp = new IndicatorDisplayMode(2, Localization.DisplayModeKilovarHours);
            var rareamp = new IndicatorDisplayMode(3, Localization.DisplayModeKilovarHoursReturned);
            var flow = new IndicatorDisplayMode(4, Localization.DisplayModeHertz);
            var cosf = new IndicatorDisplayMode(5, "cosφ");
            var input1 = new IndicatorDisplayMode(6, "DI");
            var voltageTotal = new IndicatorDisplayMode(7, Localization.DisplayModeAverageVoltage);
            var voltageLivTotal = new IndicatorDisplayMode(7, Localization.DisplayModeAverageLinearVoltage);
            var currentTotal = new IndicatorDisplayMode(7, Localization.DisplayModeAverageCurrent);
            var pTotal = new IndicatorDisplayMode(8, Localization.DisplayModeActivePower);
            var qTotal = new IndicatorDisplayMode(8, Localization.DisplayModeReactivePower);
            var sTotal = new IndicatorDisplayMode(8, Localization.DisplayModeApparentPower);

            var inFlow = new IndicatorDisplayMode(4, "DI");
            var extFlow = new IndicatorDisplayMode(7, Localization.DisplayModeHertz);
            var inVoltageTotal = new IndicatorDisplayMode(5, Localization.DisplayModeAverageVoltage);
            var inVoltageLivTotal = new IndicatorDisplayMode(5, Localization.DisplayModeAverageLinearVoltage);
            var inCurrentTotal = new IndicatorDisplayMode(5, Localization.DisplayModeAverageCurrent);
            var inPTotal = new IndicatorDisplayMode(6, Localization.DisplayModeActivePower);
            var inQTotal = new IndicatorDisplayMode(6, Localization.DisplayModeReactivePower);
            var inSTotal = new IndicatorDisplayMode(6, Localization.DisplayModeApparentPower);

            OldModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "P, Q, I", new[] {amp, areamp, flow, cosf, input1}),
                new IndicatorDisplayMode(1, "Ua, Ub, Uc", new[] {voltageTotal, amp, areamp, flow, cosf, input1}),
                new IndicatorDisplayMode(2, "Uab, Ubc, Uca", new[] {voltageLivTotal, amp, areamp, flow, cosf, input1}),
                new IndicatorDisplayMode(3, "Ia, Ib, Ic", new[] {currentTotal, amp, areamp, flow, cosf, input1}),
                new IndicatorDisplayMode(4, "Pa, Pb, Pc", new[] {pTotal, amp, areamp, flow, cosf, input1}),
                new IndicatorDisplayMode(5, "Qa, Qb, Qc", new[] {qTotal, amp, areamp, flow, cosf, input1}),
                new IndicatorDisplayMode(6, "Sa, Sb, Sc", new[] {sTotal, amp, areamp, flow, cosf, input1}),
                new IndicatorDisplayMode(7, "cosφa, cosφb, cosφc", new[] {cosf, input1, amp, areamp, flow}),
            });

            BasePQIModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "P, Q, I"),
            });

            BaseUModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "Ua, Ub, Uc"),
                new IndicatorDisplayMode(1, "Uab, Ubc, Uca"),
            });

            FullModes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "P, Q, I", new[] {amp, revamp, areamp, rareamp, flow, cosf, input1}),
                new IndicatorDisplayMode(1, "Ua, Ub, Uc", new[] {voltageTotal, amp, revamp, areamp, rareamp, flow, cosf, input1}),
                new IndicatorDisplayMode(2, "Uab, Ubc, Uca", new[] {voltageLivTotal, amp, revamp, areamp, rareamp, flow, cosf, input1}),
                new IndicatorDisplayMode(3, "Ia, Ib, Ic", new[] {currentTotal, amp, revamp, areamp, rareamp, flow, cosf, input1}),
                new IndicatorDisplayMode(4, "Pa, Pb, Pc", new[] {pTotal, amp, revamp, areamp, rareamp, flow, cosf, input1}),
                new IndicatorDisplayMode(5, "Qa, Qb, Qc", new[] {qTotal, amp, revamp, areamp, rareamp, flow, cosf, input1}),
                new IndicatorDisplayMode(6, "Sa, Sb, Sc", new[] {sTotal, amp, revamp, areamp, rareamp, flow, cosf, input1}),
                new IndicatorDisplayMode(7, "cosφa, cosφb, cosφc", new[] {cosf, input1, amp, areamp, flow}),
            });

            BasePQI2Modes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(7, "P, Q, I"),
            });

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

            Full3Modes = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "Ua, Ub, Uc",  new[] { amp, revamp, areamp, rareamp, inFlow, inVoltageTotal}),
                new IndicatorDisplayMode(1, "Uab, Ubc, Uca",  new[] { amp, revamp, areamp, rareamp, inFlow, inVoltageLivTotal}),
                new IndicatorDisplayMode(2, "Ia, Ib, Ic",  new[] { amp, revamp, areamp, rareamp, inFlow, inCurrentTotal}),
                new IndicatorDisplayMode(3, "Pa, Pb, Pc",  new[] { amp, revamp, areamp, rareamp, inFlow, inPTotal}),
                new IndicatorDisplayMode(4, "Qa, Qb, Qc",  new[] { amp, revamp, areamp, rareamp, inFlow, inQTotal}),
                new IndicatorDisplayMode(5, "Sa, Sb, Sc",  new[] { amp, revamp, areamp, rareamp, inFlow, inSTotal}),
                new IndicatorDisplayMode(6, "cosφa, cosφb, cosφc",  new[] { amp, revamp, areamp, rareamp, inFlow, cosf}),
                new IndicatorDisplayMode(7, "P, Q, I",  new[] { amp, revamp, areamp, rareamp, inFlow}),
                new IndicatorDisplayMode(8, "P, Q, U",  new[] { amp, revamp, areamp, rareamp, inFlow}),
                new IndicatorDisplayMode(9, "P, Q, " + Localization.DisplayModeLinearVoltage,  new[] { amp, revamp, areamp, rareamp, inFlow}),
                new IndicatorDisplayMode(10, "P, Q, S",  new[] { amp, revamp, areamp, rareamp, inFlow}),
                new IndicatorDisplayMode(11, "f, cosφ, " + Localization.DisplayModeLinearVoltage,  new[] { amp, revamp, areamp, rareamp, inFlow}),
            });

            Full3ModesExt = Array.AsReadOnly(new[] {
                new IndicatorDisplayMode(0, "Ua, Ub, Uc",  new[] { amp, revamp, areamp, rareamp, inFlow, inVoltageTotal, extFlow}),
                new IndicatorDisplayMode(1, "Uab, Ubc, Uca",  new[] { amp, revamp, areamp, rareamp, inFlow, inVoltageLivTotal, extFlow}),
                new IndicatorDisplayMode(2, "Ia, Ib, Ic",  new[] { amp, revamp, areamp, rareamp, inFlow, inCurrentTotal, extFlow}),
                new IndicatorDisplayMode(3, "Pa, Pb, Pc",  new[] { amp, revamp, areamp, rareamp, inFlow, inPTotal, extFlow}),
                new IndicatorDisplayMode(4, "Qa, Qb, Qc",  new[] { amp, revamp, areamp, rareamp, inFlow, inQTotal, extFlow}),
                new IndicatorDisplayMode(5, "Sa, Sb, Sc",  new[] { amp, revamp, areamp, rareamp, inFlow, inSTotal, extFlow}),
                new IndicatorDisplayMode(6, "cosφa, cosφb, cosφc",  new[] { amp, revamp, areamp, rareamp, inFlow, cosf, extFlow}),
                new IndicatorDisplayMode(7, "P, Q, I",  new[] { amp, revamp, areamp, rareamp, inFlow, extFlow}),
                new IndicatorDisplayMode(8, "P, Q, U",  new[] { amp, revamp, areamp, rareamp, inFlow, extFlow}),
                new IndicatorDisplayMode(9, "P, Q, " + Localization.DisplayModeLinearVoltage,  new[] { amp, revamp, areamp, rareamp, inFlow, extFlow}),
                new IndicatorDisplayMode(10, "P, Q, S",  new[] { amp, revamp, areamp, rareamp, inFlow, extFlow}),
                new IndicatorDisplayMode(11, "f, cosφ, " + Localization.DisplayModeLinearVoltage,  new[] { amp, revamp, areamp, rareamp, inFlow, extFlow}),
            });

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

        public IndicatorDisplayMode()
        {
        }

        public IndicatorDisplayMode(int value, string name)
        {
            Value = (ushort)value;
            Name = name;
        }

        public IndicatorDisplayMode(int value, string name, IndicatorDisplayMode[] subModes)
            : this(value, name)
        {
            SubModes = Array.AsReadOnly(subModes);
        }

        #endregion

        #region Properties

        public string Name { get; }

        public ushort Value { get; }

        public IList<IndicatorDisplayMode> SubModes { get; }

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
            return Name;
        }

        #endregion
    }
}
