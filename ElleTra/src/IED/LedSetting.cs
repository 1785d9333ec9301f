using System;

namespace IED
{
    /// <summary>
    /// Класс, описывающий уставку произвольного сигнала на светодиодном мультиметре.
    /// </summary>
    public class LedSetting : IComparable
    {
        /// <summary>
        /// Создает объект класса LedSetting.
        /// </summary>
        public LedSetting()
        {
        }

        /// <summary>
        /// Создает объект класса LedSetting.
        /// </summary>
        /// <param name="name">Обозначение уставки.</param>
        /// <param name="priority">Приоритет индикации.</param>
        public LedSetting(string name, ushort priority)
        {
            Name = name;
            Priority = priority;
        }

        /// <summary>
        /// Возвращает или задает нижнюю границу диапазона уставки.
        /// </summary>
        public float MinValue { get; set; }

        /// <summary>
        /// Возвращает или задает верхнюю границу диапазона уставки.
        /// </summary>
        public float MaxValue { get; set; }

        /// <summary>
        /// Возвращает или задает значение приоритета использования уставки при срабатывании
        /// сигнализации на Led-индикаторах.
        /// </summary>
        public ushort Priority { get; set; }

        /// <summary>
        /// Возвращает или задает название данной уставки.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Возвращает строковое представление текущего объекта.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// obj must be a non-null LedSetting, or the cast or member access throws.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            // Larger Priority sorts first: with this at 5 and obj at 2 the result is 2 - 5 = -3,
            // so this comes first. The ushort operands widen to int, so the difference cannot
            // overflow.
            return ((LedSetting)obj).Priority - this.Priority;
        }
    }
}
