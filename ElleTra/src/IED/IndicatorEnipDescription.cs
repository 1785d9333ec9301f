/*
 * Describes one device entry for an indicator: its address, text, and voltage and current
 * coefficients. Entries are kept in a list created with a fixed capacity, and XmlInclude lets that
 * list hold the LED, touch and mimic subclasses during XML serialization. The Text setter replaces
 * characters from a shared map and cuts the result to TextLength. The coefficient setters store 1
 * in place of 0 whenever the address is non-zero.
 */
namespace IED
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using SolvoZa;

    [XmlInclude(typeof(LedEnipDecription))]
    [XmlInclude(typeof(TouchEnipDecription))]
    [XmlInclude(typeof(MimicEnipDecription))]
    public class IndicatorEnipDescriptionCollection : RestrictedList<IndicatorEnipDescription>
    {
        public IndicatorEnipDescriptionCollection(int capacity)
            : base(capacity)
        {
        }
    }

    public abstract class IndicatorEnipDescription
    {
        /// <summary>
        /// Static map shared by all instances, filled once by the static constructor.
        /// </summary>
        public static Dictionary<char, char> Replacements { get; private set; }

        protected ushort VoltageCoefficientProtected { get; set; }

        protected ushort CurrentCoefficientProtected { get; set; }

        protected string TextProtected { get; set; }

        public virtual ushort CurrentCoefficient
        {
            get
            {
                return CurrentCoefficientProtected;
            }
            set
            {
                // The check uses EnipAddress as it is at the time of the call, so a 0 set while
                // the address is still 0 stays 0 after the address changes.
                if (EnipAddress != 0 && value == 0)
                {
                    CurrentCoefficientProtected = 1;
                    return;
                }

                CurrentCoefficientProtected = value;
            }
        }

        public byte EnipAddress { get; set; }

        /// <summary>
        /// No limit by default; subclasses can override it to cut text shorter.
        /// </summary>
        public virtual int TextLength
        {
            get { return Int32.MaxValue; }
        }

        public virtual Dictionary<char, char> ReplacedCharacters
        {
            get
            {
                return Replacements;
            }
        }

        public virtual string Text
        {
            get
            {
                return TextProtected;
            }
            set
            {
                // With a TextLength of 8, "Ёлка новая" becomes "Елка нов". Null and empty values
                // are stored as they are.
                var correctedValue = ReplaceCharacters(value);
                if (String.IsNullOrEmpty(correctedValue) || correctedValue.Length <= TextLength)
                {
                    TextProtected = correctedValue;
                }
                else
                {
                    TextProtected = correctedValue.Substring(0, TextLength);
                }
            }
        }

        public virtual ushort VoltageCoefficient
        {
            get
            {
                return VoltageCoefficientProtected;
            }
            set
            {
                if (EnipAddress != 0 && value == 0)
                {
                    VoltageCoefficientProtected = 1;
                    return;
                }

                VoltageCoefficientProtected = value;
            }
        }

        static IndicatorEnipDescription()
        {
            Replacements = new Dictionary<char, char>();
            Replacements.Add('ё', 'е');
            Replacements.Add('Ё', 'Е');
        }

        /// <summary>
        /// Both coefficients start at 1, so a new entry never holds a zero coefficient.
        /// </summary>
        public IndicatorEnipDescription()
        {
            this.CurrentCoefficientProtected = 1;
            this.VoltageCoefficientProtected = 1;
        }

        protected virtual string ReplaceCharacters(string value)
        {
            // Null and empty strings are returned unchanged. Otherwise each map entry is applied
            // in turn.
            if (!String.IsNullOrEmpty(value))
            {
                foreach (var replacement in this.ReplacedCharacters)
                {
                    value = value.Replace(replacement.Key, replacement.Value);
                }
            }

            return value;
        }
    }
}
