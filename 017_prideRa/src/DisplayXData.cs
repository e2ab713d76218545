using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace prideRa
{
    using Autodesk.AutoCAD.ApplicationServices.Core;
    using Autodesk.AutoCAD.Runtime;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Linq;
    using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

    /// <summary>
    /// DisplayXData is a System.Windows.Forms.Form for database queries
    /// </summary>
   
    public class DisplayXData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Data adapter to connect to the DataBase
        /// </summary>
        SQLiteDataAdapter adapter = new SQLiteDataAdapter();
        // In this machine's temp folder, under a name of its own: EQC's spec file there (SimpleDataBase.pmx) has a password.
        static string path = System.IO.Path.GetTempPath() + "SimpleDataBase.xData.pmx";

        /// <summary>
        /// Connection String
        /// </summary>
        SQLiteConnection con = new SQLiteConnection(@"Data Source=" + path);
        SQLiteCommandBuilder cmb;

        /// <summary>
        /// Storage for a dataset
        /// </summary>
        private System.Data.DataSet ds;

        private ObjectId[] IdArrayXData;

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.BindingSource xDataTableBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn iDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dBLOCKNAMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dBLOCKNAMEDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn pARTNUMDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn oPTIONSDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iTEXTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iTEXT2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iTEXT3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iTEXT4DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iTEXT5DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iTEXT6DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dEFAULTBLOCKHEIGHTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cONN1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cONN2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cONN3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cONN4DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pARTDESCRIPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn eXTENDEDPARTDESCRIPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn eXPANDEDDESCRIPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn eNTERPRISECODEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cATALOGCODEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn eNTERPRISEDESCRIPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn qUANTITYDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn wEIGHTDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn vOLUMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lISTPRICEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mODELDESCRIPDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pRICEZONEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iMAGEFILENAMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pARTCLASSIFICATIONDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gENERICCODEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tABLEOFCONTENTSINDEXDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button btnClose;

        private System.ComponentModel.IContainer components = null;

        public DisplayXData()
        {
            InitializeComponent();
        }

        private void DisplayXData_Load(object sender, EventArgs e)
        {
            displayxDataFromDB();
        }

        private void displayxDataFromDB()
{
    Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor; // Ed is the editor
    Autodesk.AutoCAD.DatabaseServices.Database db = HostApplicationServices.WorkingDatabase; //db represents the opened database (either DWG or DXF)
    // Make a new transaction to access the objects in the database
    using (Transaction tr = db.TransactionManager.StartTransaction())
    {
        try
        {
            //make a new selectionfilter of allowed types
            TypedValue[] val = new TypedValue[] { new TypedValue((int)DxfCode.Start, "INSERT") };
            SelectionFilter filter = new SelectionFilter(val);

            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForAdding = "Select block references: ";
            PromptSelectionResult psr = ed.GetSelection(pso, filter);

            if (psr.Status != PromptStatus.OK) return;  //do nothing if none selected

            SelectionSet sset = psr.Value; //set a selectionset with the choosen objects
            ObjectId[] idArray = sset.GetObjectIds(); //get all objectID's

            con.Open();

            string CreateST = "DROP TABLE IF EXISTS xDataTable; CREATE TABLE xDataTable(ID INTEGER PRIMARY KEY  AUTOINCREMENT, '2D_BLOCK_NAME' CHAR(50), '3DBLOCK_NAME' CHAR(50), 'PART_NUM' CHAR(50), OPTIONS CHAR(50), iTEXT CHAR(50),iTEXT2 CHAR(50), iTEXT3 CHAR(50), iTEXT4 CHAR(50), iTEXT5 CHAR(50), iTEXT6 CHAR(50), 'DEFAULT_BLOCK_HEIGHT' CHAR(50), CONN1 CHAR(50), CONN2 CHAR(50), CONN3 CHAR(50), CONN4 CHAR(50), 'PART_DESCRIP' CHAR(50), 'EXTENDED_PART_DESCRIP' CHAR(50), 'EXPANDED_DESCRIP' CHAR(50),'ENTERPRISE_CODE' CHAR(50), 'CATALOG_CODE' CHAR(50), 'ENTERPRISE_DESCRIP' CHAR(50), QUANTITY CHAR(50), WEIGHT CHAR(50), VOLUME CHAR(50), 'LIST_PRICE' CHAR(50), 'MODEL_DESCRIP' CHAR(50), 'PRICE_ZONE' CHAR(50), 'IMAGE_FILE_NAME' CHAR(50),'PART_CLASSIFICATION' CHAR(50), 'GENERIC_CODE' CHAR(50), 'TABLE_OF_CONTENTS_INDEX' CHAR(50))";
            SQLiteCommand cmd = new SQLiteCommand(CreateST, con);
            cmd.ExecuteNonQuery();



            List<ObjectId> idsWithXData = new List<ObjectId>(); //the blocks given a row, in the order of the rows

            foreach (ObjectId id in idArray)
            {
                BlockReference bref;
                bref = (BlockReference)tr.GetObject(id, OpenMode.ForRead);
        

            ResultBuffer rb = bref.GetXDataForApplication("xData");

                if (bref != null)
                {
                    if (rb != null)
                    {
                        TypedValue[] myArray =  rb.AsArray();
                        
                        using (SQLiteTransaction sqlTransaction = con.BeginTransaction())
                        {
                            cmd.CommandText = InsertXDataSql;
                            AddXDataParameters(cmd, myArray);
                            cmd.ExecuteNonQuery();
                            sqlTransaction.Commit();
                        }
                        idsWithXData.Add(id);

                    }
                }

            }

            IdArrayXData = idsWithXData.ToArray();  //make an undo refference for the call after this

            tr.Commit();

            // We are going to load the data into the "table"
            // data adapter to get the information from the xDataTable table
            adapter = new SQLiteDataAdapter("SELECT * FROM xDataTable", con);

            // Create a new dataset to hold the information.
            ds = new DataSet();

            // Fill the dataset.
            adapter.Fill(ds);

            // Tell the data grid to use the xDataTable table as a source
            dataGridView1.DataSource = ds.Tables[0];
        }
        catch (Autodesk.AutoCAD.Runtime.Exception ex)
            { ed.WriteMessage("Exception: " + ex.Message); return; }  //catch errors
    }
}

        private const string InsertXDataSql =
            "INSERT INTO xDataTable ('2D_BLOCK_NAME', '3DBLOCK_NAME', 'PART_NUM', OPTIONS, iTEXT,iTEXT2, iTEXT3, iTEXT4, iTEXT5, iTEXT6, 'DEFAULT_BLOCK_HEIGHT', CONN1, CONN2, CONN3, CONN4, 'PART_DESCRIP', 'EXTENDED_PART_DESCRIP', 'EXPANDED_DESCRIP','ENTERPRISE_CODE', 'CATALOG_CODE', 'ENTERPRISE_DESCRIP', QUANTITY, WEIGHT, VOLUME, 'LIST_PRICE', 'MODEL_DESCRIP', 'PRICE_ZONE', 'IMAGE_FILE_NAME','PART_CLASSIFICATION', 'GENERIC_CODE', 'TABLE_OF_CONTENTS_INDEX') VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22, @p23, @p24, @p25, @p26, @p27, @p28, @p29, @p30, @p31);";

        /// <summary>
        /// Fills the insert parameters with the xData values 1 to 31
        /// </summary>
        private static void AddXDataParameters(SQLiteCommand cmd, TypedValue[] myArray)
        {
            cmd.Parameters.Clear();
            for (int i = 1; i <= 31; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, Convert.ToString(myArray[i].Value));
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (ds == null) { Close(); return; } //no selection was made: nothing to save

            cmb = new SQLiteCommandBuilder(adapter); //make a reference for the builder

            cmb.ConflictOption = ConflictOption.OverwriteChanges; //set db option

            adapter.Update(ds.Tables[0]); //tell the adapter to update the data

            GetArrayFromDB();  //call function to update xData

            con.Close(); //close the Database connection

            Close(); //close the datagrid
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close(); //this will be the datagrid
        }

        private void PopulateDatabase()
        {
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor; // Ed is the editor
            Autodesk.AutoCAD.DatabaseServices.Database db = HostApplicationServices.WorkingDatabase; //db represents the opened database (either DWG or DXF)
            // Make a new transaction to access the objects in the database
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    //make a new selectionfilter of allowed types
                    TypedValue[] val = new TypedValue[] { new TypedValue((int)DxfCode.Start, "INSERT") };
                    SelectionFilter filter = new SelectionFilter(val);

                    PromptSelectionOptions pso = new PromptSelectionOptions();
                    pso.MessageForAdding = "Select block references: ";
                    PromptSelectionResult psr = ed.GetSelection(pso, filter);

                    if (psr.Status != PromptStatus.OK) return;  //do nothing if none selected

                    SelectionSet sset = psr.Value; //set a selectionset with the choosen objects
                    ObjectId[] idArray = sset.GetObjectIds(); //get all objectID's

                    List<ObjectId> idsWithXData = new List<ObjectId>(); //the blocks given a row, in the order of the rows

                    foreach (ObjectId id in idArray)
                    {
                        BlockReference bref;
                        bref = (BlockReference)tr.GetObject(id, OpenMode.ForRead);

                        ResultBuffer rb = bref.GetXDataForApplication("xData");

                        if (bref != null && rb != null)
                        {
                             TypedValue[] myArray = rb.AsArray();
                             
                            con.Open();

                            using (SQLiteCommand cmd = new SQLiteCommand(con))
                            {
                                using (SQLiteTransaction sqlTransaction = con.BeginTransaction())
                                {
                                    cmd.CommandText = InsertXDataSql;
                                    AddXDataParameters(cmd, myArray);
                                    cmd.ExecuteNonQuery();
                                    sqlTransaction.Commit();
                                }
                            }

                            con.Close();
                            idsWithXData.Add(id);
                        }

                    }

                    IdArrayXData = idsWithXData.ToArray();  //make an undo refference for the call after this

                    tr.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                { ed.WriteMessage("Exception: " + ex.Message); return; }  //catch errors
            }
        }

        private void GetArrayFromDB() //this function updates xData from the database
                                      //the most critical part is to make sure the xData is made in the same order
                                      //as they are in the database
        {
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor; // Ed is the editor
            Autodesk.AutoCAD.DatabaseServices.Database db = HostApplicationServices.WorkingDatabase; //db represents the opened database (either DWG or DXF)
            // Make a new transaction to access the objects in the database
            Transaction tr = db.TransactionManager.StartTransaction();

            SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM xDataTable", con);
            SQLiteDataReader reader = cmd.ExecuteReader();

            List<string> values = new List<string>(); //key array for the query from database

            foreach (ObjectId id in IdArrayXData)  //idArrayXData holds all ObjectID's from the previous selectionfunction
            {
                reader.Read();  //read from first to last

                BlockReference bref; //assign bref to id
                bref = (BlockReference)tr.GetObject(id, OpenMode.ForWrite);

                for (int i = 1; i < reader.FieldCount; i++)  //fielcounter also look at the id of the table
                                                             //so we directly skip the first after loop
                {
                    values.Add(reader.GetValue(i).ToString());  //assign the right data to the key
                }

                string[] result = values.ToArray(); //all keydata goes in a string array to be collected later

                //rebuild the database in buffer format make sure the columns are themmed the same with xDataTable
                ResultBuffer xData = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "XData"),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[0]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[1]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[2]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[3]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[4]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[5]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[6]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[7]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[8]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[9]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[10]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[11]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[12]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[13]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[14]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[15]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[16]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[17]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[18]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[19]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[20]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[21]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[22]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[23]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[24]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[25]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[26]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[27]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[28]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[29]),
                                                      new TypedValue((int)DxfCode.ExtendedDataAsciiString, result[30])
                 );

                bref.XData = xData;
                xData.Dispose();
                values.Clear();

            }

            reader.Close();

            tr.Commit();
        }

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
            this.components = new System.ComponentModel.Container();
            this.btnSave = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.xDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xDataTableBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(2213, 489);
            this.btnSave.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(189, 42);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save Changes";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoGenerateColumns = true;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.DataSource = this.xDataTableBindingSource;
            this.dataGridView1.Location = new System.Drawing.Point(-6, 2);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 72;
            this.dataGridView1.Size = new System.Drawing.Size(2633, 462);
            this.dataGridView1.TabIndex = 2;
            // 
            // xDataTableBindingSource
            // 
            this.xDataTableBindingSource.DataMember = "xDataTable";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(2438, 489);
            this.btnClose.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(189, 42);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // DisplayXData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2657, 554);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.btnSave);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "DisplayXData";
            this.Text = "DisplayXData";
            this.Load += new System.EventHandler(this.DisplayXData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xDataTableBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
