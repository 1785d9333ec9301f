/*
 * Holds a unit type code and an order code. SevenConfiguration keeps eight of them and resets Type
 * above 6 and Order above 3 to 0.
 */
namespace IED
{
    using System;

    /// <summary>
    /// Параметры Единиц Измерения
    /// </summary>
    public class ENMVUnits
    {
        public byte Type { get; set; }
        public byte Order { get; set; }

        public override string ToString()
        {
            return $"Type: [{Type}] Order: [{Order}]";
        }
    }
}
