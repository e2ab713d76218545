using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mitavan.Lib.UI
{
    /// <summary>
    /// Scaling for the screen's DPI (96 = 1.0) and fitting a saved window size to the screen it opens on.
    /// </summary>
    public static class DPI
    {
        private static float DpiOf(IntPtr handle)
        {
            using (var g = Graphics.FromHwnd(handle))
                return g.DpiX;
        }

        public static int ScaleIntForDpi(IntPtr handle, int value)
        {
            return (int)Math.Round(value * DpiOf(handle) / 96f);
        }

        public static float GetDpiScaleForControl(Control control)
        {
            return DpiOf(control.Handle) / 96f;
        }

        public static Size GetScreenSize(IntPtr handle, Size size)
        {
            var area = Screen.FromHandle(handle).WorkingArea;
            return new Size(Math.Min(size.Width, area.Width), Math.Min(size.Height, area.Height));
        }
    }
}
