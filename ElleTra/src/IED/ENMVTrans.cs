/*
 * Holds two two-byte coefficient pairs for one transformer mimic. SevenConfiguration stores eight
 * of them and writes each as four bytes, element 1 first.
 */
namespace IED
{
    /// <summary>
    /// Параметры коэффициентов для мнемосхем трансформаторов
    /// </summary>
    public class ENMVTrans
    {
        public byte[] MaxLevel { get; set; } = new byte[2];
        public byte[] AddLevel { get; set; } = new byte[2];

        public override string ToString()
        {
            return $"MaxLevel: [{MaxLevel[0]},{MaxLevel[1]}] AddLevel: [{AddLevel[0]},{AddLevel[1]}]";
        }
    }
}
