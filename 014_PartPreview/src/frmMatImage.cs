/*
 * Window titled Material Image holding one picture box that fills it and stretches its image to
 * the client size; the box is internal, reachable from the same assembly.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PartPreview;

public class frmMatImage : Form
{
    private IContainer components = null;

    public frmMatImage()
    {
        InitializeComponent();
    }

    [DebuggerNonUserCode]
    protected override void Dispose(bool disposing)
    {
        try
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    [DebuggerStepThrough]
    private void InitializeComponent()
    {
        PictureBox1 = new PictureBox();
        ((ISupportInitialize)PictureBox1).BeginInit();
        SuspendLayout();
        //
        // PictureBox1
        //
        PictureBox1.Dock = DockStyle.Fill;
        PictureBox1.Location = new Point(0, 0);
        PictureBox1.Name = "PictureBox1";
        PictureBox1.Size = new Size(296, 220);
        PictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
        PictureBox1.TabIndex = 0;
        PictureBox1.TabStop = false;
        //
        // frmMatImage
        //
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(296, 220);
        Controls.Add(PictureBox1);
        Name = "frmMatImage";
        Text = "Material Image";
        ((ISupportInitialize)PictureBox1).EndInit();
        ResumeLayout(false);
    }

    internal PictureBox PictureBox1;
}
