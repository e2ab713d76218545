/*
 * Panel that paints its entire client area itself with the gradient or brush from Themes.PaintBG,
 * sized to the panel's height. It turns on double buffering and full-window painting so redraws
 * and resizes repaint the whole surface at once.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mitavan.Lib.UI
{
    public class DoubleBufferedPanel : Panel
    {
        private IContainer components = null;

        public DoubleBufferedPanel ()
        {
            // Enable double buffering and other performance improvements
            SetStyle (
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.UserPaint,
                true);

            // Optional: Reduce flickering further
            UpdateStyles ();
        }

        /// <summary>
        /// Left empty so the default background fill never runs before OnPaint, which covers the
        /// whole client rectangle anyway.
        /// </summary>
        protected override void OnPaintBackground (PaintEventArgs e)
        {
        }

        protected override void OnPaint (PaintEventArgs e)
        {
            // The brush is built from the current height, and ResizeRedraw repaints on every
            // resize, so the fill keeps matching the panel's size.
            e.Graphics.FillRectangle (Themes.PaintBG (this.Height), this.ClientRectangle);
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        private void InitializeComponent ()
        {
            components = new Container ();
        }
    }
}
