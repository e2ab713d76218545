/*
 * Shows a modal dialog, started by the ThruViewSettings command, for editing the opacity and
 * reflectivity of the material named in materialName. ShowModalForm reads both values from the
 * drawing as fractions, scales them to whole percentages and loads them into two 0–100 sliders,
 * each mirrored by a value label. The OK handler reads the labels back, divides by 100 and writes
 * the material inside a locked document transaction. Defaults loads ThruView's default values into
 * the sliders. Every database step first checks that the material exists, and nothing is written
 * unless OK is pressed.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using ds = Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using appServ = Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.GraphicsInterface;

namespace prideRa
{
    public class ThruViewSettings : Form
    {
        // Control Declarations
        private TrackBar trkBrOpacity;
        private Label lblOpacityValue;
        private Button btnOK;
        private Button btnCancel;
        private Button btnDefaults;
        private Label lblReflectivityValue;
        private TrackBar trkBrReflectivity;
        private Label lblReflectivity;
        private Label lblOpacity;

        // VARIABLES
        private string materialName = "psClear";

        // DEFAULT CONSTRUCTOR
        public ThruViewSettings()
        {
            // The controls are created only when the material exists; ShowModalForm checks the
            // same condition before it constructs the form.
            if (ThruView.zzExistMaterial(materialName))
            {
                InitializeComponent();
                // Until real values are loaded, this shows the slider's designer value of 1.
                lblOpacityValue.Text = trkBrOpacity.Value.ToString();
            }
        }

        // MODAL METHOD TO OPEN FORM
        [CommandMethod("ThruViewSettings")]
        public void ShowModalForm()
        {
            if (ThruView.zzExistMaterial(materialName))
            {
                ThruViewSettings frm = new ThruViewSettings();
                // Both getters fall back to 1, which shows as 100, if the material is not found
                // inside their transaction.
                double incomingOpacityValue = getPsClearOpacity(materialName);
                double refelctivityValue = getPsClearReflectivity(materialName);

                // Incoming value is percentage, i.e. .98, need to multiple by 100.
                var OpVal = Convert.ToInt16(incomingOpacityValue * 100);
                // Convert.ToInt16 rounds rather than truncates, so a product such as 34.99999 from
                // floating-point error still becomes 35.
                var ReflVal = Convert.ToInt16(refelctivityValue * 100);

                // The label and the slider are set together because btnOK_Click saves from the
                // label text, not from the slider.
                frm.lblOpacityValue.Text = OpVal.ToString();
                frm.trkBrOpacity.Value = OpVal;
                frm.lblReflectivityValue.Text = ReflVal.ToString();
                frm.trkBrReflectivity.Value = ReflVal;

                appServ.Application.ShowModalDialog(frm);
            }
            else
            {
                DocumentCollection dm = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
                Document doc = dm.MdiActiveDocument;
                Editor ed = doc.Editor;

                ed.WriteMessage(materialName + " is not a material in the current drawing and thus does not need to be modified.");
            }
        }


        // GET PSCLEAR OPACITY VALUE
        private double getPsClearOpacity(string materialName)
        {
            DocumentCollection dm = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            Document doc = dm.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // The material is opened read-only, and the transaction is disposed without a commit,
            // so nothing changes.
            using (doc.LockDocument())
            {
                using (ds.Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    if (ThruView.zzExistMaterial(materialName))
                    {
                        ds.ObjectId matl = ThruView.zzGetMaterialID(materialName);
                        bool ed2 = true;
                        ds.Material myMatl = (ds.Material)tr.GetObject(matl, ds.OpenMode.ForRead);

                        MaterialOpacityComponent opComp = myMatl.Opacity;
                        return opComp.Percentage;
                    }
                }
            }
            // This is reached only when the material is not found.
            return 1;
        }

        // GET PSCLEAR REFLECTIVITY VALUE
        private double getPsClearReflectivity(string materialName)
        {
            DocumentCollection dm = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            Document doc = dm.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            using (doc.LockDocument())
            {
                using (ds.Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    if (ThruView.zzExistMaterial(materialName))
                    {
                        ds.ObjectId matl = ThruView.zzGetMaterialID(materialName);
                        bool ed2 = true;
                        ds.Material myMatl = (ds.Material)tr.GetObject(matl, ds.OpenMode.ForRead);
                        return myMatl.Reflectivity;
                    }
                }
            }
            return 1;
        }

        // TRACKBAR LOGIC
        private void trkBrOpacity_Scroll(object sender, EventArgs e)
        {
            lblOpacityValue.Text = trkBrOpacity.Value.ToString();
        }
        private void trkBrReflectivity_Scroll(object sender, EventArgs e)
        {
            lblReflectivityValue.Text = trkBrReflectivity.Value.ToString();
        }

        // BUTTON LOGIC
        // CANCEL
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // OK
        private void btnOK_Click(object sender, EventArgs e)
        {
            DocumentCollection dm = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            Document doc = dm.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // The commit happens only when the material is found; otherwise the dialog still
            // closes with no change.
            using (doc.LockDocument())
            {
                using (ds.Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    if (ThruView.zzExistMaterial(materialName))
                    {
                        ds.ObjectId matl = ThruView.zzGetMaterialID(materialName);
                        bool ed2 = true;
                        ds.Material myMatl = (ds.Material)tr.GetObject(matl, ds.OpenMode.ForWrite);

                        // The label text is parsed as an int and divided by 100d so the division
                        // is done in double: a label of 45 gives 0.45, whereas dividing by an
                        // integer 100 would give 0.
                        MaterialOpacityComponent opComp = ThruView.createPsClearMaterialMap(Convert.ToInt32(lblOpacityValue.Text) / 100d);
                        myMatl.Opacity = opComp;

                        myMatl.Reflectivity = Convert.ToInt32(lblReflectivityValue.Text) / 100d;

                        // Without this Commit, disposing the transaction discards both
                        // assignments.
                        tr.Commit();
                    }
                }
            }
            this.Close();
        }

        // DEFAULT 
        private void btnDefaults_Click(object sender, EventArgs e)
        {
            // ThruView's default fractions are scaled the same way as in ShowModalForm, and
            // nothing is saved until OK is pressed.
            var op = Convert.ToInt16(ThruView.materialOpacity * 100);
            var refl = Convert.ToInt16(ThruView.materialReflectivity * 100);

            trkBrOpacity.Value = op;
            // The label reads the value back from the slider, so both always show what the slider
            // actually holds.
            lblOpacityValue.Text = trkBrOpacity.Value.ToString();
            trkBrReflectivity.Value = refl;
            lblReflectivityValue.Text = trkBrReflectivity.Value.ToString();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both sliders get the range 0–100 with the Scroll and Click handlers wired, and OK and
        /// Cancel become the form's Enter and Esc buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.trkBrOpacity = new System.Windows.Forms.TrackBar();
            this.lblOpacityValue = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDefaults = new System.Windows.Forms.Button();
            this.lblReflectivityValue = new System.Windows.Forms.Label();
            this.trkBrReflectivity = new System.Windows.Forms.TrackBar();
            this.lblReflectivity = new System.Windows.Forms.Label();
            this.lblOpacity = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrReflectivity)).BeginInit();
            this.SuspendLayout();
            // 
            // trkBrOpacity
            // 
            this.trkBrOpacity.Location = new System.Drawing.Point(12, 22);
            this.trkBrOpacity.Maximum = 100;
            this.trkBrOpacity.Minimum = 0;
            this.trkBrOpacity.Name = "trkBrOpacity";
            this.trkBrOpacity.Size = new System.Drawing.Size(260, 45);
            this.trkBrOpacity.TabIndex = 0;
            this.trkBrOpacity.TickFrequency = 10;
            this.trkBrOpacity.Value = 1;
            this.trkBrOpacity.Scroll += new System.EventHandler(this.trkBrOpacity_Scroll);
            // 
            // lblOpacityValue
            // 
            this.lblOpacityValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOpacityValue.AutoSize = true;
            this.lblOpacityValue.Location = new System.Drawing.Point(80, 6);
            this.lblOpacityValue.Name = "lblOpacityValue";
            this.lblOpacityValue.Size = new System.Drawing.Size(111, 15);
            this.lblOpacityValue.TabIndex = 1;
            this.lblOpacityValue.Text = "OpacityValue (i.e. 1)";
            this.lblOpacityValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(190, 137);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(83, 34);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(101, 137);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDefaults
            // 
            this.btnDefaults.Location = new System.Drawing.Point(12, 137);
            this.btnDefaults.Name = "btnDefaults";
            this.btnDefaults.Size = new System.Drawing.Size(83, 34);
            this.btnDefaults.TabIndex = 4;
            this.btnDefaults.Text = "Defaults";
            this.btnDefaults.UseVisualStyleBackColor = true;
            this.btnDefaults.Click += new System.EventHandler(this.btnDefaults_Click);
            // 
            // lblReflectivityValue
            // 
            this.lblReflectivityValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReflectivityValue.AutoSize = true;
            this.lblReflectivityValue.Location = new System.Drawing.Point(80, 70);
            this.lblReflectivityValue.Name = "lblReflectivityValue";
            this.lblReflectivityValue.Size = new System.Drawing.Size(128, 15);
            this.lblReflectivityValue.TabIndex = 6;
            this.lblReflectivityValue.Text = "ReflectivityValue (i.e. 1)";
            this.lblReflectivityValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trkBrReflectivity
            // 
            this.trkBrReflectivity.Location = new System.Drawing.Point(12, 86);
            this.trkBrReflectivity.Maximum = 100;
            this.trkBrReflectivity.Minimum = 0;
            this.trkBrReflectivity.Name = "trkBrReflectivity";
            this.trkBrReflectivity.Size = new System.Drawing.Size(260, 45);
            this.trkBrReflectivity.TabIndex = 5;
            this.trkBrReflectivity.TickFrequency = 10;
            this.trkBrReflectivity.Value = 1;
            this.trkBrReflectivity.Scroll += new System.EventHandler(this.trkBrReflectivity_Scroll);
            // 
            // lblReflectivity
            // 
            this.lblReflectivity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReflectivity.AutoSize = true;
            this.lblReflectivity.Location = new System.Drawing.Point(12, 70);
            this.lblReflectivity.Name = "lblReflectivity";
            this.lblReflectivity.Size = new System.Drawing.Size(68, 15);
            this.lblReflectivity.TabIndex = 8;
            this.lblReflectivity.Text = "Reflectivity:";
            this.lblReflectivity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblOpacity
            // 
            this.lblOpacity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOpacity.AutoSize = true;
            this.lblOpacity.Location = new System.Drawing.Point(12, 6);
            this.lblOpacity.Name = "lblOpacity";
            this.lblOpacity.Size = new System.Drawing.Size(48, 15);
            this.lblOpacity.TabIndex = 7;
            this.lblOpacity.Text = "Opacity";
            this.lblOpacity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ThruViewSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(286, 183);
            this.Controls.Add(this.lblReflectivity);
            this.Controls.Add(this.lblOpacity);
            this.Controls.Add(this.lblReflectivityValue);
            this.Controls.Add(this.trkBrReflectivity);
            this.Controls.Add(this.btnDefaults);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblOpacityValue);
            this.Controls.Add(this.trkBrOpacity);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThruViewSettings";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ThruView Opacity";
            ((System.ComponentModel.ISupportInitialize)(this.trkBrOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrReflectivity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
