/*
 * A row control for picking a layer, paired with helpers for a second wall line. Choosing a layer
 * name loads that layer's color and linetype onto the row's buttons. Changing either one is copied
 * to every row in the form's shared static `LayersSetArchForm.allUCs` array that shows the same
 * layer name. `otherWall` asks the user to pick a wall line, finds the matching other wall line
 * and highlights it inside a document lock and a transaction. `draw2dPoly` builds an open,
 * straight-segment 2D polyline.
 */
using System;
using nordeTix;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using dictionaryTools;
using selectionSetTools;
using textTools;
using System.Windows.Forms;
using Autodesk.AutoCAD.Colors;
using Color = Autodesk.AutoCAD.Colors.Color;
using Line = Autodesk.AutoCAD.DatabaseServices.Line;
using MText = Autodesk.AutoCAD.DatabaseServices.MText;
namespace dordeLin
{
    public class layerUC : UserControl
    {
        public bool layerNameChanged = false;
        public LayersSetArchForm parentForm = null;
        public Color clr;
        public LinetypeTableRecord ltr;
        public string regSubKey;

        public System.Windows.Forms.Label lblContent;
        public System.Windows.Forms.Button btnLinetype;
        public System.Windows.Forms.Button btnColor;
        public System.Windows.Forms.ComboBox cmbBxLayerName;
        private System.ComponentModel.IContainer components = null;

        #region constructors
        public layerUC()
        {
            InitializeComponent();
        }
        #endregion

        #region eventHandlers 
        /// <summary>
        /// Reads the chosen layer's current color and linetype back into this row, so the buttons
        /// show the layer's real values rather than what the row held before.
        /// </summary>
        private void cmbBxLayerName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo is a DropDownList, so its text is always one of the listed layer names and
            // can be looked up directly.
            var ltr = layerTools.Methods.getLayer(this.cmbBxLayerName.Text);
            this.clr = ltr.Color;
            this.ltr = Linetypes.getLinetype(ltr.LinetypeObjectId);
            aFormControls.setButtonColorText(this.btnColor, this.clr);
            aFormControls.setButtonLinetypeText(this.btnLinetype, this.ltr);
        }
        private void btnColor_Click(object sender, EventArgs e)
        {
            // The color returned by the button dialog replaces this row's color before it is
            // copied to the matching rows.
            clr = aFormControls.colorButton(btnColor, clr);
            for (int i = 0; i < LayersSetArchForm.allUCs.Length; i++)
            {
                // This test also matches the current row, so it is updated through setColor along
                // with the others.
                if (LayersSetArchForm.allUCs[i].cmbBxLayerName.Text == cmbBxLayerName.Text)
                {
                    LayersSetArchForm.allUCs[i].clr = clr;
                    // The color is passed as separate strings: color method, color index, and the
                    // R, G and B values.
                    LayersSetArchForm.setColor(LayersSetArchForm.allUCs[i],
                        LayersSetArchForm.allUCs[i].clr.ColorMethod.ToString(), LayersSetArchForm.allUCs[i].clr.ColorIndex.ToString(),
                        LayersSetArchForm.allUCs[i].clr.ColorValue.R.ToString(), LayersSetArchForm.allUCs[i].clr.ColorValue.G.ToString(), LayersSetArchForm.allUCs[i].clr.ColorValue.B.ToString());
                }
            }
        }
        private void btnLinetype_Click(object sender, EventArgs e)
        {
            ltr = aFormControls.linetypeButton(btnLinetype, ltr);
            for (int i = 0; i < LayersSetArchForm.allUCs.Length; i++)
            {
                // Only matching rows whose linetype name differs from the new one are updated, so
                // rows that already show it are not touched.
                if ((LayersSetArchForm.allUCs[i].cmbBxLayerName.Text == cmbBxLayerName.Text) && LayersSetArchForm.allUCs[i].ltr.Name != ltr.Name)
                {
                    LayersSetArchForm.allUCs[i].ltr = ltr;
                    LayersSetArchForm.setLinetype(LayersSetArchForm.allUCs[i], ltr.Name);
                }
            }
        } 
        #endregion

