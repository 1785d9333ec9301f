/*
 * One ENIP entry of the seven-segment indicator, with text limited to 19 characters and its own
 * copy of the base replacement-character map.
 */
namespace IED
{
    using System.Collections.Generic;

    /// <summary>
    /// ЭНИП.
    /// </summary>
    public class SevenEnipDescription : IndicatorEnipDescription
    {
        public const int MaximumTextLength = 19;

        public static Dictionary<char, char> SevenReplacements
        {
            get;
            private set;
        }

        public override Dictionary<char, char> ReplacedCharacters
        {
            get
            {
                return SevenReplacements;
            }
        }

        public override int TextLength
        {
            get
            {
                return MaximumTextLength;
            }
        }

        /// <summary>
        /// The Dictionary copy constructor gives the Seven map its own entries, so later edits to
        /// SevenReplacements do not change the base Replacements.
        /// </summary>
        static SevenEnipDescription()
        {
            SevenReplacements = new Dictionary<char, char>(Replacements);
        }

        public SevenEnipDescription()
        {
        }

        public SevenEnipDescription(byte enipAddress, string text)
        {
            this.EnipAddress = enipAddress;
            this.Text = text;
        }
    }
}
