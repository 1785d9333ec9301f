/*
 * Configures the indicator description for the mimic display: text is capped at 19 characters and
 * replacements use this class's own copy of the base table.
 */
using System.Collections.Generic;

namespace IED
{
    public class MimicEnipDecription : IndicatorEnipDescription
    {
        #region Properties

        public const int MaximumTextLength = 19;

        public static Dictionary<char, char> MimicReplacements { get; private set; }

        public override Dictionary<char, char> ReplacedCharacters => MimicReplacements;

        public override int TextLength => MaximumTextLength;

        #endregion

        #region Constructors

        static MimicEnipDecription()
        {
            // The dictionary copy constructor copies the entries, so later edits to
            // MimicReplacements leave the base Replacements table unchanged.
            MimicReplacements = new Dictionary<char, char>(Replacements);
        }

        public MimicEnipDecription()
        {
        }

        public MimicEnipDecription(byte enipAddress, string text)
        {
            EnipAddress = enipAddress;
            // Sets the inherited address and text of the description.
            Text = text;
        }
        #endregion
    }
}
