using SolvoZa;

namespace IED
{
    /// <summary>
    /// Уставка "Тачскрина"
    /// </summary>
    public class TouchSetting
    {
        /// <summary>
        ///  Флаг разрешения сигнализации
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Флаг расширенного описания сообщения
        /// </summary>
        public bool Emergency { get; set; }

        /// <summary>
        /// Значение параметра сигнализации
        /// </summary>
        public float Value { get; set; }

        /// <summary>
        /// Значение гистерезиса
        /// </summary>
        public float Hysteresis { get; set; }

        /// <summary>
        /// Способ генерации сообщения
        /// </summary>
        public TouchSettingTrigger Trigger { get; set; }

        /// <summary>
        /// Цвет сообщения сигнализации
        /// </summary>
        public ColorRgb565f Color { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TouchSetting()
        {
            // Color must be non-null, because the bit word reads and writes its Flashing flag.
            Color = new ColorRgb565f();
            Trigger = TouchSettingTrigger.Raise;
        }

        /// <summary>
        /// Возвращает второй регистр конфигурации
        /// </summary>
        public ushort GetBitSettings() =>
            (ushort)((Enabled ? 1 : 0) | ((Emergency ? 1 : 0) << 1) |
            ((Color.Flashing ? 1 : 0) << 2) | (((int) Trigger & 0x01) << 3));

        /// <summary>
        /// Bit layout: bit 0 Enabled, bit 1 Emergency, bit 2 flashing colour, bit 3 trigger. Higher
        /// bits are ignored.
        /// </summary>
        public void SetBitSettings(ushort value)
        {
            Enabled = (value & 0x01) == 0x01;
            Emergency = (value & 0x02) == 0x02;
            Color.Flashing = (value & 0x04) == 0x04;
            // Bit 3 set means Raise. GetBitSettings writes bit 0 of the Trigger value, so a round
            // trip holds only while Raise has that bit set and Lower has it clear.
            Trigger = (value & 0x08) == 0x08 
                ? TouchSettingTrigger.Raise : TouchSettingTrigger.Lower;
        }
    }
}
