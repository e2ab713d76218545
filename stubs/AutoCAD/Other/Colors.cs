// Stand-in of the AutoCAD .NET API (Autodesk.AutoCAD.Colors), written from the parts' calls:
// colours by layer/block/ACI/RGB with the ACI palette.
using System;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod : byte { ByLayer = 0xC0, ByBlock = 0xC1, ByColor = 0xC2, ByAci = 0xC3, ByPen = 0xC4, Foreground = 0xC5, LayerOff = 0xC6, LayerFrozen = 0xC7, None = 0xC8 }

    public sealed class Color
    {
        public ColorMethod ColorMethod { get; }
        readonly short index;
        readonly byte r, g, b;
        Color(ColorMethod m, short i, byte red, byte green, byte blue) { ColorMethod = m; index = i; r = red; g = green; b = blue; }
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            if (colorIndex == 256 || colorMethod == ColorMethod.ByLayer) return new Color(ColorMethod.ByLayer, 256, 0, 0, 0);
            if (colorIndex == 0 || colorMethod == ColorMethod.ByBlock) return new Color(ColorMethod.ByBlock, 0, 0, 0, 0);
            if (colorIndex < 0 || colorIndex > 256) throw new Runtime.Exception(Runtime.ErrorStatus.ValueOutOfRange);
            int rgb = EntityColor.LookUpRgb((byte)colorIndex);
            return new Color(colorMethod, colorIndex, (byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);
        }
        public static Color FromRgb(byte red, byte green, byte blue) => new Color(ColorMethod.ByColor, -1, red, green, blue);
        public static Color FromColor(System.Drawing.Color c) => FromRgb(c.R, c.G, c.B);
        public static Color FromEntityColor(EntityColor c) => c.IsByAci ? FromColorIndex(ColorMethod.ByAci, c.ColorIndex) : FromRgb(c.Red, c.Green, c.Blue);
        public short ColorIndex => ColorMethod == ColorMethod.ByColor ? (short)EntityColor.LookUpAci(r, g, b) : index;
        public byte Red => r;
        public byte Green => g;
        public byte Blue => b;
        public bool IsByAci => ColorMethod == ColorMethod.ByAci;
        public bool IsByLayer => ColorMethod == ColorMethod.ByLayer;
        public bool IsByBlock => ColorMethod == ColorMethod.ByBlock;
        public bool IsByColor => ColorMethod == ColorMethod.ByColor;
        public bool IsForeground => ColorMethod == ColorMethod.ByAci && index == 7;
        public bool HasColorName => false;
        public string ColorName => "";
        public string BookName => "";
        public string ColorNameForDisplay => ToString();
        public EntityColor EntityColor => IsByColor ? new EntityColor(r, g, b) : new EntityColor(ColorMethod, ColorIndex);
        public System.Drawing.Color ColorValue =>
            IsByLayer || IsByBlock ? System.Drawing.Color.FromArgb(255, 255, 255) : System.Drawing.Color.FromArgb(r, g, b);
        public override string ToString()
        {
            if (IsByLayer) return "BYLAYER";
            if (IsByBlock) return "BYBLOCK";
            if (IsByColor) return r + "," + g + "," + b;
            return index.ToString();
        }
        public override bool Equals(object o) => o is Color c && c.ColorMethod == ColorMethod && c.index == index && c.r == r && c.g == g && c.b == b;
        public override int GetHashCode() => ((int)ColorMethod << 24) ^ index ^ (r << 16) ^ (g << 8) ^ b;
        public static bool operator ==(Color a, Color b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        public static bool operator !=(Color a, Color b) => !(a == b);
    }

    public struct EntityColor
    {
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public EntityColor(byte red, byte green, byte blue) { ColorMethod = ColorMethod.ByColor; ColorIndex = -1; Red = red; Green = green; Blue = blue; }
        public EntityColor(ColorMethod method, short index)
        {
            ColorMethod = method; ColorIndex = index;
            int rgb = index > 0 && index < 256 ? LookUpRgb((byte)index) : 0;
            Red = (byte)(rgb >> 16); Green = (byte)(rgb >> 8); Blue = (byte)rgb;
        }
        public bool IsByAci => ColorMethod == ColorMethod.ByAci;
        public bool IsByColor => ColorMethod == ColorMethod.ByColor;
        public int TrueColor => (Red << 16) | (Green << 8) | Blue;

        static int[] palette;
        static int[] Palette
        {
            get
            {
                if (palette != null) return palette;
                int[] p = new int[256];
                int[] basic = { 0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0 };
                Array.Copy(basic, p, 10);
                double[] values = { 1.0, 0.8, 0.6, 0.5, 0.3 };
                for (int i = 10; i < 250; i++)
                {
                    double hue = (i / 10 - 1) * 15.0, v = values[(i % 10) / 2];
                    double s = (i % 2) == 0 ? 1.0 : 0.5;
                    double c = v * s, x = c * (1 - Math.Abs(hue / 60 % 2 - 1)), m = v - c;
                    double rr, gg, bb;
                    if (hue < 60) { rr = c; gg = x; bb = 0; } else if (hue < 120) { rr = x; gg = c; bb = 0; }
                    else if (hue < 180) { rr = 0; gg = c; bb = x; } else if (hue < 240) { rr = 0; gg = x; bb = c; }
                    else if (hue < 300) { rr = x; gg = 0; bb = c; } else { rr = c; gg = 0; bb = x; }
                    p[i] = ((int)Math.Round((rr + m) * 255) << 16) | ((int)Math.Round((gg + m) * 255) << 8) | (int)Math.Round((bb + m) * 255);
                }
                int[] greys = { 51, 91, 132, 173, 214, 255 };
                for (int i = 0; i < 6; i++) p[250 + i] = (greys[i] << 16) | (greys[i] << 8) | greys[i];
                return palette = p;
            }
        }
        public static int LookUpRgb(byte colorIndex) => Palette[colorIndex];
        public static byte LookUpAci(byte r, byte g, byte b)
        {
            int best = 1; double bd = double.MaxValue;
            for (int i = 1; i < 256; i++)
            {
                int c = Palette[i];
                double d = Math.Pow(((c >> 16) & 255) - r, 2) + Math.Pow(((c >> 8) & 255) - g, 2) + Math.Pow((c & 255) - b, 2);
                if (d < bd) { bd = d; best = i; }
            }
            return (byte)best;
        }
    }
}
