namespace IED.MimicDiagram
{
    public enum ElementSize
    {
        /// <summary>
        /// None and Small both equal 0, so they compare equal.
        /// </summary>
        None = 0,
        /// <summary>
        /// Маленький размер
        /// </summary>
        Small = 0,
        /// <summary>
        /// Средний размер
        /// </summary>
        Medium = 1 << 0,
        /// <summary>
        /// Большой размер
        /// </summary>
        Large = 1 << 1,
        /// <summary>
        /// 7 also sets bit 2; Medium | Large is only 3.
        /// </summary>
        All = 7
    }

}
