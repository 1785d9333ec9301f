namespace IED
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;

    /// <summary>
    /// Соотношение токовой и обмоточной характеристики Энип до и после преобразования
    /// </summary>
    [Serializable]
    public class EnipResolution
    {

        /// <summary>
        /// Доступные в приборе соотношения
        /// </summary>
        public static ReadOnlyCollection<EnipResolution> Resolutions
        {
            get;
            private set;
        }

        /// <summary>
        /// Доступные токовые соотношения
        /// </summary>
        public static ReadOnlyCollection<CurrentResolution> CurrentResolutions
        {
            get;
            private set;
        }

        /// <summary>
        /// Доступные обмоточные соотношения
        /// </summary>
        public static ReadOnlyCollection<VoltageResolution> VoltageResolutions
        {
            get;
            private set;
        }

        /// <summary>
        /// Builds the built-in resolution tables once per process.
        /// </summary>
        static EnipResolution()
        {

            CurrentResolutions = new ReadOnlyCollection<CurrentResolution>(new[] 
            {
                new CurrentResolution("5", 1000),
                new CurrentResolution("1", 200),
            });

            VoltageResolutions = new ReadOnlyCollection<VoltageResolution>(new[] 
            {
                new VoltageResolution("57,7", 10), 
                new VoltageResolution("220",  40)
            });

            // Resolutions is the cross product with current outer and voltage inner. The order is
            // 5;57,7 then 5;220 then 1;57,7 then 1;220, and IndexOf results depend on this order.
            List<EnipResolution> enipResolutions = new List<EnipResolution>();

            foreach (var current in CurrentResolutions)
            {
                foreach (var voltage in VoltageResolutions)
                {
                    enipResolutions.Add(new EnipResolution(current, voltage));
                }
            }

            Resolutions = new ReadOnlyCollection<EnipResolution>(enipResolutions);
        }

        /// <summary>
        /// Индекс соотношения в списке <see cref="CurrentResolutions"/>
        /// </summary>
        /// <param name="resolution"></param>
        /// <returns></returns>
        public static int IndexOf(CurrentResolution resolution)
        {
            // Matches by Value only; names are ignored. Returns -1 when no value matches. A null
            // argument throws.
            for (int i = 0; i < CurrentResolutions.Count; i++)
            {
                if (resolution.Value == CurrentResolutions[i].Value)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Индекс соотношения в списке <see cref="VoltageResolutions"/>
        /// </summary>
        /// <param name="resolution"></param>
        /// <returns></returns>
        public static int IndexOf(VoltageResolution resolution)
        {
            for (int i = 0; i < VoltageResolutions.Count; i++)
            {
                if (resolution.Value == VoltageResolutions[i].Value)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Индекс соотношения в списке <see cref="Resolutions"/>
        /// </summary>
        /// <param name="resolution"></param>
        /// <returns></returns>
        public static int IndexOf(EnipResolution resolution)
        {
            // Both Current.Value and Voltage.Value must match the same entry.
            for (int i = 0; i < Resolutions.Count; i++)
            {
                if (resolution.Current.Value == Resolutions[i].Current.Value &&
                    resolution.Voltage.Value == Resolutions[i].Voltage.Value)
                {
                    return i;
                }
            }

            return -1;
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
        /// Токовое соотношение
        /// </summary>
        public CurrentResolution Current
        {
            get;
            private set;
        }

        /// <summary>
        /// Обмоточное соотношение
        /// </summary>
        public VoltageResolution Voltage
        {
            get;
            private set;
        }

        /// <summary>
        /// Создает новое соотношение с указанными значениями и без имени
        /// </summary>
        /// <param name="current">Токовое соотношение</param>
        /// <param name="voltage">Обмоточное соотношение</param>
        public EnipResolution(ushort current, ushort voltage)
        {
            Current = new CurrentResolution(current);
            Voltage = new VoltageResolution(voltage);
        }

        /// <summary>
        /// Создает новое соотношение на основе токового и обмоточного соотношений
        /// </summary>
        /// <param name="current">Токовое соотношение</param>
        /// <param name="voltage">Обмоточное соотношение</param>
        public EnipResolution(CurrentResolution current, VoltageResolution voltage)
        {
            // Name is set only when both parts have a non-empty name, for example "5; 57,7".
            // Otherwise it stays null.
            if (!string.IsNullOrEmpty(current.Name) &&
                !string.IsNullOrEmpty(voltage.Name))
            {
                Name = current.Name + "; " + voltage.Name;
            }

            Current = current;
            Voltage = voltage;
        }

        /// <summary>
        /// Восстановить состояние из двоичных данных
        /// </summary>
        /// <param name="data">Массив байтов</param>
        /// <param name="index">Смещение</param>
        public void RestoreFromBinaryData(byte[] data, int index)
        {
            RestoreFromBinaryData(data, index, false);
        }

        /// <summary>
        /// Восстановить состояние из двоичных данных
        /// </summary>
        /// <param name="data">Массив байтов</param>
        /// <param name="index">Смещение</param>
        public void RestoreFromBinaryData(byte[] data, int index, bool modbus)
        {
            // Current is read at index and Voltage at index + 2. The index increments stay local,
            // so the caller must advance by 4 itself.
            Current.RestoreFromBinaryData(data, index, modbus);
            index += 2;
            Voltage.RestoreFromBinaryData(data, index, modbus);
            index += 2;
        }

        /// <summary>
        /// Создать байтовое представление объекта
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            // Layout: current in bytes 0–1 and voltage in bytes 2–3. Both use BitConverter's host
            // byte order, and there is no modbus variant here.
            byte[] bytes = new byte[4];

            BitConverter.GetBytes(Current.Value).CopyTo(bytes, 0);
            BitConverter.GetBytes(Voltage.Value).CopyTo(bytes, 2);

            return bytes;
        }

        public EnipResolution Clone()
        {
            // Builds new Current and Voltage objects from the values, so the clone shares no
            // instances with the source.
            return new EnipResolution(new CurrentResolution(Current.Value), new VoltageResolution(Voltage.Value));
        }

        public override bool Equals(object obj)
        {
            // Equals and GetHashCode stay reference-based while == compares the parts. Collections
            // that use Equals therefore treat two equal-valued instances as different.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(EnipResolution r1, EnipResolution r2)
        {
            // Both null gives true and exactly one null gives false. The object casts keep these
            // checks from calling this operator again.
            if ((object)r1 == null)
            {
                return (object)r2 == null;
            }

            if ((object)r2 == null)
            {
                return false;
            }

            // Delegates to the component types' operators.
            if (r1.Current != r2.Current)
            {
                return false;
            }

            return r1.Voltage == r2.Voltage;
        }

        public static bool operator !=(EnipResolution r1, EnipResolution r2)
        {
            return !(r1 == r2);
        }
    }
}
