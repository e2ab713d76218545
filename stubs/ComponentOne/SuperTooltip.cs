// Replacement of the ComponentOne C1SuperTooltip, written from the parts' calls only: shows its text (HTML tags
// turned into plain lines) over a control for the time given, through a WinForms ToolTip drawn in its own font.
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C1.Win.SuperTooltip
{
    public class C1SuperTooltip : Component
    {
        readonly ToolTip _tip = new ToolTip { OwnerDraw = true };
        string _text = "";

        public C1SuperTooltip()
        {
            _tip.Popup += (s, e) => e.ToolTipSize = TextRenderer.MeasureText(_text, Font, Size.Empty, TextFormatFlags.NoPrefix) + new Size(8, 6);
            _tip.Draw += (s, e) =>
            {
                e.DrawBackground();
                e.DrawBorder();
                TextRenderer.DrawText(e.Graphics, _text, Font, new Point(e.Bounds.X + 4, e.Bounds.Y + 3), SystemColors.InfoText, TextFormatFlags.NoPrefix);
            };
        }

        public C1SuperTooltip(IContainer container) : this() { container?.Add(this); }

        public Font Font { get; set; } = SystemFonts.StatusFont;
        public RightToLeft RightToLeft { get; set; }

        public void Show(string html, Control control, int x, int y, int duration)
        {
            _text = PlainText(html);
            _tip.Show(_text, control, x, y, duration);
        }

        public void Show(string html, Control control, int duration) => Show(html, control, 0, control.Height, duration);

        static string PlainText(string html)
        {
            var text = Regex.Replace(html ?? "", @"<\s*(br|hr|/p|/div|/li)\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            text = Regex.Replace(text, @"[ \t]*\n[ \t]*", "\n");
            return WebUtility.HtmlDecode(Regex.Replace(text, @"\n{2,}", "\n").Trim());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _tip.Dispose();
            base.Dispose(disposing);
        }
    }
}
