/*
 * Decodes a byte array into a System.Drawing image. If the image uses a CMYK or YCCK colour space,
 * it is redrawn onto a 32-bit ARGB bitmap, so callers always get an image in an ARGB-based format.
 * ToImage decodes the stream, asks IsCmyk to classify the result, and returns either the decoded
 * image or the redrawn copy.
 */
namespace PartPreview;
internal static class ByteExt {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    
    public static System.Drawing.Image ToImage(this byte[] byteArrayIn) {
        System.Drawing.Image returnImage = null;
        System.IO.MemoryStream ms = new(byteArrayIn);
        returnImage = System.Drawing.Image.FromStream(ms);

        bool cmyk = IsCmyk(returnImage);

        if ( cmyk ) {
            // GDI+ converts the colours while it draws into the ARGB bitmap, and the destination
            // rectangle matches the source size, so no scaling happens.
            var newImage = new System.Drawing.Bitmap(returnImage.Width, returnImage.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newImage);
            g.DrawImage(returnImage, new System.Drawing.Rectangle(0, 0, newImage.Width, newImage.Height));
            // Once the copy is drawn, the decoded original is no longer needed, and the caller
            // owns only the returned bitmap.
            returnImage.Dispose();
            return newImage;
        }

        return returnImage;
    }
    
    private static bool IsCmyk(System.Drawing.Image image) {
        // A CMYK or YCCK flag is enough to trigger conversion, and the pixel format comparison
        // below is only a fallback.
        var flags = (System.Drawing.Imaging.ImageFlags)image.Flags;
        if ( flags.HasFlag(System.Drawing.Imaging.ImageFlags.ColorSpaceCmyk) || flags.HasFlag(System.Drawing.Imaging.ImageFlags.ColorSpaceYcck) ) {
            return true;
        }

        return image.PixelFormat == (System.Drawing.Imaging.PixelFormat)8207;
    }
}
