/*
 * Dialog that picks a .zxf part list and places every part listed in it into the drawing. Open
 * File stores the chosen path in Methods.zxfPath, and OK reads the lines back through
 * Methods.readZxfFile. The lines are walked as a small state machine: base sets the catalog code,
 * mc sets the manufacturer code and starts a part, and qty, pos and orient fill quantity, position
 * and rotation. The next line that matches none of these places the part through
 * outPN.outPnMethod. Local flags carry state from line to line, and form fields remember the
 * user's answer about non-graphical items for the rest of the run.
 */
using System;
using System.Windows.Forms;
using psCommon;
using EnterpriseManagerControl.v8;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Windows;

namespace prideRa
{
    public class zxfPnForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Public static flag that is true only while the placement block in btnOK_Click is calling
        /// outPnMethod.
        /// </summary>
        public static bool runZXF = false;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.TextBox txtFilePath;
        /// <summary>
        /// Together with resultYesNo, makes the non-graphical prompt appear once per form; the
        /// first answer is reused for every later such item.
        /// </summary>
        private bool oneTimepromt = false;
        private bool resultYesNo = false;
        private System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
        private System.ComponentModel.IContainer components = null;

        public zxfPnForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only records the path; nothing is read until OK is pressed.
        /// </summary>
        private void btnOpenFile_Click(object sender, System.EventArgs e)
        {
            ofd.Filter = "ZXF|*.zxf";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                txtFileName.Text = ofd.SafeFileName;
                txtFilePath.Text = ofd.FileName;
                psCommon.Methods.zxfPath = txtFilePath.Text;
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            string partNumber = "";
            string mfgCode = "";
            string catCode = "";
            string pos = "";
            string orientation = "";
            int qty = 0;
            double x = 0; //starting x value because the initial values is being used to check for one length then there will be problems phasing down pos.
            double X0 = 0;
            double Y0 = 0;
            double Z0 = 0;
            double orientation0 = 0;
            // addPart is true from an mc line until its pos line; addOrientation is true
            // from a usable pos line until the part is placed.
            bool addPart = false;
            bool addOrientation = false;

            var lines = psCommon.Methods.readZxfFile();
            if (lines == null)
                return;
            if (lines.Length < 0)
                return;
            foreach (var item in System.Linq.Enumerable.Concat(lines, new[] { "" }))
            {
                // Keywords are matched anywhere in the line, case-insensitively, and tested in
                // this order, so a line holding both "base" and "mc" counts as base. The value
                // starts after the keyword plus one separator: "base ABC" gives "ABC". A base line
                // containing a backslash is not taken as a catalog code.
                if (item.IndexOf("base", StringComparison.OrdinalIgnoreCase) >= 0 && !item.Contains(@"\"))
                {
                    catCode = item.Substring(5);
                }

                else if (item.IndexOf("mc", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // mc, qty, pos and orient use the same keyword-plus-one-character offset.
                    // Starting a part clears partNumber, which is still empty when passed to
                    // outPnMethod.
                    mfgCode = item.Substring(3);
                    partNumber = "";
                    addPart = true;
                }

                else if (item.IndexOf("qty", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // A qty that does not parse leaves 0, which places one copy. qty is not reset
                    // after placement, so it carries over to later parts that have no qty line.
                    int.TryParse(item.Substring(4), out qty);
                }

                else if (item.IndexOf("pos", StringComparison.OrdinalIgnoreCase) >= 0 && catCode != "" && addPart)
                {
                    // pos is used only after a base line and an mc line for the current part.
                    pos = item.Substring(4);

                    // An all-letter pos marks a part with no geometry.
                    bool outcome = Regex.IsMatch(pos, "^[a-zA-Z]+$");
                    //if pos is a string meaning the part has no dimension, then prompt the user to ask if they would like to insert it
                    if (outcome)
                    {

                        if (!oneTimepromt)
                        {
                            DialogResult result1 = MessageBox.Show("A non-graphical item was found in your ZXF file.  Do you wish to insert this item at 0,0 of the current drawing?", "Warning",
                           MessageBoxButtons.YesNo);
                            oneTimepromt = true;
                            if (result1 == DialogResult.Yes)
                            {
                                resultYesNo = true;
                            }
                            else if (result1 == DialogResult.No)
                            {
                                resultYesNo = false;
                            }
                        }
                        if (resultYesNo)
                        {
                            // Each accepted non-graphical item moves 10 along X from the running
                            // x, with Y and Z at 0; with x still 0, the first lands at (10,0,0).
                            x = x + 10;
                            X0 = x;
                            Y0 = 0;
                            Z0 = 0;
                            addOrientation = true;
                            addPart = false;
                        }
                        else if (!resultYesNo)
                        {
                            // Declining skips this part: without the orientation flag, the
                            // placement branch never fires for it.
                            addOrientation = false;
                            addPart = false;
                        }
                    }
                    else
                    {
                        // Runs of whitespace collapse to one space before splitting, so " 1.5   2
                        // 0" gives 1.5, 2 and 0. Fewer than three numbers, or non-numeric text,
                        // throws.
                        string trimmedPos = pos.Trim();
                        string newString = Regex.Replace(trimmedPos, @"\s+", " ");
                        char[] delimitingChars = { ' ', '\t' };
                        string[] numbers = newString.Split(delimitingChars);
                        X0 = double.Parse(numbers[0], System.Globalization.CultureInfo.InvariantCulture);
                        Y0 = double.Parse(numbers[1], System.Globalization.CultureInfo.InvariantCulture);
                        Z0 = double.Parse(numbers[2], System.Globalization.CultureInfo.InvariantCulture);
                        addOrientation = true;
                        addPart = false;
                    }
                }

                else if (item.IndexOf("orient", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // Checks the current part's pos, so orient must come after pos; a
                    // non-graphical part always gets rotation 0.
                    bool outcome = Regex.IsMatch(pos, "^[a-zA-Z]+$");
                    //if pos is a string meaning the part has no dimension, then there is no orientation
                    if (outcome)
                    {
                        orientation0 = 0;
                    }
                    else
                    {
                        orientation = item.Substring(7);
                        orientation0 = double.Parse(orientation, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (catCode != "" && mfgCode != "" && addOrientation)
                {
                    // Any other line after a usable pos triggers placement. When qty is above 0,
                    // the pos X is replaced by the running x, which grows by 100 per copy:
                    // starting at x = 0, qty 2 places copies at X 0 and 100 and leaves x at 200.
                    runZXF = true;
                    if (qty > 0)
                    {
                        for (int i = 0; qty > i; i++)
                        {
                            X0 = x;
                            outPN.outPnMethod(partNumber, catCode, mfgCode, X0, Y0, Z0, orientation0);
                            x = x + 100; //touching for i = more than 1 qty
                        }
                    }
                    else
                        outPN.outPnMethod(partNumber, catCode, mfgCode, X0, Y0, Z0, orientation0);
                    Cursor.Current = Cursors.WaitCursor;
                    // Clearing codes, position and rotation means the next part needs its own base
                    // and mc lines before it can be placed.
                    addOrientation = false;
                    partNumber = "";
                    catCode = "";
                    mfgCode = "";
                    pos = "";
                    orientation = "";
                    X0 = 0;
                    Y0 = 0;
                    Z0 = 0;
                    orientation0 = 0;
                    runZXF = false;
                }

                //if all is well, we call outPn for each line. 

            }
            // Closes once the whole file has been walked, whether or not any part was placed.
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Makes sure the catalog palette exists before any placement, creating it hidden if it has
        /// not been created yet.
        /// </summary>
        private void zxfPnForm_Load(object sender, System.EventArgs e)
        {
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }
        }

        public static void MfcInformationDataChanged(object sender, EventArgs args)
        {
            CatalogReaderControl.MfcInformationDataChangedEventArgs e = (CatalogReaderControl.MfcInformationDataChangedEventArgs)args;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed-size window centred on screen: Open File and the file name on the first row, the
        /// full path below, and Cancel and OK at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new System.Drawing.Point(9, 12);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(75, 23);
            this.btnOpenFile.TabIndex = 0;
            this.btnOpenFile.Text = "Open File";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(31, 67);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(151, 67);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(115, 15);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(144, 20);
            this.txtFileName.TabIndex = 3;
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(9, 41);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(250, 20);
            this.txtFilePath.TabIndex = 4;
            // 
            // zxfPnForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(268, 100);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOpenFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Location = new System.Drawing.Point(200, 200);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(284, 139);
            this.Name = "zxfPnForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Load zxf file";
            this.Load += new System.EventHandler(this.zxfPnForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
