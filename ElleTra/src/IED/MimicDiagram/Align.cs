/*
 * Declares three alignment values; Left, being zero, is the default.
 */
namespace IED.MimicDiagram
{
    /// <summary>
    /// Выравнивание
    /// </summary>
    public enum Align
    {
        Left,
        Center,
        Right
    }
}
