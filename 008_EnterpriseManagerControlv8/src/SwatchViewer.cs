/*
 * A small window showing an option's swatch beside the part options dialog.
 */
using System.Windows.Forms;

namespace EnterpriseManagerControl.v8
{
    public class SwatchViewer : Form
    {
        public SwatchViewer()
        {
            Controls.Add(new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Name = "swatchPictureBox" });
            Name = "SwatchViewer";
            Text = "Swatch";
        }

        public void CenterOnParent()
        {
            CenterToParent();
        }
    }
}
