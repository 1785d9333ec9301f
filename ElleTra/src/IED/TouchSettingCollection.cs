using System.Collections;
using System.Collections.Generic;
using SolvoZa;
using System;

namespace IED
{
    /// <summary>
    /// Класс информации о вкладке "Сигнализация" на устройстве "Тачскрин"
    /// </summary>
    public class TouchSettingCollection : IEnumerable
    {
        //Массив уставок
        TouchSetting[] settings;

        /// <summary>
        /// Множитель единицы
        /// </summary>
        public int Scale { get; private set; }

        /// <summary>
        /// Количество знаков после запятой
        /// </summary>
        public int Decimals { get; private set; }

        /// <summary>
        /// Имя группы
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Имя группы в кратком формате
        /// </summary>
        public string ShortName { get; private set; }

        /// <summary>
        /// Физический смысл значения
        /// </summary>
        public PhysicalMeaning PhysicalMeaning { get; private set; }

        /// <summary>
        /// Допустимый интервал значений
        /// </summary>
        public Range<double> AcceptableValuesRange { get; private set; }

        /// <summary>
        /// Количество ячеек
        /// </summary>
        public int Count => settings.Length;

        /// <summary>
        /// Индексатор ячеек
        /// </summary>
        /// <param name="index">Ячейка</param>
        public TouchSetting this[int index] => settings[index];

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        TouchSettingCollection()
        {
            // Always exactly five settings, so Count is always 5 and indices 0 to 4 are valid.
            settings = new TouchSetting[5];

            for (int i = 0; i < settings.Length; ++i)
            {
                settings[i] = new TouchSetting();
            }
        }

        /// <summary>
        /// Конструктор инициализации
        /// </summary>
        public TouchSettingCollection(string name, string shortName, 
            PhysicalMeaning physicalMeaning) : this()
        {
            Name = name;
            ShortName = shortName;

            PhysicalMeaning = physicalMeaning;

            var multiplier = 1.0F;

            // If several coefficients match, the last one wins. If none match, the multiplier
            // stays 1, giving Scale 1 and Decimals 0.
            foreach (var coefficient in Normalization.Coefficients)
            {
                if (coefficient.PhysicalMeaning == PhysicalMeaning)
                {
                    multiplier = coefficient.Multiplier;
                }
            }
            // For example, a multiplier of 0.01 gives Scale 100 and Decimals 2.
            Scale = (int) Math.Round(1 / multiplier);
            Decimals = (int) Math.Round(Math.Log10(Scale));

            switch (PhysicalMeaning)
            {
                case PhysicalMeaning.Voltage:
                case PhysicalMeaning.Current:
                    // The upper bound keeps value times Scale within int. For example, with Scale
                    // 100 the limit is 21474836.47.
                    AcceptableValuesRange = new Range<double>(0, (double) int.MaxValue / Scale);
                    break;
                case PhysicalMeaning.Frequency:
                    AcceptableValuesRange = new Range<double>(0, 100);
                    break;
                case PhysicalMeaning.Cosine:
                    AcceptableValuesRange = new Range<double>(-1, 1);
                    break;
                default:
                    // Symmetric int bounds divided by Scale, so a scaled value fits an int in
                    // either sign.
                    AcceptableValuesRange = new Range<double>((double) int.MinValue / Scale,
                        (double) int.MaxValue / Scale);
                    break;
            }
        }

        /// <summary>
        /// Возвращает имя группы
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Explicit and non-generic, so foreach over the collection yields object and each item
        /// must be cast to TouchSetting.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return settings.GetEnumerator();
        }
    }
}
