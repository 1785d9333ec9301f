namespace IED
{
    using System;
    using System.Collections.Generic;
    using ElleTra.Properties;

    /// <summary>
    /// Combination of values to display.
    /// </summary>
    public class IndicatorDisplayItem
    {   
        /// <summary>
        /// Empty value
        /// </summary>
        public static readonly IndicatorDisplayItem Empty = new IndicatorDisplayItem(65535, ElleTra.Properties.Localization.NotSet);
        
        /// <summary>
        /// Returns the item corresponding to voltage in the phase A.
        /// </summary>
        public static IndicatorDisplayItem PhaseAVoltage { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to voltage in the phase B.
        /// </summary>
        public static IndicatorDisplayItem PhaseBVoltage { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to voltage in the phase C.
        /// </summary>
        public static IndicatorDisplayItem PhaseCVoltage { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to average voltage in three phases.
        /// </summary>
        public static IndicatorDisplayItem AverageVoltage { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to voltage between the phases A and B.
        /// </summary>
        public static IndicatorDisplayItem LineVoltageAB { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to voltage between the phases B and C.
        /// </summary>
        public static IndicatorDisplayItem LineVoltageBC { get; private set; }

        /// <summary>
        /// Returns the item corresponding to voltage between the phases C and A.
        /// </summary>
        public static IndicatorDisplayItem LineVoltageAC { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to average voltage between the phases in three phases.
        /// </summary>
        public static IndicatorDisplayItem AverageLineVoltage { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to current in the phase A.
        /// </summary>
        public static IndicatorDisplayItem PhaseACurrent { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to current in the phase B.
        /// </summary>
        public static IndicatorDisplayItem PhaseBCurrent { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to current in the phase C.
        /// </summary>
        public static IndicatorDisplayItem PhaseCCurrent { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to average current in three phases.
        /// </summary>
        public static IndicatorDisplayItem AverageCurrent { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to active power in the phase A.
        /// </summary>
        public static IndicatorDisplayItem PhaseAActivePower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to active power in the phase B.
        /// </summary>
        public static IndicatorDisplayItem PhaseBActivePower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to active power in the phase C.
        /// </summary>
        public static IndicatorDisplayItem PhaseCActivePower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to total active power.
        /// </summary>
        public static IndicatorDisplayItem ActivePower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to reactive power in the phase A.
        /// </summary>
        public static IndicatorDisplayItem PhaseAReactivePower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to reactive power in the phase B.
        /// </summary>
        public static IndicatorDisplayItem PhaseBReactivePower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to reactive power in the phase C.
        /// </summary>
        public static IndicatorDisplayItem PhaseCReactivePower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to total reactive power.
        /// </summary>
        public static IndicatorDisplayItem ReactivePower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to apparent power in the phase A.
        /// </summary>
        public static IndicatorDisplayItem PhaseAApparentPower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to apparent power in the phase B.
        /// </summary>
        public static IndicatorDisplayItem PhaseBApparentPower { get; private set; }

        /// <summary>
        /// Returns the item corresponding to apparent power in the phase C.
        /// </summary>
        public static IndicatorDisplayItem PhaseCApparentPower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to total apparent power.
        /// </summary>
        public static IndicatorDisplayItem ApparentPower { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to power factor in the phase A.
        /// </summary>
        public static IndicatorDisplayItem PhaseAPowerFactor { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to power factor in the phase B.
        /// </summary>
        public static IndicatorDisplayItem PhaseBPowerFactor { get; private set; }

        /// <summary>
        /// Returns the item corresponding to power factor in the phase C.
        /// </summary>
        public static IndicatorDisplayItem PhaseCPowerFactor { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to total power factor.
        /// </summary>
        public static IndicatorDisplayItem PowerFactor { get; private set; }
        
        /// <summary>
        /// Returns the item corresponding to frequency.
        /// </summary>
        public static IndicatorDisplayItem Frequency { get; private set; }
        
        /// <summary>
        /// Returns the collection of items.
        /// </summary>
        public static IList<IndicatorDisplayItem> Items { get; private set; }

        /// <summary>
        /// Returns the value of the current item.
        /// </summary>
        public ushort Value { get; private set; }
        
        /// <summary>
        /// Returns the name of the current item.
        /// </summary>
        public string Name { get; private set; }
        
        /// <summary>
        /// Returns whether this item is general.
        /// </summary>
        public bool IsGeneral { get; private set; }
        
        /// <summary>
        /// Runs after the field initializer for Empty, so Empty exists before any item here, but it
        /// is never added to Items. Its value 65535 is ushort.MaxValue, far past the 0 to 28 used
        /// below. Both localized names (Empty's and AverageLineVoltage's) are read once, when the
        /// type is first used, so a later change of UI culture does not update them.
        /// </summary>
        static IndicatorDisplayItem()
        {
            // Each element is an assignment, so the named property and the list entry are one
            // shared instance. The values run 0 to 28 in list order, so Items[i].Value equals i.
            // Inserting or reordering an entry breaks that match. Array.AsReadOnly makes Add,
            // Remove and index writes throw NotSupportedException.
            Items = Array.AsReadOnly(new IndicatorDisplayItem[]
            {
                PhaseAVoltage = new IndicatorDisplayItem(0, "Ua"),
                PhaseBVoltage = new IndicatorDisplayItem(1, "Ub"), 
                PhaseCVoltage = new IndicatorDisplayItem(2, "Uc"), 
                AverageVoltage = new IndicatorDisplayItem(3, "U"),
                LineVoltageAB = new IndicatorDisplayItem(4, "Uab"), 
                LineVoltageBC = new IndicatorDisplayItem(5, "Ubc"), 
                LineVoltageAC = new IndicatorDisplayItem(6, "Uca"),
                AverageLineVoltage = new IndicatorDisplayItem(7, ElleTra.Properties.Localization.DisplayModeLinearVoltage), 
                PhaseACurrent = new IndicatorDisplayItem(8, "Ia"), 
                PhaseBCurrent = new IndicatorDisplayItem(9, "Ib"),
                PhaseCCurrent = new IndicatorDisplayItem(10, "Ic"), 
                AverageCurrent = new IndicatorDisplayItem(11, "I"),
                PhaseAActivePower = new IndicatorDisplayItem(12, "Pa"), 
                PhaseBActivePower = new IndicatorDisplayItem(13, "Pb"), 
                PhaseCActivePower = new IndicatorDisplayItem(14, "Pc"),
                ActivePower = new IndicatorDisplayItem(15, "P"), 
                PhaseAReactivePower = new IndicatorDisplayItem(16, "Qa"), 
                PhaseBReactivePower = new IndicatorDisplayItem(17, "Qb"), 
                PhaseCReactivePower = new IndicatorDisplayItem(18, "Qc"),
                ReactivePower = new IndicatorDisplayItem(19, "Q"), 
                PhaseAApparentPower = new IndicatorDisplayItem(20, "Sa"), 
                PhaseBApparentPower = new IndicatorDisplayItem(21, "Sb"), 
                PhaseCApparentPower = new IndicatorDisplayItem(22, "Sc"),
                ApparentPower = new IndicatorDisplayItem(23, "S"), 
                PhaseAPowerFactor = new IndicatorDisplayItem(24, "cosφa", false), 
                PhaseBPowerFactor = new IndicatorDisplayItem(25, "cosφb", false), 
                PhaseCPowerFactor = new IndicatorDisplayItem(26, "cosφc", false),
                PowerFactor = new IndicatorDisplayItem(27, "cosφ", false), 
                Frequency = new IndicatorDisplayItem(28, "f", false),
            });
        }

        /// <summary>
        /// Creates a new item.
        /// </summary>
        /// <param name="value">
        /// Value of an item.
        /// </param>
        /// <param name="name">
        /// Name of an item.
        /// </param>
        public IndicatorDisplayItem(ushort value, string name)
        {
            // Stored as given, with no check, so a null name stays null. Equals is not overridden,
            // so an item built here compares by reference and never matches the shared instance
            // with the same Value.
            Name = name;
            Value = value;
            // Items default to general, so callers must use the three-argument overload to mark
            // one otherwise.
            IsGeneral = true;
        }
        
        /// <summary>
        /// Creates a new item.
        /// </summary>
        /// <param name="value">
        /// Value of an item.
        /// </param>
        /// <param name="name">
        /// Name of an item.
        /// </param>
        /// <param name="isGeneral">
        /// Whether an item is general or not.
        /// </param>
        public IndicatorDisplayItem(ushort value, string name, bool isGeneral) : this(value, name)
        {
            // The chained constructor has already set IsGeneral to true, so this assignment
            // decides the final flag. Only the power factor and frequency entries pass false.
            IsGeneral = isGeneral;
        }
        
        /// <summary>
        /// Returns a name of an item.
        /// </summary>
        /// <returns>
        /// Name of an item.
        /// </returns>
        public override string ToString()
        {
            // Lists and combo boxes bound to Items show this text, so the name is the label the
            // user sees. It returns null if the item was built with a null name.
            return Name;
        }
    }
}
