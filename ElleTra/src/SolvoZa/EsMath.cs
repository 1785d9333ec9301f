using System;

namespace SolvoZa
{
    public static class EsMath
    {
        /// <summary>
        /// Округляет значение до ближайшего кратного interval
        /// </summary>
        public static int RoundOff(int value, int interval)
        {
            return (int)Math.Round((double)value / interval, MidpointRounding.AwayFromZero) * interval;
        }
    }
}
