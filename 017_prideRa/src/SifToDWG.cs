/*
 * Reads a SIF text file of part records and places each part into the active AutoCAD drawing
 * through outPN.outPnMethod. Browse stores the chosen path in psCommon.Methods.zxfPath. OK checks
 * the inputs, reads the lines with psCommon.Methods.readZxfFile and walks them, gathering key=
 * values for the current part. When a later pn= line or the last line arrives, it asks once for a
 * start point. It then places that part's copies in a grid, in one row per part, or in a single
 * column, spaced by the chosen distance. The static runSifToDWG flag is raised during placement,
 * and outPN.checkError decides the closing message.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Acad=Autodesk.AutoCAD.ApplicationServices;

namespace prideRa
{
    public class SifToDWG : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so it can be read without a form instance. It is true from the first placement
        /// until the run ends or the point prompt is cancelled.
        /// </summary>
        public static bool runSifToDWG = false;

        /// <summary>
        /// One dialog is kept for the form's lifetime, and its filter is set again on each browse.
        /// </summary>
        OpenFileDialog ofd = new OpenFileDialog();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblBrowseSIFFile;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.GroupBox grpGlobalSetting;
        private System.Windows.Forms.ComboBox cmbDistance;
        private System.Windows.Forms.CheckBox chkIncludeQty;
        private System.Windows.Forms.GroupBox grpPreferences;
        private System.Windows.Forms.CheckBox chkQtyInsertedInRows;
        private System.Windows.Forms.RadioButton radInsertIntoColumn;
        private System.Windows.Forms.RadioButton radInsertIntoGrid;
        private System.Windows.Forms.TextBox txtNumberOfColumns;
        private System.Windows.Forms.Button btnCanel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblDistance;
        private System.Windows.Forms.Label lblNumberOfColumns;



        public SifToDWG()
        {
            InitializeComponent();
            // The grid radio starts checked, and the rows option only matters in column mode, so
            // it starts disabled to match radInsertIntoGrid_CheckedChanged.
            this.chkQtyInsertedInRows.Enabled = false;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            string sfilename="";
            ofd.Filter = "SIF|*.sif";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Only the short name is shown. The full path goes to psCommon.Methods.zxfPath,
                // because btnOK_Click calls readZxfFile without passing a path. Cancelling the
                // dialog keeps any earlier selection.
                this.txtFileName.Text = ofd.SafeFileName;
                sfilename = ofd.FileName;
                psCommon.Methods.zxfPath = sfilename;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
           
            // Every check runs before the form hides. A failed check shows a message and leaves
            // the dialog open.
            if (this.txtFileName.Text == "")
            {
                MessageBox.Show("Please select the file for converting");
                return;
            }
            int parsedColumns = 0;
            // A column count is required only in grid mode; in column mode parsedColumns stays 0
            // and is not used.
            if (this.radInsertIntoGrid.Checked == true && !int.TryParse(this.txtNumberOfColumns.Text, out parsedColumns))
            {
                MessageBox.Show("Please enter a valid number of columns");
                return;
            }
            double parsedDistance;
            // The combo accepts typed text, so any double is allowed. A distance of 0 puts every
            // copy at the picked point.
            if (!double.TryParse(this.cmbDistance.Text, out parsedDistance))
            {
                MessageBox.Show("Please select the distance between objects");
                return;
            }
            this.Hide();
            string ZPN = "";
            string PN = "";
            string MC = "";
            string TG = "";
            string GC = "";
            string ST3 = "";
            string ST4 = "";
            string ST5 = "";
            // ON gathers the part's on= values, each followed by a backslash, starting from this
            // string. For example, on=A then on=B gives \,\A\B\.
            string ON = @"\,\";
            string TempPn = "";
            // x and y are the next insertion point, and left_X keeps the picked X so rows can
            // return to it. z and A stay 0.
            double x = 0.0;
            double y = 0.0;
            double z = 0.0;
            double left_X = 0.0;
            double A = 0.0;
            // Copies still to place for the current part. Only a qt= line sets it, so a part with
            // no qt= line places nothing.
            int noOfQuty = 0;
            bool bQty = false;
            bool bLstRow = false;
            bool bInPart = false;
            // count1 is the position within the current grid row. It is not reset between parts,
            // so a part's copies continue a row the previous part left unfinished.
            int count1 = 0;
            int count = 0;
            int noOfColumn = 0;
            bool bPickPoint = true;
            int sifNoOfLine = 0;
            int i = 0;
            bool Controlmanage = false;
            

            // Cleared first so the final message reflects only this run's outPN state.
            outPN.checkError = false;
            outPN.tempPartNumber = "";
            string[] sData = psCommon.Methods.readZxfFile();

            Acad.Document doc = Acad.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            Cursor.Current = Cursors.WaitCursor;

            sifNoOfLine = sData.Length;

            if (sData != null)
            {
                if (sData.Length < 0) return;
                foreach (string line in sData)
                {
                    i = i + 1;
                    // Keys match anywhere in a line, ignoring case, but Substring(3) keeps
                    // everything after the first three characters, so each key must start its
                    // line. A pn= line containing a backslash skips this branch and is tested
                    // against the other keys.
                    if (line.IndexOf("pn=", StringComparison.OrdinalIgnoreCase) >= 0 && !(line.Contains(@"\")))
                    {
                        if (count < 1)
                        {
                            PN = line.Substring(3);
                        }
                        else
                        {
                            TempPn = line.Substring(3);
                            // A new part number means the previous part's lines are complete. The
                            // flag makes the block below place that part before PN moves on to
                            // TempPn.
                            Controlmanage = true;
                        }
                        count = count + 1;
                    }
                    else if (line.IndexOf("mc=", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // The mc= line opens the part's attribute section: on= lines are collected
                        // only after it.
                        MC = line.Substring(3).Trim();
                        ZPN = "";
                        bInPart = true;
                    }
                    else if (line.IndexOf("qt=", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // With Include Qty checked, the file's quantity is used; otherwise a part
                        // with a qt= line is placed exactly once.
                        if (chkIncludeQty.Checked == true)
                        {
                            noOfQuty = int.Parse(line.Substring(3));
                        }
                        else noOfQuty = 1;
                        bQty = true;

                    }
                    else if (line.IndexOf("tg=", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        TG = line.Substring(3);
                    }
                    else if (line.IndexOf("gc=", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        GC = line.Substring(3);
                    }
                    else if (line.IndexOf("t3=", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        ST3 = line.Substring(3);
                    }
                    else if (line.IndexOf("t4=", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        ST4 = line.Substring(3);
                    }
                    else if (line.IndexOf("t5=", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        ST5 = line.Substring(3);
                    }
                    else if (line.IndexOf("on=", StringComparison.OrdinalIgnoreCase) >= 0 && bInPart == true)
                    {
                        ON = ON + line.Substring(3);
                        ON = ON + @"\";
                    }

                    // Fires on each pn= line after the first and on the last line. Values read
                    // between two pn= lines belong to the earlier part, which is placed here
                    // before its values are reset.
                    if (Controlmanage == true || i == sifNoOfLine)
                    {
                        runSifToDWG = true;

                        // The point is requested only at the first placement; later parts continue
                        // from the running x and y.
                        if (bPickPoint == true)
                        {
                            PromptPointOptions opt = new PromptPointOptions("Pick Center Point For Inserting: ");
                            PromptPointResult rs = ed.GetPoint(opt);
                            // Cancelling ends the run before anything is placed, and no completion
                            // message is shown.
                            if (rs.Status != PromptStatus.OK)
                            {
                                runSifToDWG = false;
                                Cursor.Current = Cursors.Default;
                                return;
                            }
                            bPickPoint = false;

                            left_X = x = rs.Value.X;
                            y = rs.Value.Y;
                        }
                        Cursor.Current = Cursors.WaitCursor;

                        // Copies advance along x, and after noOfColumn placements x returns to
                        // left_X and y grows by the distance. Example with 3 columns, distance 100
                        // and pick (0,0): a part with qty 2 lands at (0,0) and (100,0); a next
                        // part with qty 2 lands at (200,0) and then (0,100). With 0 or fewer
                        // columns the loop does not run.
                        if (radInsertIntoGrid.Checked == true)
                        {
                            noOfColumn = parsedColumns;

                            while (count1 < noOfColumn)
                            {
                                while (noOfQuty >= 1)
                                {
                                    outPN.outPnMethod(ZPN, PN, MC, x, y, z, A, TG, GC, ST3, ST4, ST5, ON);
                                    x = x + parsedDistance;
                                    noOfQuty = noOfQuty - 1;
                                    count1 = count1 + 1;
                                    if (count1 == noOfColumn)
                                    {
                                        y = y + parsedDistance;
                                        count1 = 0;
                                        x = left_X;
                                    }
                                }
                                // The outer loop only guards on count1; it runs the inner loop
                                // once and exits.
                                break;
                            }
                        }
                        else if (radInsertIntoColumn.Checked == true && chkQtyInsertedInRows.Checked == true)
                        {
                            // Each part's copies run along x. After the last copy, y grows and x
                            // resets, so the next part starts a new row. Qty 3 at distance 50 from
                            // (0,0) gives (0,0), (50,0) and (100,0), and the next part starts at
                            // (0,50).
                            while (noOfQuty >= 1)
                            {
                                outPN.outPnMethod(ZPN, PN, MC, x, y, z, A, TG, GC, ST3, ST4, ST5, ON);
                                x = x + parsedDistance;
                                noOfQuty = noOfQuty - 1;
                                if (noOfQuty == 0)
                                {
                                    y = y + parsedDistance;
                                    x = left_X;
                                }
                            }
                        }
                        else
                        {
                            // Every copy of every part goes at left_X, with y growing by the
                            // distance each time.
                            while (noOfQuty >= 1)
                            {
                                outPN.outPnMethod(ZPN, PN, MC, x, y, z, A, TG, GC, ST3, ST4, ST5, ON);
                                y = y + parsedDistance;
                                x = left_X;
                                noOfQuty = noOfQuty - 1;
                            }
                        }

                        bQty = false;
                        bInPart = false;
                        bLstRow = false;


                        
                        ZPN = "";
                        // The pn= value that triggered this block becomes the next part. The other
                        // attributes are cleared so none carry over, and ON returns to its
                        // starting string.
                        PN = TempPn;
                        Controlmanage = false;
                        MC = "";
                        TG = ""; GC = ""; ST3 = ""; ST4 = ""; ST5 = ""; ON = @"\,\";

                    }


                }
            }
            // Lowered after every line has been read.
            runSifToDWG = false;

                Cursor.Current = Cursors.Default;

                if (outPN.checkError == true)
                {
                    // tempPartNumber is shown as the part that was not found.
                    MessageBox.Show("Converting completed with error! " + outPN.tempPartNumber + " was not found");
                }
                else
                {
                    MessageBox.Show("Converting completed successfully");
                }


            
            
        }

        private void btnCanel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void radInsertIntoGrid_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio handlers fire on each switch, so each acts only when its own button
            // becomes checked.
            if (this.radInsertIntoGrid.Checked == true)
            {
                this.chkQtyInsertedInRows.Enabled = false;
                this.txtNumberOfColumns.Enabled = true;
            }
                
        }

        private void radInsertIntoColumn_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radInsertIntoColumn.Checked == true)
            {
                this.txtNumberOfColumns.Enabled = false;
                this.chkQtyInsertedInRows.Enabled = true;
            }
        }

        private void SifToDWG_Load(object sender, EventArgs e)
        {
            // Creates the catalog palette set if its reader control does not exist yet, and keeps
            // it hidden.
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
      
        protected override void Dispose( bool disposing )
        {
            // Only a disposing call releases the designer container; the base class cleanup runs
            // in both cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBrowseSIFFile = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.grpGlobalSetting = new System.Windows.Forms.GroupBox();
            this.lblDistance = new System.Windows.Forms.Label();
            this.cmbDistance = new System.Windows.Forms.ComboBox();
            this.chkIncludeQty = new System.Windows.Forms.CheckBox();
            this.grpPreferences = new System.Windows.Forms.GroupBox();
            this.lblNumberOfColumns = new System.Windows.Forms.Label();
            this.chkQtyInsertedInRows = new System.Windows.Forms.CheckBox();
            this.radInsertIntoColumn = new System.Windows.Forms.RadioButton();
            this.radInsertIntoGrid = new System.Windows.Forms.RadioButton();
            this.txtNumberOfColumns = new System.Windows.Forms.TextBox();
            this.btnCanel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpGlobalSetting.SuspendLayout();
            this.grpPreferences.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBrowseSIFFile
            // 
            this.lblBrowseSIFFile.AutoSize = true;
            this.lblBrowseSIFFile.Location = new System.Drawing.Point(13, 13);
            this.lblBrowseSIFFile.Name = "lblBrowseSIFFile";
            this.lblBrowseSIFFile.Size = new System.Drawing.Size(98, 13);
            this.lblBrowseSIFFile.TabIndex = 0;
            this.lblBrowseSIFFile.Text = "Browse for SIF File:";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(12, 29);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(149, 20);
            this.txtFileName.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(212, 26);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // grpGlobalSetting
            // 
            this.grpGlobalSetting.Controls.Add(this.lblDistance);
            this.grpGlobalSetting.Controls.Add(this.cmbDistance);
            this.grpGlobalSetting.Controls.Add(this.chkIncludeQty);
            this.grpGlobalSetting.Location = new System.Drawing.Point(12, 65);
            this.grpGlobalSetting.Name = "grpGlobalSetting";
            this.grpGlobalSetting.Size = new System.Drawing.Size(275, 62);
            this.grpGlobalSetting.TabIndex = 4;
            this.grpGlobalSetting.TabStop = false;
            this.grpGlobalSetting.Text = "Global Setting";
            // 
            // lblDistance
            // 
            this.lblDistance.AutoSize = true;
            this.lblDistance.Location = new System.Drawing.Point(134, 11);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Size = new System.Drawing.Size(132, 13);
            this.lblDistance.TabIndex = 2;
            this.lblDistance.Text = "Distance between Objects";
            // 
            // cmbDistance
            // 
            this.cmbDistance.FormattingEnabled = true;
            this.cmbDistance.Items.AddRange(new object[] {
            "0",
            "50",
            "75",
            "100",
            "125",
            "150",
            "175",
            "200"});
            this.cmbDistance.Location = new System.Drawing.Point(137, 33);
            this.cmbDistance.Name = "cmbDistance";
            this.cmbDistance.Size = new System.Drawing.Size(121, 21);
            this.cmbDistance.TabIndex = 1;
            // 
            // chkIncludeQty
            // 
            this.chkIncludeQty.AutoSize = true;
            this.chkIncludeQty.Location = new System.Drawing.Point(10, 27);
            this.chkIncludeQty.Name = "chkIncludeQty";
            this.chkIncludeQty.Size = new System.Drawing.Size(80, 17);
            this.chkIncludeQty.TabIndex = 0;
            this.chkIncludeQty.Text = "Include Qty";
            this.chkIncludeQty.UseVisualStyleBackColor = true;
            // 
            // grpPreferences
            // 
            this.grpPreferences.Controls.Add(this.lblNumberOfColumns);
            this.grpPreferences.Controls.Add(this.chkQtyInsertedInRows);
            this.grpPreferences.Controls.Add(this.radInsertIntoColumn);
            this.grpPreferences.Controls.Add(this.radInsertIntoGrid);
            this.grpPreferences.Controls.Add(this.txtNumberOfColumns);
            this.grpPreferences.Location = new System.Drawing.Point(12, 133);
            this.grpPreferences.Name = "grpPreferences";
            this.grpPreferences.Size = new System.Drawing.Size(275, 110);
            this.grpPreferences.TabIndex = 5;
            this.grpPreferences.TabStop = false;
            this.grpPreferences.Text = "Preferences";
            // 
            // lblNumberOfColumns
            // 
            this.lblNumberOfColumns.AutoSize = true;
            this.lblNumberOfColumns.Location = new System.Drawing.Point(7, 59);
            this.lblNumberOfColumns.Name = "lblNumberOfColumns";
            this.lblNumberOfColumns.Size = new System.Drawing.Size(69, 13);
            this.lblNumberOfColumns.TabIndex = 6;
            this.lblNumberOfColumns.Text = "# of Columns";
            // 
            // chkQtyInsertedInRows
            // 
            this.chkQtyInsertedInRows.AutoSize = true;
            this.chkQtyInsertedInRows.Location = new System.Drawing.Point(131, 78);
            this.chkQtyInsertedInRows.Name = "chkQtyInsertedInRows";
            this.chkQtyInsertedInRows.Size = new System.Drawing.Size(123, 17);
            this.chkQtyInsertedInRows.TabIndex = 5;
            this.chkQtyInsertedInRows.Text = "Qty inserted in Rows";
            this.chkQtyInsertedInRows.UseVisualStyleBackColor = true;
            // 
            // radInsertIntoColumn
            // 
            this.radInsertIntoColumn.AutoSize = true;
            this.radInsertIntoColumn.Location = new System.Drawing.Point(133, 29);
            this.radInsertIntoColumn.Name = "radInsertIntoColumn";
            this.radInsertIntoColumn.Size = new System.Drawing.Size(109, 17);
            this.radInsertIntoColumn.TabIndex = 4;
            this.radInsertIntoColumn.TabStop = true;
            this.radInsertIntoColumn.Text = "Insert into Column";
            this.radInsertIntoColumn.UseVisualStyleBackColor = true;
            this.radInsertIntoColumn.CheckedChanged += new System.EventHandler(this.radInsertIntoColumn_CheckedChanged);
            // 
            // radInsertIntoGrid
            // 
            this.radInsertIntoGrid.AutoSize = true;
            this.radInsertIntoGrid.Checked = true;
            this.radInsertIntoGrid.Location = new System.Drawing.Point(6, 29);
            this.radInsertIntoGrid.Name = "radInsertIntoGrid";
            this.radInsertIntoGrid.Size = new System.Drawing.Size(93, 17);
            this.radInsertIntoGrid.TabIndex = 3;
            this.radInsertIntoGrid.TabStop = true;
            this.radInsertIntoGrid.Text = "Insert into Grid";
            this.radInsertIntoGrid.UseVisualStyleBackColor = true;
            this.radInsertIntoGrid.CheckedChanged += new System.EventHandler(this.radInsertIntoGrid_CheckedChanged);
            // 
            // txtNumberOfColumns
            // 
            this.txtNumberOfColumns.Location = new System.Drawing.Point(6, 78);
            this.txtNumberOfColumns.Name = "txtNumberOfColumns";
            this.txtNumberOfColumns.Size = new System.Drawing.Size(69, 20);
            this.txtNumberOfColumns.TabIndex = 2;
            this.txtNumberOfColumns.Text = "10";
            // 
            // btnCanel
            // 
            this.btnCanel.Location = new System.Drawing.Point(12, 260);
            this.btnCanel.Name = "btnCanel";
            this.btnCanel.Size = new System.Drawing.Size(75, 23);
            this.btnCanel.TabIndex = 6;
            this.btnCanel.Text = "Cancel";
            this.btnCanel.UseVisualStyleBackColor = true;
            this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(212, 260);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SifToDWG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(301, 295);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCanel);
            this.Controls.Add(this.grpPreferences);
            this.Controls.Add(this.grpGlobalSetting);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.lblBrowseSIFFile);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(317, 334);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(317, 334);
            this.Name = "SifToDWG";
            this.Text = "SIF To Drawing";
            this.Load += new System.EventHandler(this.SifToDWG_Load);
            this.grpGlobalSetting.ResumeLayout(false);
            this.grpGlobalSetting.PerformLayout();
            this.grpPreferences.ResumeLayout(false);
            this.grpPreferences.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
