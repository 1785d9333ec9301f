using System.Drawing;

namespace SolvoZa
{
    public static class EsColor
    {
        /// <summary>
        /// Сравнивает цвета по составляющим, без учёта имени цвета
        /// </summary>
        public static bool AreEqual(Color a, Color b)
        {
            return a.ToArgb() == b.ToArgb();
        }
    }
}