        #region designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblContent = new System.Windows.Forms.Label();
            this.btnLinetype = new System.Windows.Forms.Button();
            this.btnColor = new System.Windows.Forms.Button();
            this.cmbBxLayerName = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblContent
            // 
            this.lblContent.AutoSize = true;
            this.lblContent.Location = new System.Drawing.Point(3, 6);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(71, 13);
            this.lblContent.TabIndex = 82;
            this.lblContent.Text = "contentName";
            // 
            // btnLinetype
            // 
            this.btnLinetype.Location = new System.Drawing.Point(339, 0);
            this.btnLinetype.Name = "btnLinetype";
            this.btnLinetype.Size = new System.Drawing.Size(137, 24);
            this.btnLinetype.TabIndex = 91;
            this.btnLinetype.Text = "linetype";
            this.btnLinetype.UseVisualStyleBackColor = true;
            this.btnLinetype.Click += new System.EventHandler(this.btnLinetype_Click);
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(227, 0);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(109, 24);
            this.btnColor.TabIndex = 90;
            this.btnColor.Text = "color";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // cmbBxLayerName
            // 
            this.cmbBxLayerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxLayerName.FormattingEnabled = true;
            this.cmbBxLayerName.Location = new System.Drawing.Point(112, 2);
            this.cmbBxLayerName.Name = "cmbBxLayerName";
            this.cmbBxLayerName.Size = new System.Drawing.Size(109, 21);
            this.cmbBxLayerName.TabIndex = 89;
            this.cmbBxLayerName.SelectedIndexChanged += new System.EventHandler(this.cmbBxLayerName_SelectedIndexChanged);
            // 
            // layerUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnLinetype);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.cmbBxLayerName);
            this.Controls.Add(this.lblContent);
            this.Name = "layerUC";
            this.Size = new System.Drawing.Size(477, 24);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region static strings

        static string sAr = Properties.Settings.Default.sDoor;
        static string sWall = Properties.Settings.Default.sWall;
        static string sDoor = Properties.Settings.Default.sDoor;
        static string sJambs = Properties.Settings.Default.sJambs;
        static string sWindow = Properties.Settings.Default.sWindow;
        static string sLines = Properties.Settings.Default.sLines;
        static string sGlass = Properties.Settings.Default.sGlass;
        static string sSill = Properties.Settings.Default.sSill;

        static string doorJambs = string.Format("{0}{1}", sDoor, sJambs);
        static string windowJambs = string.Format("{0}{1}", sWindow, sJambs);
        static string windowGlass = string.Format("{0}{1}", sWindow, sGlass);
        static string windowSill = string.Format("{0}{1}", sWindow, sSill);

        #endregion
    }
    public class otherWall
    {
        public static void highlightOtherWall()
        {
            PromptEntityResult per2 = Methods.getWallLine(dordeLin.Properties.Settings.Default.pWallLine);
            if (per2.Status == PromptStatus.OK)
            {
                ObjectId tempWallLineId = per2.ObjectId;
                Document adoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                var myId = Methods.getOtherWallLineObjectId(tempWallLineId);
                if (myId != ObjectId.Null)
                {
                    // The document is locked before the transaction starts and released only after
                    // the transaction has committed.
                    DocumentLock docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument();
                    Line toRemove = null;
                    using (Transaction tr = adoc.TransactionManager.StartTransaction())
                    {
                        // The id is cast straight to Line, so the other wall is expected to be a
                        // line entity; it is opened read-only because it is only highlighted.
                        if (toRemove == null) toRemove = (Line)tr.GetObject(myId, OpenMode.ForRead);
                        if (toRemove != null)
                        {
                            // The entity stays highlighted while the transient-graphics highlight
                            // runs, then the highlight is removed.
                            toRemove.Highlight();
                            Highlight.highlightLineWithTG(adoc, toRemove);
                            toRemove.Unhighlight();
                        }
                        tr.Commit();
                    }
                    docLock.Dispose();
                }
                else Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Other wall not found.");
            }
        }
        public static Polyline2d draw2dPoly(Point3dCollection points)
        {
            // The polyline width comes from a screen-ratio helper, so its look depends on the
            // current view rather than on drawing units.
            double lw = nordeTix.Methods.screenAspectRatio05();
            DoubleCollection bulges = new DoubleCollection();
            // One zero bulge per vertex keeps the lists the same length and makes every segment
            // straight; for example, 4 points give 4 zeros.
            for (int i = 0; i < points.Count; i++) bulges.Add(0.0);
            // Builds a simple, open polyline at elevation 0, using the same start and end width on
            // every segment.
            return new Polyline2d(Poly2dType.SimplePoly, points, 0, false, lw, lw, bulges);
        }
    }
}
