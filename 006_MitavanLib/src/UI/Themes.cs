using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace Mitavan.Lib.UI
{
    /// <summary>
    /// The Windows light/dark app setting, the background brush of the library's panels, and whether the host is the Spec program.
    /// </summary>
    public static class Themes
    {
        public static bool isDarkMode()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize"))
                {
                    return key?.GetValue("AppsUseLightTheme") is int light && light == 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static Brush PaintBG(int height)
        {
            var rect = new Rectangle(0, 0, 1, Math.Max(1, height));
            return isDarkMode()
                ? new LinearGradientBrush(rect, Color.FromArgb(45, 45, 48), Color.FromArgb(30, 30, 30), LinearGradientMode.Vertical)
                : new LinearGradientBrush(rect, Color.White, Color.FromArgb(235, 235, 235), LinearGradientMode.Vertical);
        }

        public static bool isSpec()
        {
            return string.Equals(Process.GetCurrentProcess().ProcessName, "Spec", StringComparison.OrdinalIgnoreCase);
        }
    }
}
