using System;

namespace IED
{
    /// <summary>
    /// Protocol choices offered for the indicator. ProtocolType below covers only FT3 and Modbus.
    /// </summary>
    public enum IndicatorProtocolType
    {
        FT3,
        Modbus,
        TouchPeriodicalModbus,
        PeriodicalModbus
    }

    public enum ProtocolType
    {
        FT3,
        Modbus
    }

    /// <summary>
    /// Values are fixed codes, not positions. Any model without its own case in EnipIndicator or
    /// GetConfiguration falls into the LedConfiguration branch.
    /// </summary>
    public enum IndicatorModel
    {
        /// <summary>Базовый ПКИ</summary>
        BasePQI = 11,
        /// <summary>Базовый Вольтметр</summary>
        BaseU = 21,
        /// <summary>Полный (Мульти)</summary>
        Full = 31,
        /// <summary>Базовый ПКИ2</summary>
        BasePQI2 = 12,
        /// <summary>Базовый Вольтметр2</summary>
        BaseU2 = 22,
        /// <summary>Полный (Мульти)2</summary>
        Full2 = 32,
        /// <summary>Базовый ПКИ3</summary>
        BasePQI3 = 13,
        /// <summary>Базовый Вольтметр3</summary>
        BaseU3 = 23,
        /// <summary>Полный (Мульти)3</summary>
        Full3 = 33,
        /// <summary>Мнемосхема</summary>
        Mimic = 42,
        /// <summary>Touch</summary>
        Touch = 52,
        /// <summary>Контакты</summary>
        Seven = 71
    }

    /// <summary>Разновидности поведения индикатора по части вывода количества знаков после запятой
    ///<para/>*** если индикатор имеет нестандартное поведение, то количество знаков после запятой
    ///<para/>определяется не из настроек, а из загружаемых таблиц отображения</summary>
    public enum IndicatorDecimals : ushort
    {
        /// <summary>автоматическое определение количества знаков после запятой
        /// о конкретным значением</summary>
        Auto = 0,
        /// <summary>всегда не показывать дробной части числа</summary>
        Zero = 1,
        /// <summary>всегда показывать 1 знак после запятой</summary>
        One = 2,
        /// <summary>всегда показывать 2 знака после запятой</summary>
        Two = 3,
        /// <summary>всегда показывать 3 знака после запятой</summary>
        Three = 4
    }

    /// <summary>Разновидности поведения индикатора по части отображения приставок в отображаемых значениях</summary>
    public enum IndicatorScale : ushort
    {
        /// <summary>определяется автоматически</summary>
        Auto = 0,
        /// <summary>никогда не отображсать приставки</summary>
        NotScaled = 1,
        /// <summary>всегда отображать 'к' для множителя в 1000 раз</summary>
        Kilo = 2,
        /// <summary>всегда отображать 'м' для множителя в 1000000 раз</summary>
        Mega = 3
    }

    /// <summary>
    /// Low bits are categories, and the high byte adds a subtype, so ActivePower = 0x01000008.
    /// Subtype 3 contains the bits of subtypes 1 and 2. ApparentPower.HasFlag(ActivePower) is
    /// therefore true, so compare subtypes with ==.
    /// </summary>
    [Flags]
    public enum PhysicalMeaning : uint
    {
        None = 0,
        Frequency = 0x00000001,
        Current = 0x00000002,
        Voltage = 0x00000004,
        Power = 0x00000008,
        ActivePower = 0x01000000 + Power,
        ReactivePower = 0x02000000 + Power,
        ApparentPower = 0x03000000 + Power,
        Energy = 0x00000010,
        ActiveEnergy = 0x01000000 + Energy,
        ReactiveEnergy = 0x02000000 + Energy,
        TotalEnergy = 0x03000000 + Energy,
        Angle = 0x00000020,
        Temperature = 0x00000040,
        Cosine = 0x00000080,
        TimeStamp = 0x00000100,
        TimeStampWMilliseconds = 0x01000000 + TimeStamp,
        Discrete = 0x00000200
    }

    /// <summary>
    /// Items up to Hz take values 0–28 by position, so inserting an item renumbers everything after
    /// it. Empty is pinned at 255.
    /// </summary>
    public enum MeasurementsLabelOnMimicDisplayItems
    {
        Ua,
        Ub,
        Uc,
        U,
        Uab,
        Ubc,
        Uca,
        UL,
        Ia,
        Ib,
        Ic,
        I,
        Pa,
        Pb,
        Pc,
        P,
        Qa,
        Qb,
        Qc,
        Q,
        Sa,
        Sb,
        Sc,
        S,
        Cosa,
        Cosb,
        Cosc,
        Cos,
        Hz,
        Empty = 255
    }


    /// <summary>
    /// Перечисление возможных состояний подключения
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// Подключение недоступно.
        /// </summary>
        NotAvailable,
        /// <summary>
        /// Установка связи.
        /// </summary>
        Connecting,
        /// <summary>
        /// Связь установлена.
        /// </summary>
        Connected
    }

    /// <summary>
    /// Перечисление возможных типов подключения
    /// </summary>
    public enum ConnectionType
    {
            Serial,
            Lan
    }
}
