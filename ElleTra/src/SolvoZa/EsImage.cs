using System.Drawing;

namespace SolvoZa
{
    /// <summary>
    /// Изображение для индикатора: ширина, высота и строки по 1 биту на точку
    /// (1 - тёмная точка), каждая строка дополнена до целого байта.
    /// </summary>
    public static class EsImage
    {
        public static int GetByteCount(Image image)
        {
            return 2 + image.Height * ((image.Width + 7) / 8);
        }

        public static byte[] GetBytes(Bitmap image)
        {
            var bytes = new byte[GetByteCount(image)];
            bytes[0] = (byte)image.Width;
            bytes[1] = (byte)image.Height;
            int stride = (image.Width + 7) / 8;
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    Color color = image.GetPixel(x, y);
                    if (color.A > 127 && color.GetBrightness() < 0.5f)
                        bytes[2 + y * stride + x / 8] |= (byte)(0x80 >> (x % 8));
                }
            return bytes;
        }
    }
}
