/*
 * Asks the user to pick block references in the active drawing, reads each one's extended data
 * registered under the application name "xData", and shows it as rows of a grid that fills this
 * form. The work runs from the form's Load event, so the selection prompt appears while the form
 * is opening. The table is built inside one transaction, which is committed before the grid is
 * bound to it. Each xdata value lands in the column whose index matches its position in the
 * buffer, and column 0 is kept for an auto-numbered Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using DataTable = System.Data.DataTable;
using DataColumn = System.Data.DataColumn;
using DataRow = System.Data.DataRow;

namespace prideRa
{
    public class DisplayXDataForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Rebuilt on every DisplayXData call and bound to the grid as its data source; it lives in
        /// memory, so it stays readable after the transaction ends.
        /// </summary>
        private DataTable dt;

        public DisplayXDataForm()
        {
            InitializeComponent();
        }

        private void DisplayXDataForm_Load(object sender, EventArgs e)
        {
            // Runs from the Load event wired in InitializeComponent, so the drawing selection
            // happens before the form is first shown.
            DisplayXData();
        }

        public void DisplayXData()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = HostApplicationServices.WorkingDatabase;
            // Disposing the transaction without Commit aborts it, so the early return on a
            // cancelled prompt leaves the drawing untouched.
            Transaction tr = db.TransactionManager.StartTransaction();

            using (tr)
            {
                try
                {
                    //-------get user select 
                    TypedValue[] filter = { new TypedValue((int)DxfCode.Start, "INSERT") };
                    // The filter on the DXF start code INSERT limits the picks to block
                    // references, which is what lets the cast in the loop below hold.
                    SelectionFilter SelFil = new SelectionFilter(filter);
                    PromptSelectionOptions PromptSelectionOptions = new PromptSelectionOptions();
                    PromptSelectionOptions.MessageForAdding = "Select block references: ";
                    PromptSelectionResult PromptSelectionResult = ed.GetSelection(PromptSelectionOptions, SelFil);
                    // Cancel or an empty pick ends here without building the table or adding a
                    // grid, leaving the form blank.
                    if (PromptSelectionResult.Status != PromptStatus.OK) return;
                    SelectionSet SS = PromptSelectionResult.Value;

                    ObjectId[] blkRecArr = SS.GetObjectIds();

                    // Only xdata registered under this exact application name is read; blocks
                    // without it are skipped.
                    string applicationName = "xData";

                    //---------making the data table for block result----

                    dt = new DataTable("xData");

                    
                    // The Id column numbers rows 1, 2, 3 and so on without the loop setting it,
                    // and the primary key set below relies on that uniqueness.
                    DataColumn id = new DataColumn("Id", System.Type.GetType("System.Int32"));
                    id.Unique = true;
                    id.AllowDBNull = false;
                    id.AutoIncrement = true;
                    id.AutoIncrementSeed = 1;
                    id.AutoIncrementStep = 1;
                    dt.Columns.Add(id);
                    //name the table headers
                    dt.Columns.Add("2d Block Name", typeof(string));
                    dt.Columns.Add("3d Block Name", typeof(string));
                    dt.Columns.Add("Part Number", typeof(string));
                    dt.Columns.Add("options", typeof(string));
                    dt.Columns.Add("iText", typeof(string));
                    dt.Columns.Add("iText2", typeof(string));
                    dt.Columns.Add("iText3", typeof(string));
                    dt.Columns.Add("iText4", typeof(string));
                    dt.Columns.Add("iText5", typeof(string));
                    dt.Columns.Add("iText6", typeof(string));
                    dt.Columns.Add("Default Block Height", typeof(string));
                    dt.Columns.Add("conn1", typeof(string));
                    dt.Columns.Add("conn2", typeof(string));
                    dt.Columns.Add("conn3", typeof(string));
                    dt.Columns.Add("conn4", typeof(string));
                    dt.Columns.Add("Part Description", typeof(string));
                    dt.Columns.Add("Extended Part Description", typeof(string));
                    dt.Columns.Add("Expanded Description", typeof(string));
                    dt.Columns.Add("Enterprise Code", typeof(string));
                    dt.Columns.Add("Catalog Code", typeof(string));
                    dt.Columns.Add("Enterprise Description", typeof(string));
                    dt.Columns.Add("Quantity", typeof(string));
                    dt.Columns.Add("Weight", typeof(string));
                    dt.Columns.Add("Volume", typeof(string));
                    dt.Columns.Add("List Price", typeof(string));
                    dt.Columns.Add("Model Description ", typeof(string));
                    dt.Columns.Add("Price Zone", typeof(string));
                    dt.Columns.Add("Image File Name", typeof(string));
                    dt.Columns.Add("Part classification", typeof(string));
                    dt.Columns.Add("Generic Code", typeof(string));
                    dt.Columns.Add("Table of Contents Index", typeof(string));

                    dt.PrimaryKey = new DataColumn[] { dt.Columns["Id"] };

                    //------get xdata from the selected block--------

                    foreach (var objId in blkRecArr)
                    {
                        BlockReference blkRef = (BlockReference)tr.GetObject(objId, OpenMode.ForRead);
                        // The returned buffer begins with the application name itself, followed by
                        // the stored values.
                        ResultBuffer rb = blkRef.GetXDataForApplication(applicationName);
                        if (blkRef != null && rb != null)
                        {
                            TypedValue[] XDataValue = rb.AsArray();
                            DataRow dr = dt.NewRow();
                            // Starting at 1 skips the leading name entry, and value j fills column
                            // j: for a buffer [name, A, B, C], A goes to "2d Block Name", B to "3d
                            // Block Name" and C to "Part Number", while Id auto-increments.
                            for (var j = 1; j < XDataValue.Length; j++)
                            {
                                dr[j] = XDataValue[j].Value;
                            }
                            dt.Rows.Add(dr);
                        }
                    }
                    // The commit happens before the grid is created, since the grid needs only the
                    // in-memory table.
                    tr.Commit();

                    // A new grid is created and docked to fill the form each time this runs.
                    DataGridView grid = new DataGridView();
                    grid.Dock = DockStyle.Fill;
                    grid.DataSource = dt;
                    this.Controls.Add(grid);
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    // Only AutoCAD runtime exceptions are caught and reported on the command line;
                    // other exception types propagate to the caller.
                    ed.WriteMessage("Exception: " + ex.Message);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer setup: fixes a 910 × 210 client area centred on screen and wires the Load event
        /// that triggers DisplayXData.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DisplayXDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(910, 210);
            this.Name = "DisplayXDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DisplayXDataForm";
            this.Load += new System.EventHandler(this.DisplayXDataForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
