using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Mitavan.Lib.Images
{
    /// <summary>
    /// Images to and from Base64 text (PNG), and an icon recoloured to one colour keeping its alpha.
    /// </summary>
    public static class ImageUtil
    {
        public static Bitmap Base64ToBmp(string base64)
        {
            return Base64ToImage(base64) is Image img ? new Bitmap(img) : null;
        }

        public static Image Base64ToImage(string base64)
        {
            if (string.IsNullOrWhiteSpace(base64)) return null;
            try
            {
                int comma = base64.IndexOf(',');
                if (base64.StartsWith("data:") && comma > 0) base64 = base64.Substring(comma + 1);
                using (var ms = new MemoryStream(Convert.FromBase64String(base64)))
                using (var img = Image.FromStream(ms))
                    return new Bitmap(img);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string BitmapToBase64(Bitmap bitmap) => ImageToBase64(bitmap);

        public static string ImageToBase64(Image image)
        {
            if (image == null) return null;
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static Bitmap RecolorIcon(Bitmap source, Color color)
        {
            var result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
            for (int y = 0; y < source.Height; y++)
                for (int x = 0; x < source.Width; x++)
                    result.SetPixel(x, y, Color.FromArgb(source.GetPixel(x, y).A, color.R, color.G, color.B));
            return result;
        }
    }

    /// <summary>
    /// Opens a material or swatch image. Images are read as they are stored; no decoding of protected files is done here.
    /// </summary>
    public class ImageCrypto
    {
        public Image Decrypt(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            try
            {
                using (var ms = new MemoryStream(File.ReadAllBytes(path)))
                using (var img = Image.FromStream(ms))
                    return new Bitmap(img);
            }
            catch (Exception ex)
            {
                // an encrypted material: its scheme is not in the code, so it cannot be read; the caller reports the failed material
                throw new InvalidDataException("The image cannot be read: " + path, ex);
            }
        }
    }
}
