namespace IED
{
    using System;

    /// <summary>
    /// Соотношение
    /// </summary>
    [Serializable]
    public class Resolution : IComparable<Resolution>
    {
        /// <summary>
        /// Базовое значение
        /// </summary>
        protected ushort BaseValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Название соотношения для вывода в интерфейс
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Значение соотношения
        /// </summary>
        public ushort Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Значение соотношения, нормализованное до базового значения
        /// </summary>
        public float Normalization
        {
            get;
            private set;
        }

        /// <summary>
        /// Создает новый объект класса <see cref="Resolution"/> с указанными соотношением, базовым значением и именем
        /// </summary>
        /// <param name="name">Имя соотношения</param>
        /// <param name="value">Значение соотношения</param>
        /// <param name="baseValue">Базовое значение соотношения (точность)</param>
        internal Resolution(string name, ushort value, ushort baseValue)
            : this(value, baseValue)
        {
            this.Name = name;
        }

        /// <summary>
        /// Создает новый объект класса <see cref="Resolution"/> с указанными соотношением и базовым значением
        /// </summary>
        /// <param name="value">Значение соотношения</param>
        /// <param name="baseValue">Базовое значение соотношения (точность)</param>
        internal Resolution(ushort value, ushort baseValue)
        {
            // Value is clamped to 1..1000, so 0 becomes 1. Name stays null when this constructor
            // is used alone. BaseValue sets the precision: CurrentResolution passes 1000 and
            // VoltageResolution passes 10.
            if (value <= 0)
                Value = 1;
            else if (value > 1000)
                Value = 1000;
            else
                Value = value;
            BaseValue = baseValue;
            UpdateNormalization();
        }

        /// <summary>
        /// Обновить значение нормализации
        /// </summary>
        private void UpdateNormalization()
        {
            // The ratio is rounded to 3 decimals. For example a current value of 5 gives 5/1000 =
            // 0.005, and a voltage value of 5 gives 5/10 = 0.5.
            this.Normalization = (float)Math.Round((double)this.Value / this.BaseValue, 3);
        }

        /// <summary>
        /// Восстановить состояние из двоичных данных
        /// </summary>
        /// <param name="data">Массив байтов</param>
        /// <param name="index">Смещение</param>
        public void RestoreFromBinaryData(byte[] data, int index)
        {
            // Reads Value through the non-Modbus path, in platform byte order.
            RestoreFromBinaryData(data, index, false);
        }

        /// <summary>
        /// Восстановить состояние из двоичных данных
        /// </summary>
        /// <param name="data">Массив байтов</param>
        /// <param name="index">Смещение</param>
        public void RestoreFromBinaryData(byte[] data, int index, bool modbus)
        {
            // Both branches read 2 bytes at index; only the converter differs.
            if (!modbus)
            {
                this.Value = BitConverter.ToUInt16(data, index);
                index += 2;
            }
            else
            {
                this.Value = Es.Devices.Common.Protocols.Modbus.ModbusBitConverter.ToUInt16(data, index);
                index += 2;
            }
            // This is the same 1..1000 clamp as in the constructor. It runs after reading, so
            // out-of-range stored values never reach Normalization.
            this.Value = Math.Min(Math.Max(this.Value, (ushort)1), (ushort)1000);
            UpdateNormalization();
        }

        /// <summary>
        /// The ushort operands are widened to int, so the difference cannot overflow, and after
        /// clamping it lies within -999..999. other must not be null.
        /// </summary>
        public int CompareTo(Resolution other)
        {
            return this.Value - other.Value;
        }

        /// <summary>
        /// Equals and GetHashCode keep reference identity, while == and != compare Value only.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Two nulls are equal; null and a non-null instance are not.
        /// </summary>
        public static bool operator ==(Resolution r1, Resolution r2)
        {
            if ((object)r1 == null)
            {
                return (object)r2 == null;
            }

            if ((object)r2 == null)
            {
                return false;
            }

            return r1.Value == r2.Value;
        }

        public static bool operator !=(Resolution r1, Resolution r2)
        {
            return !(r1 == r2);
        }

        /// <summary>
        /// A null Resolution never equals any number.
        /// </summary>
        public static bool operator ==(Resolution r1, ushort r2)
        {
            if ((object)r1 == null)
            {
                return false;
            }

            return r1.Value == r2;
        }

        public static bool operator !=(Resolution r1, ushort r2)
        {
            return !(r1 == r2);
        }
    }

    /// <summary>
    /// Токовое соотношение
    /// </summary>
    [Serializable]
    public class CurrentResolution : Resolution
    {
        /// <summary>
        /// Базовое значение соотношения (точность)
        /// </summary>
        internal const int CurrentBaseValue = 1000;

        /// <summary>
        /// Создает новый объект класса <see cref="CurrentResolution"/> с указанным соотношением
        /// </summary>
        /// <param name="value">Значение соотношения</param>
        internal CurrentResolution(ushort value)
            : base(value, CurrentBaseValue)
        {
        }

        /// <summary>
        /// Создает новый объект класса <see cref="CurrentResolution"/> с указанными соотношением и именем
        /// </summary>
        /// <param name="name">Имя соотношения</param>
        /// <param name="value">Значение соотношения</param>
        internal CurrentResolution(string name, ushort value)
            : base(name, value, CurrentBaseValue)
        {
        }
    }

    /// <summary>
    /// Обмоточное соотношение
    /// </summary>
    [Serializable]
    public class VoltageResolution : Resolution
    {
        /// <summary>
        /// Базовое значение соотношения (точность)
        /// </summary>
        internal const int VoltageBaseValue = 10;

        /// <summary>
        /// Создает новый объект класса <see cref="VoltageResolution"/> с указанным соотношением
        /// </summary>
        /// <param name="value">Значение соотношения</param>
        internal VoltageResolution(ushort value)
            : base(value, VoltageBaseValue)
        {
        }

        /// <summary>
        /// Создает новый объект класса <see cref="VoltageResolution"/> с указанными соотношением и именем
        /// </summary>
        /// <param name="name">Имя соотношения</param>
        /// <param name="value">Значение соотношения</param>
        internal VoltageResolution(string name, ushort value)
            : base(name, value, VoltageBaseValue)
        {
        }
    }
}
