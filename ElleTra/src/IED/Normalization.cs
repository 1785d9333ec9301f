namespace IED
{
    using System.Collections.ObjectModel;
    /// <summary>
    /// Multiplier and divider for one physical value.
    /// </summary>
    public class Normalization
    {
        /// <summary>
        /// Returns a normalization of a frequency.
        /// </summary>
        public static Normalization Frequency { get; private set; }
        
        /// <summary>
        /// Returns a normalization of a current.
        /// </summary>
        public static Normalization Current { get; private set; }
        
        /// <summary>
        /// Returns a normalization of a voltage.
        /// </summary>
        public static Normalization Voltage { get; private set; }
        
        /// <summary>
        /// Returns a normalization of an active power.
        /// </summary>
        public static Normalization ActivePower { get; private set; }
        
        /// <summary>
        /// Returns a normalization of a reactive power.
        /// </summary>
        public static Normalization ReactivePower { get; private set; }
        
        /// <summary>
        /// Returns a normalization of an apparent power.
        /// </summary>
        public static Normalization ApparentPower { get; private set; }
        
        /// <summary>
        /// Returns a normalization of a temperature.
        /// </summary>
        public static Normalization Temperature { get; private set; }
        
        /// <summary>
        /// Returns a normalization of cosines.
        /// </summary>
        public static Normalization Cosine { get; private set; }

        /// <summary>
        /// Returns a normalization of a discrete value.
        /// </summary>
        public static Normalization Discrete { get; private set; }

        /// <summary>
        /// Returns a normalization of an active energy.
        /// </summary>
        public static Normalization ActiveEnergy { get; private set; }

        /// <summary>
        /// Returns a normalization of a reactive energy.
        /// </summary>
        public static Normalization ReactiveEnergy { get; private set; }

        /// <summary>
        /// Returns a normalization of a total energy.
        /// </summary>
        public static Normalization TotalEnergy { get; private set; }

        /// <summary>
        /// Returns a read-only collection of normalizations.
        /// </summary>
        public static ReadOnlyCollection<Normalization> Coefficients { get; private set; }
        
        /// <summary>
        /// Runs once, before the first use of any static member. Coefficients lists the twelve
        /// instances in this fixed order, so any index into it depends on that order.
        /// </summary>
        static Normalization()
        {
            // Each multiplier yields its divider: 0.001 gives 1000, 0.01 gives 100, 0.1 gives 10,
            // and 1 gives 1 for Discrete.
            Frequency = new Normalization(PhysicalMeaning.Frequency, 0.001F);
            Current = new Normalization(PhysicalMeaning.Current, 0.001F);
            Voltage = new Normalization(PhysicalMeaning.Voltage, 0.01F);
            ActivePower = new Normalization(PhysicalMeaning.ActivePower, 0.1F);
            ReactivePower = new Normalization(PhysicalMeaning.ReactivePower, 0.1F);
            ApparentPower = new Normalization(PhysicalMeaning.ApparentPower, 0.1F);
            Temperature = new Normalization(PhysicalMeaning.Temperature, 0.01F);
            Cosine = new Normalization(PhysicalMeaning.Cosine, 0.001F);
            Discrete = new Normalization(PhysicalMeaning.Discrete, 1F);
            ActiveEnergy = new Normalization(PhysicalMeaning.ActiveEnergy, 0.1F);
            ReactiveEnergy = new Normalization(PhysicalMeaning.ReactiveEnergy, 0.1F);
            TotalEnergy = new Normalization(PhysicalMeaning.TotalEnergy, 0.1F);
            Coefficients = new ReadOnlyCollection<Normalization>(new Normalization[]
            {
                Frequency, Current, Voltage, ActivePower, ReactivePower, ApparentPower, Temperature, Cosine, Discrete,
                ActiveEnergy, ReactiveEnergy, TotalEnergy
            });
        }
        
        /// <summary>
        /// Returns the physical meaning of a value.
        /// </summary>
        public PhysicalMeaning PhysicalMeaning { get; private set; }
        
        /// <summary>
        /// Multiplier to normalize a value to MODBUS values.
        /// </summary>
        public float Multiplier { get; private set; }
        
        /// <summary>
        /// Divider to normalize a value to MODBUS values.
        /// </summary>
        public ushort Divider { get; private set; }
        
        /// <summary>
        /// Creates a new normalization with specified physical meaning and multiplier.
        /// </summary>
        /// <param name="physicalMeaning">
        /// Physical meaning for this normalization.
        /// </param>
        /// <param name="multiplier">
        /// Multiplier for this normalization.
        /// </param>
        public Normalization(PhysicalMeaning physicalMeaning, float multiplier)
        {
            this.PhysicalMeaning = physicalMeaning;
            this.Multiplier = multiplier;
            // 1/0.001F is not exactly 1000 in float, so the result is rounded before the cast. A
            // multiplier of 2 or more rounds to a divider of 0.
            this.Divider = (ushort)System.Math.Round(1F / multiplier);
        }
        
        /// <summary>
        /// Creates a new normalization with specified physical meaning and divider.
        /// </summary>
        /// <param name="physicalMeaning">
        /// Physical meaning for this normalization.
        /// </param>
        /// <param name="divider">
        /// Divider for this normalization.
        /// </param>
        public Normalization(PhysicalMeaning physicalMeaning, ushort divider)
        {
            this.PhysicalMeaning = physicalMeaning;
            this.Divider = divider;
            // A divider of 100 gives a multiplier of 0.01. A divider of 0 gives float infinity
            // rather than an exception.
            this.Multiplier = 1F / divider;
        }
    }
}
