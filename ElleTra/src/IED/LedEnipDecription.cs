using System;
using System.Linq;

namespace IED
{
    /// <summary>
    /// Enip presentation of transformer coefficients for LED digital transformers
    /// </summary>
    public class LedEnipDecription : IndicatorEnipDescription
    {
        private const ushort LargestFourDigitNumber = 9999;

        private ushort _bayNumber;
        public ushort BayNumber
        {
            // Only four digits are displayed anywhere, TELRETOR firmware enforces 4-digit limit
            get => _bayNumber;
            // Values above 9999 are stored as 9999 (e.g. 12345 becomes 9999); smaller values are
            // kept unchanged.
            set => _bayNumber = Math.Min(value, LargestFourDigitNumber);
        }

        /// <summary>
        /// The zero-to-1 substitution checks BayNumber and EnipAddress at the moment of assignment,
        /// so a zero stored earlier stays zero if they become nonzero later.
        /// </summary>
        public override ushort VoltageCoefficient
        {
            get => VoltageCoefficientProtected;
            set
            {
                // If the bay number AND the address are nonzero, we want to display at least 0.001, which is what
                // a coefficient of 1 means
                if (BayNumber != 0 && EnipAddress != 0 && value == 0)
                {
                    VoltageCoefficientProtected = 1;
                    return;
                }
                VoltageCoefficientProtected = value;
            }
        }

        /// <summary>
        /// Same rule as VoltageCoefficient: zero becomes 1 only when BayNumber and EnipAddress are
        /// both already nonzero.
        /// </summary>
        public override ushort CurrentCoefficient
        {
            get => CurrentCoefficientProtected;
            set
            {
                // If the bay number AND the address are nonzero, we want to display at least 0.001, which is what
                // a coefficient of 1 means
                if (BayNumber != 0 && EnipAddress != 0 && value == 0)
                {
                    CurrentCoefficientProtected = 1;
                    return;
                }
                CurrentCoefficientProtected = value;
            }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public LedEnipDecription()
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="enipAddress">Enip-номер присоединения.</param>
        /// <param name="bayNumber">Номер присоединения.</param>
        public LedEnipDecription(byte enipAddress, ushort bayNumber)
        {
            BayNumber = bayNumber;
            EnipAddress = enipAddress;
        }
    }
}
