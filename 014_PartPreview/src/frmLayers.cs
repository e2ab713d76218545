/*
 * Fixed, topmost dialog titled Layers with one public list box for callers to fill;
 * double-clicking the list sets DialogResult to OK, which closes a modally shown form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PartPreview;

public class frmLayers : Form
{
    private IContainer components = null;

    public frmLayers()
    {
        InitializeComponent();
    }

    private void ListBox1_DoubleClick(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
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
            // Runs even if component disposal throws.
            base.Dispose(disposing);
        }
    }

    [DebuggerStepThrough]
    private void InitializeComponent()
    {
        ListBox1 = new ListBox();
        SuspendLayout();
        //
        // ListBox1
        //
        ListBox1.FormattingEnabled = true;
        ListBox1.Location = new Point(12, 12);
        ListBox1.Name = "ListBox1";
        ListBox1.Size = new Size(244, 225);
        ListBox1.TabIndex = 1;
        ListBox1.DoubleClick += ListBox1_DoubleClick;
        //
        // frmLayers
        //
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(268, 252);
        Controls.Add(ListBox1);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmLayers";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Layers";
        TopMost = true;
        ResumeLayout(false);
    }

    public ListBox ListBox1;
}
