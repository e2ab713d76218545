using System;
using System.ComponentModel;
using System.Windows.Forms;
using devDept.Eyeshot;
using Mitavan.Lib.Images;
using devDept.Geometry;
using devDept.Eyeshot.Collections;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Eyeshot.Control;
using devDept.Graphics;
using PartPreview.UI;
using Entity = devDept.Eyeshot.Entities.Entity;

namespace PartPreview
{
    partial class PartPreviewControl : System.Windows.Forms.UserControl
    {
        //UserControl overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object && vp is object)
                {
                    modCommon.WriteErrorLog(null, "Disposing Part Preview", modCommon.PMErrorType.Debug, true);
                    components.Dispose();
                    foreach (Control c in Controls)
                    {
                        if (c is object)
                        {
                            c.Dispose();
                        }
                    }
                    GC.Collect();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private IContainer components;

        internal ContextMenuStrip ctxMain;
        internal ToolStripMenuItem DisplayModeToolStripMenuItem;
        internal ToolStripMenuItem RenderedToolStripMenuItem;
        internal ToolStripMenuItem ShadedToolStripMenuItem;
        internal ToolStripMenuItem WireframeToolStripMenuItem;
        internal ToolStripMenuItem HiddenToolStripMenuItem;
        internal ToolStripSeparator ToolStripSeparator3;
        internal ToolStripMenuItem SaveImageToolStripMenuItem;
        internal ToolStripSeparator ToolStripSeparator5;
        internal ToolStripSeparator ToolStripSeparator1;
        internal ToolStripMenuItem ReflectionsToolStripMenuItem;
        internal ToolStripMenuItem FlatToolStripMenuItem;
        internal ToolStripMenuItem SymbolChangeRequestToolStripMenuItem;
        internal ToolStripMenuItem GreyScaleToolStripMenuItem;
        internal devDept.Eyeshot.Control.Design vp;
        internal ToolStripMenuItem LowQualityToolStripMenuItem;
        internal ToolStripMenuItem SaveAsToolStripMenuItem;
        internal ToolStripMenuItem ToolStripMenuItem1;
        internal ToolStripSeparator ToolStripSeparator2;
        internal ToolStripMenuItem EnableHardwareAccelerationToolStripMenuItem;
        internal ToolStripSeparator ToolStripSeparator6;
        internal ToolStripMenuItem PartInfoToolStripMenuItem;
        internal ToolStripMenuItem LayersToolStripMenuItem;
        internal ToolStripMenuItem OpenLogToolStripMenuItem;
        internal ToolStripMenuItem ReloadToolStripMenuItem;
        internal ToolStripSeparator ToolStripSeparator4;
        internal ToolStripMenuItem EnvironmentToolStripMenuItem;
        internal ToolStripSeparator ToolStripSeparator7;
        internal ToolStripMenuItem RotateMaterialToolStripMenuItem;
        internal ToolStripMenuItem TextAttributesToolStripMenuItem;
        internal ToolStripMenuItem GridToolStripMenuItem;
        internal ToolStripMenuItem CordToolStripMenuItem;
        internal ToolStripMenuItem RotateBlockToolStripMenuItem;
        internal ToolStripSeparator ToolStripSeparator8;
        internal ToolStripMenuItem RemoveBlockToolStripMenuItem;
        internal ToolStripMenuItem SetMaterialFromFileToolStripMenuItem;
        internal ToolStripMenuItem UserGenericMaterialsToolStripMenuItem;
        internal ToolStripSeparator ToolStripSeparator9;
        internal ToolStripMenuItem HelpToolStripMenuItem;
        internal ToolStripMenuItem AboutToolStripMenuItem;
        internal ToolStripMenuItem DebugToolStripMenuItem;
        internal ToolStripSeparator ToolStripSeparator10;
        internal ToolStripMenuItem ToolStripMenuItem2;
        private ToolStripMenuItem removeEntityToolStripMenuItem;
    }
}
