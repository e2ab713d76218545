using System;
using System.Windows.Forms;

namespace Mitavan.Lib
{
    /// <summary>
    /// Process-wide state of the library (server or setup run) and the call that keeps a dialog above the others.
    /// </summary>
    public static class Globals
    {
        public static bool isServer = false;
        public static bool isSetup = false;

        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        public const uint TOPMOST_FLAGS = SWP_NOMOVE | SWP_NOSIZE;

        /// <summary>
        /// Puts the window of hWnd above the others when hWndInsertAfter is HWND_TOPMOST; moves and sizes it unless the flags say not to.
        /// </summary>
        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
        {
            if (!(Control.FromHandle(hWnd) is Form form)) return false;
            form.TopMost = hWndInsertAfter == HWND_TOPMOST;
            if ((uFlags & SWP_NOMOVE) == 0) form.Location = new System.Drawing.Point(X, Y);
            if ((uFlags & SWP_NOSIZE) == 0) form.Size = new System.Drawing.Size(cx, cy);
            return true;
        }
    }
}
