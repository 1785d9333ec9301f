using System.Collections.Generic;

namespace IED
{
    /// <summary>
    /// Описание ЭНИП
    /// </summary>
    public class TouchEnipDecription : IndicatorEnipDescription
    {
        /// <summary>
        /// Максимальный размер описания ЭНИП
        /// </summary>
        public const int MaximumTextLength = 32;

        /// <summary>
        /// Словарь замен символов в тексте конфигурации
        /// </summary>
        public static Dictionary<char, char> TouchReplacements { get; private set; }

        /// <summary>
        /// Словарь недопустимых символов
        /// </summary>
        public override Dictionary<char, char> ReplacedCharacters => TouchReplacements;

        /// <summary>
        /// Длина текста
        /// </summary>
        public override int TextLength => MaximumTextLength;

        /// <summary>
        /// Builds the touchscreen replacement table once per type. Dictionary.Add throws on a
        /// duplicate key, so if the inherited Replacements already holds '№', type initialization
        /// fails.
        /// </summary>
        static TouchEnipDecription()
        {
            // The base Replacements table is copied so that adding '№' here does not change the
            // table used by other descriptions.
            TouchReplacements = new Dictionary<char, char>(Replacements);
            TouchReplacements.Add('№', 'N');
        }

        /// <summary>
        /// Конструктор по умолчанию, требуемый сериализатору
        /// </summary>
        public TouchEnipDecription()
        {
        }

        /// <summary>
        /// Конструктор инициализации
        /// </summary>
        /// <param name="enipAddress">Адрес ЭНИП</param>
        /// <param name="text">Содержимое</param>
        public TouchEnipDecription(byte enipAddress, string text)
        {
            EnipAddress = enipAddress;
            Text = text;
        }
    }
}
