using System;
using System.Linq;

namespace SolvoZa
{
    /// <summary>
    /// Версия, упакованная в одно целое число: radices - основания частей
    /// версии от старшей к младшей (старшая часть не ограничена).
    /// </summary>
    public class EsVersion
    {
        private readonly int[] _radices;

        public int Value { get; private set; }

        public EsVersion(int value, params int[] radices)
        {
            Value = value;
            _radices = radices;
        }

        public static explicit operator uint(EsVersion version)
        {
            return (uint)version.Value;
        }

        public override string ToString()
        {
            var parts = new int[_radices.Length];
            int value = Value;
            for (int i = parts.Length - 1; i > 0; i--)
            {
                parts[i] = value % _radices[i];
                value /= _radices[i];
            }
            parts[0] = value;
            return string.Join(".", parts.Select(p => p.ToString()));
        }
    }
}
