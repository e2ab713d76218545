/*
 * Makes the page area fill the whole client rectangle, so no space is reserved for tab headers or
 * borders.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mitavan.Lib.UI
{
    public class BorderlessTabControl : TabControl
    {
        // Remove the extra display area completely
        public override Rectangle DisplayRectangle
        {
            get
            {
                return new Rectangle (0, 0, this.ClientSize.Width, this.ClientSize.Height);
            }
        }
    }
}
