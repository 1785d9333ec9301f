/*
 * Holds the string objects from a Modbus read-device-identification reply. Slot i of the internal
 * array holds object id StartingObjectId + i, and the indexer takes object ids, not slots. The
 * subclasses fix the id range and expose the objects as named properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Es.Devices.Common.Protocols.Modbus
{
    public class ModbusDeviceId : IEnumerable<string>
    {
        private string[] _values;
        
        public int StartingObjectId { get; private set; }

        public int ObjectCount
        {
            get { return _values.Length; }
        }

        /// <summary>
        /// Example: in a ModbusDeviceIdRegular (start 3, count 4), id 5 maps to slot 2, and id 2 or
        /// id 7 throws ArgumentException.
        /// </summary>
        public string this[byte id]
        {
            get
            {
                var index = GetIndex(id);
                return _values[index];
            }
            set
            {
                var index = GetIndex(id);
                _values[index] = value; 
            }
        }

        public ModbusDeviceId(int count, int startingObjectId)
        {
            // Only the starting id is range-checked. A negative count fails when the array is
            // created.
            if (startingObjectId < 0 || startingObjectId >= 255)
            {
                throw new ArgumentOutOfRangeException();
            }
            _values = new string[count];
            StartingObjectId = startingObjectId;
        }

        /// <summary>
        /// Only the counts have to match. The starting ids are not compared, so values are taken by
        /// position. The array reference is assigned, not copied, so both objects then share the
        /// same storage.
        /// </summary>
        protected void SetValuesFrom(ModbusDeviceId deviceId)
        {
            if (deviceId.ObjectCount != ObjectCount)
            {
                throw new ArgumentException();
            }
            _values = deviceId._values;
        }

        private int GetIndex(byte id)
        {
            var index = id - StartingObjectId;
            if (index < 0 || index >= _values.Length) { throw new ArgumentException(); }
            return index;
        }

        public IEnumerator<string> GetEnumerator()
        {
            return ((IEnumerable<string>)_values).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _values.GetEnumerator();
        }
    }

    /// <summary>
    /// Object ids 0 to 2.
    /// </summary>
    public class ModbusDeviceIdBasic : ModbusDeviceId
    {
        public string VendorName
        {
            get { return this[0]; }
            set { this[0] = value; }
        }

        public string ProductCode
        {
            get { return this[1]; }
            set { this[1] = value; }
        }

        public string MajorMinorRevision
        {
            get { return this[2]; }
            set { this[2] = value; }
        }

        public ModbusDeviceIdBasic() : base(3, 0)
        {
        }

        /// <summary>
        /// Reuses the values of any three-object id by position, including the shared array.
        /// </summary>
        public static ModbusDeviceIdBasic From(ModbusDeviceId deviceId)
        {
            var basic = new ModbusDeviceIdBasic();
            basic.SetValuesFrom(deviceId);
            return basic;
        }
    }

    /// <summary>
    /// Object ids 3 to 6.
    /// </summary>
    public class ModbusDeviceIdRegular : ModbusDeviceId
    {
        public string VendorUrl
        {
            get { return this[3]; }
            set { this[3] = value; }
        }

        public string ProductName
        {
            get { return this[4]; }
            set { this[4] = value; }
        }

        public string ModelName
        {
            get { return this[5]; }
            set { this[5] = value; }
        }

        public string UserApplicationName
        {
            get { return this[6]; }
            set { this[6] = value; }
        }

        public ModbusDeviceIdRegular() : base(4, 3)
        {
        }
    }
}
