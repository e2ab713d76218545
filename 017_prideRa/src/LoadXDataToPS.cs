/*
 * Collects the block references the user selects in the drawing and keeps those that are project
 * symbols with a part number. Each part is priced through the catalog palette, and its part,
 * option and block-link rows are stored in a SQLite specification file in the temp folder.
 * SelectXData drives the run: CreateDataBase creates or empties the tables, then each block either
 * adds one to the quantity of a matching row or inserts a new row, and the grid is filled from a
 * joined query and shown in a dialog. UpdateDataGridView writes edited rows back and then pushes
 * tags, codes and option strings from the database into block attributes. It finds the blocks
 * through the ObjectIds kept in IdArrayXData. ReOption re-prices one selected row's options. All
 * state is static and shared, so SelectXData must run before the update methods or ReOption.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Threading;
using System.Data;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.Runtime;
using static LanleVel.Specification.DataDefinitions;
using LanleVel.Specification;
using EnterpriseManagerControl.v8;

namespace prideRa
{
    class LoadXDataToPS
    {
        /// <summary>
        /// Temp folder plus a fixed file name, so every run in the same user session reuses one
        /// file; dbfile and con both point at it, which lets spDB and the raw SQL in this class
        /// work on the same tables.
        /// </summary>
        static string path = Path.GetTempPath() + "SimpleDataBase.pmx"; 
        static string dbfile = path;
        /// <summary>
        /// Built once when the class loads; statusDB tracks whether its CreateDatabase has already
        /// run in this session.
        /// </summary>
        static LanleVel.Specification.Database spDB = new LanleVel.Specification.Database(dbfile);
        /// <summary>
        /// partData, optionData, attributeData and blockData are reused for every block in the
        /// loop, so any field not reassigned keeps the value from the previous part; this is why
        /// Quantity and the option fields are reset after use.
        /// </summary>
        static ItemData partData = new ItemData();
        static OptionData optionData = new OptionData();
        static AttributeData attributeData = new AttributeData();
        static CADBlockInformation blockData = new CADBlockInformation();
        /// <summary>
        /// ObjectIds of the last accepted selection; every update method and ReOption loops over
        /// it, so it must be set by SelectXData first or the foreach on a null array throws and
        /// only the message box reports it.
        /// </summary>
        static ObjectId[] IdArrayXData;
        /// <summary>
        /// Overwritten by UpdateTagsFromDB with five tag values and by UpdateOptionFromDB with
        /// option segments, so its contents after a call depend on which method ran last.
        /// </summary>
        public static string[] newTagValues = new string[5];

        static string tempFileOutput = Common.Windows.GetTemporaryFile("txt");
        /// <summary>
        /// Option attribute string built by UpdateOptionFromDB and written to the block, in the
        /// form the selection loop later splits on backslashes.
        /// </summary>
        static string options = "";
        /// <summary>
        /// The grid and its DataSet come from the last SelectXData run; UpdateDataGridView and
        /// ReOption read their rows directly, so they need that run to have reached the grid setup.
        /// </summary>
        static DataGridView dataGridView;
        static DataSet ds;
        static SQLiteDataAdapter adapter = new SQLiteDataAdapter();
        static SQLiteCommandBuilder cmb;

        static string dbPassword = "<db-password>";
        /// <summary>
        /// One connection shared by every method; each opens and closes it around its own work, so
        /// calling Open while it is already open throws InvalidOperationException and every path
        /// has to close it before the next method runs.
        /// </summary>
        public static SQLiteConnection con = new SQLiteConnection("Data Source=" + path + ";Version=3;New=False;Compress=True; Password=" + dbPassword + "; ", true);

        /// <summary>
        /// False only until the first CreateDataBase call; after that the tables already exist and
        /// are emptied with DELETE instead of being created again.
        /// </summary>
        static bool statusDB = false;
        /// <summary>
        /// Part numbers inserted as new rows during the current selection; only a block whose part
        /// number is already in this list is checked against ITEM_DATA for a row to add to, so the
        /// first block of each part number always creates a row.
        /// </summary>
        static List<string> tempPartNumber = new List<string>();                        //Temp for list of part Id's found for performance
        /// <summary>
        /// True only while SelectXData runs its selection loop; the finally block sets it back to
        /// false even when an exception leaves the method.
        /// </summary>
        public static bool runEQC = false;

        /// <summary>
        /// Gives each selection an empty specification: the first call creates the database through
        /// spDB and later calls delete every row from the four tables, so quantities from an
        /// earlier run are never added to. Errors are shown in a message box and not rethrown, so
        /// SelectXData carries on even if clearing failed.
        /// </summary>
        public static void CreateDataBase()
        {
            try
            {
                if (statusDB == false)
                {
                    // The wait cursor is set only on the create branch and is not restored inside
                    // this method.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    spDB.CreateDatabase();
                    statusDB = true;
                }
                else
                {
                    // Requires con to be closed on entry; the clearing commands all run on this
                    // one open connection and it is closed once they finish.
                    con.Open();

                    string deleteData = "DELETE FROM  ATTRIBUTE_DATA ";
                    SQLiteCommand deleteAttributeData = new SQLiteCommand(deleteData, con);
                    deleteAttributeData.ExecuteNonQuery();

                    deleteData = "DELETE FROM  PART_OPTIONS  ";
                    deleteAttributeData = new SQLiteCommand(deleteData, con);
                    deleteAttributeData.ExecuteNonQuery();

                    deleteData = "DELETE FROM ITEM_DATA  ";
                    deleteAttributeData = new SQLiteCommand(deleteData, con);
                    deleteAttributeData.ExecuteNonQuery();

                    deleteData = "DELETE FROM CAD_BLOCK_DATA  ";
                    deleteAttributeData = new SQLiteCommand(deleteData, con);
                    deleteAttributeData.ExecuteNonQuery();

                    con.Close();
                }
            }
            catch (System.Exception ex)
            { MessageBox.Show("Problems occurred: " + ex.ToString()); }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Runs the whole selection pass: prompt, clear the tables, look up and tally each project
        /// symbol, commit, fill the grid and show the dialog modally. Only AutoCAD runtime
        /// exceptions are caught here; anything else, such as a FormatException from a number
        /// conversion, leaves the method after the finally block has disposed the transaction and
        /// cleared runEQC.
        /// </summary>
        public static void SelectXData()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = HostApplicationServices.WorkingDatabase;

            // Started before the try so the finally block can dispose it on every path, including
            // the early returns.
            Transaction acTrans = acCurDb.TransactionManager.StartTransaction();
            // Set to false when a block matches an existing row and gets added to it; reset to
            // true after each block so the next one starts as a candidate for insertion.
            bool newPart = true;
            char[] split = { '\\' };
            char[] splitComma = { ',' };
            int jd = 0;
            // foundCode and tempOption are declared outside the loop and never reset per block, so
            // the values left by an earlier block can take part in the "??" check for a later one.
            string foundCode = "";
            double TotalListPrice = 0.0;
            bool atLeastOnePS = false;

            string txt;
            int catalogId = 0;
            string option;
            string tempOption = "";

            // check to see if catalog has been opened
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                // The catalog palette owns the reader control used for pricing and the
                // mfgInfoReturned result, so it is created here if missing and then hidden, since
                // only its lookup is needed.
                CatalogPalette.CreateCatalogPalette();
                // Hide the Catalog Palette to prevent from cluttering the screen
                CatalogPalette.psPaletteSet.Visible = false;
            }

            ProgressMeter ps_ProgressBar = null;

            try
            {
                // A DXF start filter of "INSERT" limits the selection to block references, which
                // is what makes the later cast to BlockReference hold for every selected id.
                TypedValue[] di = new TypedValue[] { new TypedValue((int)DxfCode.Start, "INSERT") };

                // Select AcDbBlockReferences in graphics database model space only.
                //
                SelectionFilter filter = new SelectionFilter(di);
                PromptSelectionOptions opts = new PromptSelectionOptions();
                opts.MessageForAdding = "Select block references: ";
                PromptSelectionResult res = ed.GetSelection(opts, filter);

                //If no xData Selected return
                if (res.Status != PromptStatus.OK)
                    return;

                SelectionSet selSet = res.Value;
                // Step through the objects in the selection set
                ObjectId[] idArray = selSet.GetObjectIds();
                // Kept in a static field so the attribute update methods can walk the same blocks
                // after the dialog is used.
                IdArrayXData = idArray;

                //==========SQL Command=================  
                CreateDataBase();

                //Progress meter
                ps_ProgressBar = new ProgressMeter();

                // Set the maximum number of ticks in the progress bar
                int tickmax = idArray.Length;
                ps_ProgressBar.Start("Get selection");
                ps_ProgressBar.SetLimit(tickmax);

                //Flag set to prevent error when running from cust menu under alias *SPLC (optiona panel)
                runEQC = true;

                //Loop to get xData and enter into SQLITE DB
                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oi in idArray)
                {
                    // The 20 ms pause and DoEvents let the progress meter repaint for each block;
                    // with 100 blocks the pauses alone add about two seconds.
                    Thread.Sleep(20);
                    ps_ProgressBar.MeterProgress();
                    System.Windows.Forms.Application.DoEvents();

                    //Get the XData from AutoCAD
                    BlockReference brReader = (BlockReference)acTrans.GetObject(oi, OpenMode.ForRead);

                    //Make sure the block is a trn symbol
                    psAcCommon.psSymbol psSym1 = new psAcCommon.psSymbol();
                    // The entity is opened for write but only read; getPsSymbol runs only for
                    // bravitec, and the null test below covers it returning null.
                    if (acTrans.GetObject(oi, OpenMode.ForWrite) is Entity entity1 && entity1 != null)
                        if (psAcCommon.Methods.isThisAProjectSymbol(entity1.Id)) psSym1 = psAcCommon.getPsSymbolMethods.getPsSymbol(entity1.Id, null, false);
                    if (psSym1 != null)
                    {
                        // If this is one of the TRN symbols
                        if (!string.IsNullOrEmpty(psSym1.partNumber))
                        {
                            // Any block with a part number sets this, which later decides between
                            // the warning and the commit.
                            atLeastOnePS = true;

                            //Send the xdata to the Catalogreader dialog to look up the description
                            ManufactureInformation mfgInfo = new ManufactureInformation();
                            mfgInfo.Code = psSym1.enterpriseCode;
                            mfgInfo.CatalogInfo.Code = psSym1.catalogCode;
                            mfgInfo.CatalogInfo.Name = "";
                            mfgInfo.CatalogInfo.Version = "";
                            mfgInfo.PartInformation.ID = 0;
                            mfgInfo.PartInformation.Name = psSym1.partNumber;
                            mfgInfo.PartInformation.Description = "";

                            //Get Options from TRN Block
                            string[,] attributesTags = blockTools.Methods.getAllAttributeTagsAndValues(brReader, acCurDb);
                            // The options attribute holds backslash-separated codes; the values
                            // "\,", "," and "." are treated as no options and leave PartOptions as
                            // the request created it.
                            txt = psAcCommon.Methods.getOptionsAttributeValue(attributesTags, true);

                            if (!string.IsNullOrEmpty(txt) && txt != @"\," && txt != "," && txt != ".")
                            {
#pragma warning disable IDE0057 // Use range operator
                                txt = txt.ToString().TrimStart();
#pragma warning restore IDE0057 // Use range operator

                                // For example "\,\A\B" splits into "", ",", "A" and "B"; the test
                                // below drops the empty and comma pieces, leaving option codes A
                                // and B.
                                string[] stringOption = txt.Split('\\');

                                mfgInfo.PartInformation.PartOptions = [];
                                for (int i = 0; i < stringOption.Count(); i++)
                                {
                                    if (stringOption[i].ToString() != "" && stringOption[i].ToString() != ",")           //Prevent "\" and "," from being entered etc..
                                    {
                                        PartOptions partOption = new PartOptions
                                        {
                                            OptionGroup = "",
                                            SubOption = "",
                                            OptionID = 0,
                                            Code = stringOption[i],
                                            Description = "",
                                            Prompt = "",
                                            Price = "",
                                            Layer = "",
                                            Material = ""
                                        };

                                        mfgInfo.PartInformation.PartOptions.Add(partOption);
                                    }
                                }
                            }

                            //Calls c_MfgInformationChanged() to look up part and get all of the needed information
                            CatalogPaletteControl.catalogReaderControl1.PriceLine(mfgInfo, true, false);
                            ManufactureInformation mfginfoReturned = CatalogPaletteControl.mfgInfoReturned;

                            //Get part tags from TRN block
                            //If the TRN block does not have the information to find the part use the tags from the block
                            string[] TRN_blockTags = new string[5];
                            // The negated condition copies the five tags only when at least one of
                            // tags 1 to 4 is set and tag 5 is empty; for example tag 1 "A" with
                            // tag 5 blank copies all five, while any non-empty tag 5 leaves all
                            // five null and they become empty strings below.
                            if (!(((string.IsNullOrEmpty(psAcCommon.Methods.getTag1AttributeValue(attributesTags, true)))
                                    && (string.IsNullOrEmpty(psAcCommon.Methods.getTag2AttributeValue(attributesTags, true)))
                                    && (string.IsNullOrEmpty(psAcCommon.Methods.getTag3AttributeValue(attributesTags, true)))
                                    && (string.IsNullOrEmpty(psAcCommon.Methods.getTag4AttributeValue(attributesTags, true)))) ||
                                !string.IsNullOrEmpty(psAcCommon.Methods.getTag5AttributeValue(attributesTags, true))))
                            {

                                TRN_blockTags[0] = psAcCommon.Methods.getTag1AttributeValue(attributesTags, true);
                                TRN_blockTags[1] = psAcCommon.Methods.getTag2AttributeValue(attributesTags, true);
                                TRN_blockTags[2] = psAcCommon.Methods.getTag3AttributeValue(attributesTags, true);
                                TRN_blockTags[3] = psAcCommon.Methods.getTag4AttributeValue(attributesTags, true);
                                TRN_blockTags[4] = psAcCommon.Methods.getTag5AttributeValue(attributesTags, true);
                            }
                            // Null and "." both become "", the same normal form the insert path
                            // stores, so the SequenceEqual against the ITEM_DATA tags compares
                            // like with like.
                            if (TRN_blockTags[0] == null || TRN_blockTags[0] == ".") { TRN_blockTags[0] = ""; }
                            if (TRN_blockTags[1] == null || TRN_blockTags[1] == ".") { TRN_blockTags[1] = ""; }
                            if (TRN_blockTags[2] == null || TRN_blockTags[2] == ".") { TRN_blockTags[2] = ""; }
                            if (TRN_blockTags[3] == null || TRN_blockTags[3] == ".") { TRN_blockTags[3] = ""; }
                            if (TRN_blockTags[4] == null || TRN_blockTags[4] == ".") { TRN_blockTags[4] = ""; }


                            //Get options selected from TRN block
                            string[] TRN_blockOptions = [];
                            // The options attribute is read and cleaned again here into its own
                            // array, which is compared with stored option codes.
                            string trnBlockOptions = psAcCommon.Methods.getOptionsAttributeValue(attributesTags, true);

                            if (!string.IsNullOrEmpty(trnBlockOptions) && trnBlockOptions != "." && trnBlockOptions != @"\," && trnBlockOptions != ",")
                            {
#pragma warning disable IDE0057 // Use range operator
                                // Leading spaces are trimmed first so the split and the empty and
                                // comma filter see the same shape as in the lookup request above.
                                option = trnBlockOptions.ToString().TrimStart();                               //Make sure first part not " \0  "
#pragma warning restore IDE0057 // Use range operator
                                TRN_blockOptions = option.Split('\\');
                                List<string> TRN_options = [];

                                for (int i = 0; i < TRN_blockOptions.Count(); i++)
                                {
                                    if (TRN_blockOptions[i].ToString() != "" && TRN_blockOptions[i].ToString() != ",")           //Prevent "\" and "," from being entered etc..
                                    {
                                        TRN_options.Add(TRN_blockOptions[i].ToString());
                                    }
                                }
                                TRN_blockOptions = TRN_options.ToArray();
                            }

                            if (brReader != null)
                            {
                                // The part number comes from the block attribute, not from the
                                // symbol data, and it is this value that is matched against
                                // tempPartNumber and stored in ITEM_DATA.
                                string partNumber = psAcCommon.Methods.getPartNumAttributeValue(attributesTags, true);
                                // With nothing inserted yet there is nothing to add to, so the
                                // first block always goes to the insert branch.
                                if (tempPartNumber.Count == 0) { }              //Basically skips the loop if this our first item
                                else
                                {
                                    bool hasFound = false;
                                    // Scans earlier part numbers until one row has been
                                    // incremented; jd is shared and reset to zero after each
                                    // block.
                                    for (jd = 0; jd < tempPartNumber.Count() && hasFound == false; jd++)
                                    {
                                        if (jd < tempPartNumber.Count())
                                        {
                                            // Only an exact part number match triggers database
                                            // work; one part number can own several ITEM_DATA rows
                                            // that differ by tags or options.
                                            if (tempPartNumber[jd] == partNumber)
                                            {
                                                //If the part is found in the catalog get the foreign key and compare
                                                con.Open();

                                                //Get part Id
                                                SQLiteCommand cmd0 = new SQLiteCommand("SELECT ID FROM ITEM_DATA WHERE PART_NUM = @partNum", con);
                                                cmd0.Parameters.AddWithValue("@partNum", tempPartNumber[jd]);
                                                SQLiteDataReader reader0 = cmd0.ExecuteReader();

                                                List<string> SQLPartId = [];

                                                while (reader0.Read())
                                                {
                                                    SQLPartId.Add(reader0.GetValue(0).ToString());
                                                }
                                                string[] SQL_PartId = SQLPartId.ToArray();
                                                reader0.Close();
                                                con.Close();

                                                //Test Tags for correct part
                                                for (int t = 0; t < SQL_PartId.Length; t++)
                                                {
                                                    con.Open();
                                                    SQLiteCommand cmd = new SQLiteCommand("SELECT TAG1, TAG2, TAG3, TAG4, TAG5 FROM ITEM_DATA WHERE ID = @id", con);
                                                    cmd.Parameters.AddWithValue("@id", SQL_PartId[t]);
                                                    SQLiteDataReader reader = cmd.ExecuteReader();

                                                    List<string> SQLbuffer = [];
                                                    //Fill SQLite items into a string to be able to compare SQLite tags with xData tags
                                                    reader.Read();

                                                    for (int i = 0; i < reader.FieldCount; i++)
                                                    {
                                                        SQLbuffer.Add(reader.GetValue(i).ToString());
                                                    }
                                                    string[] SQL_TagValues = SQLbuffer.ToArray();
                                                    reader.Close();
                                                    con.Close();

                                                    //Compare Tags
                                                    if (SQL_TagValues.SequenceEqual(TRN_blockTags))
                                                    {
                                                        //Test Options
                                                        con.Open();
                                                        SQLiteCommand cmd1 = new SQLiteCommand("SELECT CODE FROM PART_OPTIONS WHERE PART_ID = @partId", con);
                                                        cmd1.Parameters.AddWithValue("@partId", SQL_PartId[t]);
                                                        SQLiteDataReader reader1 = cmd1.ExecuteReader();

                                                        List<string> SQLbuffer1 = [];

                                                        while (reader1.Read())
                                                        {
                                                            SQLbuffer1.Add(reader1.GetValue(0).ToString());
                                                        }
                                                        string[] SQL_Options = SQLbuffer1.ToArray();
                                                        if (SQLbuffer1.Count() > 0)
                                                        {
                                                            // The last stored option code and the block's last
                                                            // option are kept for the "??" special case below.
                                                            foundCode = SQLbuffer1.Last().ToString();
                                                        }
                                                        if (TRN_blockOptions.Length != 0)
                                                        {
                                                            tempOption = TRN_blockOptions.Last();
                                                        }
                                                        // When the row's last stored code is "??" and the
                                                        // block's last option is "?", the block's options
                                                        // are replaced by the single code "??"; a stored
                                                        // list of exactly "??" then matches a block whose
                                                        // options end in "?".
                                                        if ((foundCode == "??" && tempOption != "??") && (tempOption == "?"))
                                                        {
                                                            TRN_blockOptions = [];
                                                            TRN_blockOptions = (TRN_blockOptions.Concat(new string[] { "??" })).ToArray();
                                                        }

                                                        reader1.Close();
                                                        con.Close();

                                                        //Compare Options
                                                        if (SQL_Options.SequenceEqual(TRN_blockOptions))
                                                        {
                                                            //Since This part is in the catalog increment the quantaty
                                                            con.Open();
                                                            SQLiteCommand cmd2 = new SQLiteCommand("SELECT QTY FROM ITEM_DATA WHERE ID = @id ", con);
                                                            cmd2.Parameters.AddWithValue("@id", SQL_PartId[t]);
                                                            SQLiteDataReader reader2 = cmd2.ExecuteReader();

                                                            List<string> SQLbuffer2 = [];

                                                            while (reader2.Read())
                                                            {
                                                                SQLbuffer2.Add(reader2.GetValue(0).ToString());
                                                            }
                                                            string[] SQL_qty = SQLbuffer2.ToArray();

                                                            reader2.Close();

                                                            newPart = false;
                                                            // Each matching block adds its own quantity attribute,
                                                            // read as for a new part (a fraction counts as 1); a
                                                            // stored 2 and a block of 2 give 4.
                                                            double blockQuantity = Convert.ToDouble(psAcCommon.Methods.getQtyAttributeValue(attributesTags, true));
                                                            if (blockQuantity % 1 != 0) { blockQuantity = 1; }
                                                            partData.Quantity = Convert.ToDouble(SQL_qty[0]) + blockQuantity;
                                                            blockData.BlockID = oi.ToString();
                                                            blockData.PartID = Convert.ToInt32(SQL_PartId[t].ToString());
                                                            blockData.DrawingName = "";

                                                            // The block is still linked to the shared part ID,
                                                            // so the update methods can find this block's row
                                                            // through CAD_BLOCK_DATA.
                                                            spDB.InsertCADBlockInformation(blockData);
                                                            // con stays open from the quantity read through both
                                                            // updates and is closed only after the extended
                                                            // price is written.
                                                            string stm = "UPDATE ITEM_DATA SET QTY = @qty WHERE ID = @id ";
                                                            SQLiteCommand cmd3 = new SQLiteCommand(stm, con);
                                                            cmd3.Parameters.AddWithValue("@qty", partData.Quantity.ToString());
                                                            cmd3.Parameters.AddWithValue("@id", SQL_PartId[t]);
                                                            cmd3.ExecuteNonQuery();

                                                            //Update Extended List Price
                                                            SQLiteCommand cmd4 = new SQLiteCommand("SELECT LIST_PRICE FROM ITEM_DATA WHERE ID = @id ", con);
                                                            cmd4.Parameters.AddWithValue("@id", SQL_PartId[t]);
                                                            SQLiteDataReader reader4 = cmd4.ExecuteReader();

                                                            List<string> SQLbuffer3 = [];

                                                            while (reader4.Read())
                                                            {
                                                                SQLbuffer3.Add(reader4.GetValue(0).ToString());
                                                            }
                                                            string[] SQL_price = SQLbuffer3.ToArray();
                                                            reader4.Close();


                                                            stm = "UPDATE ITEM_DATA SET LIST_PRICE_EXT = @listPriceExt WHERE ID = @id ";
                                                            cmd3 = new SQLiteCommand(stm, con);
                                                            // Extended price is the new quantity times the
                                                            // stored unit price, for example 3 × 12.50 gives
                                                            // 37.50, stored as text.
                                                            cmd3.Parameters.AddWithValue("@listPriceExt", (partData.Quantity * Convert.ToDouble(SQL_price[0])).ToString());
                                                            cmd3.Parameters.AddWithValue("@id", SQL_PartId[t]);
                                                            cmd3.ExecuteNonQuery();

                                                            // Reset so the quantity used for this increment does
                                                            // not reach the next part written through partData.
                                                            partData.Quantity = 0;

                                                            // Ends the scan of earlier part numbers; the loop
                                                            // over candidate row IDs for this part number still
                                                            // runs its remaining passes.
                                                            hasFound = true;
                                                            con.Close();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }


                                //If the part is not in the catalog enter it
                                if (newPart)
                                {
                                    partData.CatalogCode = psAcCommon.Methods.getCatalogCodeAttributeValue(attributesTags, false);
                                    partData.PartNumber = partNumber;
                                    partData.EnterpriseCode = mfginfoReturned.Code;
                                    // Quantity comes from the block's qty attribute; a null string
                                    // converts to 0, while non-numeric text throws a
                                    // FormatException that the AutoCAD-only catch does not handle.
                                    partData.Quantity = Convert.ToDouble(psAcCommon.Methods.getQtyAttributeValue(attributesTags, true));
                                    // Fractional quantities fall back to 1, so 2.5 becomes 1 while
                                    // 3 stays 3.
                                    if (partData.Quantity % 1 != 0) { partData.Quantity = 1; }
                                    partData.PartDescription = mfginfoReturned.PartInformation.Description;
                                    partData.BlockId = oi.ToString();
                                    // Recording the number lets later blocks with the same part
                                    // number look for this row and add to it.
                                    tempPartNumber.Add(partNumber);

                                    //Transfer xData that is not included in the catalog
                                    txt = psAcCommon.Methods.getTag1AttributeValue(attributesTags, true);
                                    if (txt == ".") { txt = ""; }
                                    partData.Tag1 = txt;
                                    txt = psAcCommon.Methods.getTag2AttributeValue(attributesTags, true);
                                    if (txt == ".") { txt = ""; }
                                    partData.Tag2 = txt;
                                    txt = psAcCommon.Methods.getTag3AttributeValue(attributesTags, true);
                                    if (txt == ".") { txt = ""; }
                                    partData.Tag3 = txt;
                                    txt = psAcCommon.Methods.getTag4AttributeValue(attributesTags, true);
                                    if (txt == ".") { txt = ""; }
                                    partData.Tag4 = txt;
                                    txt = psAcCommon.Methods.getTag5AttributeValue(attributesTags, true);
                                    if (txt == ".") { txt = ""; }
                                    partData.Tag5 = txt;
                                    partData.ListPrice = mfginfoReturned.PartInformation.ListPrice;
                                    // The extended price is the quantity times one unit's price.
                                    partData.ListPriceExtended = partData.Quantity * partData.ListPrice;
                                    // InsertItemData returns the new row's ID, which becomes the
                                    // foreign key for the block link and the option rows.
                                    catalogId = spDB.InsertItemData(partData);

                                    blockData.BlockID = oi.ToString();
                                    blockData.PartID = catalogId;
                                    blockData.DrawingName = "";
                                    int z = spDB.InsertCADBlockInformation(blockData);

                                    optionData.PartID = catalogId;

                                    // The options are written only when the block's options
                                    // attribute is something other than empty, ".", "\," or ",\";
                                    // the option details themselves come from the catalog result,
                                    // not from the attribute.
                                    if (!string.IsNullOrEmpty(trnBlockOptions) && trnBlockOptions != "." && trnBlockOptions != @"\," && trnBlockOptions != @",\")
                                    {
                                        int count = mfginfoReturned.PartInformation.PartOptions.Count();
                                        string strCode = "";
                                        string strPrompt = "";
                                        string strDescription = "";
                                        string strPrice = "";

                                        // Codes are joined with spaces and prompts, descriptions
                                        // and prices with commas, each with a trailing separator;
                                        // options A and B give "A B ", which splits into "A", "B"
                                        // and a final empty element.
                                        for (int i = 0; i < count; i++)
                                        {
                                            strCode += mfginfoReturned.PartInformation.PartOptions[i].Code + " ";
                                            strPrompt += mfginfoReturned.PartInformation.PartOptions[i].Prompt + ",";
                                            strDescription += mfginfoReturned.PartInformation.PartOptions[i].Description + ",";
                                            strPrice += mfginfoReturned.PartInformation.PartOptions[i].Price + ",";
                                        }

                                        string[] stringCode = strCode.Split(' ');
                                        string[] stringCodeNoSpace = stringCode.Take(stringCode.Count() - 1).ToArray();
                                        string[] stringPrompt = strPrompt.Split(splitComma);
                                        string[] stringDescription = strDescription.Split(splitComma);
                                        string[] stringPrice = strPrice.Split(splitComma);
                                        int id = 0;
                                        int ip = 0;
                                        int pb = 0;
                                        // The loop stops at the first empty code, normally the
                                        // trailing element, so one option row is written per
                                        // returned code; a separator inside a value would split it
                                        // and shift the pairing of codes with details.
                                        foreach (string item in stringCode)
                                        {
                                            if (!string.IsNullOrEmpty(item))
                                                optionData.Code = item.ToString();

                                            if (string.IsNullOrEmpty(item))
                                                break;

                                            // The breaks make each nested loop run at most once,
                                            // so each code takes the next description, prompt and
                                            // price in turn when the loop conditions let it; id,
                                            // ip and pb only move forward.
                                            while (id < stringDescription.Length)
                                            {
                                                optionData.Description = stringDescription[id].ToString();
                                                id++;
                                                while (ip < stringPrompt.Length)
                                                {
                                                    optionData.Prompt = stringPrompt[ip].ToString();
                                                    ip++;
                                                    while (pb < stringPrice.Length)
                                                    {
                                                        // A non-empty price text must parse as a number;
                                                        // double.Parse throws FormatException otherwise, and
                                                        // that exception is not caught in this method.
                                                        optionData.Price = string.IsNullOrEmpty(stringPrice[pb]) ? 0.0 : double.Parse(stringPrice[pb].ToString());
                                                        pb++;
                                                        break;
                                                    }
                                                    break;
                                                }
                                                break;
                                            }

                                            // One PART_OPTIONS row per code, tied to the new part
                                            // through optionData.PartID.
                                            spDB.InsertPartOptions(optionData);

                                            // The reset values are written for the next code if
                                            // the inner loops do not assign new ones.
                                            optionData.Prompt = " ";
                                            optionData.Description = " ";
                                            optionData.Price = 0.0;
                                        }
                                    }

                                    attributeData.PartId = catalogId;
                                }
                                // Reset after every project symbol so the next block starts as a
                                // new part until a match proves otherwise.
                                newPart = true;
                            }
                        }
                    }
                    jd = 0;
                }

                // With no bravitec the method returns without committing and without
                // opening the grid; the tables were already emptied by CreateDataBase.
                if (!atLeastOnePS)
                {
                    MessageBox.Show("No Project Symbol blocks in selection", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Cleared so the next run does not try to add to rows that were deleted.
                tempPartNumber.Clear();

                //Commit
                acTrans.Commit();

                //Fill Data Grid View
                con.Open();

                // One row per item: GROUP_CONCAT joins each option column with CHAR(13), so codes
                // A and B show as "A" and "B" on separate lines in one cell. The left join keeps
                // items that have no attribute row, and rows with a null or blank part number are
                // left out.
                adapter = new SQLiteDataAdapter(@"SELECT ITEM_DATA.ID, ENT_CODE, CAT_CODE, QTY, PART_NUM, PART_DESC, TAG1, TAG2, TAG3, TAG4, TAG5,  SPECIAL_NUMBER, 
                                                (SELECT GROUP_CONCAT(PART_OPTIONS.PROMPT, CHAR(13)) FROM PART_OPTIONS WHERE ITEM_DATA.ID = PART_OPTIONS.PART_ID ) AS PROMPT,
                                                (SELECT GROUP_CONCAT(PART_OPTIONS.CODE, CHAR(13)) FROM PART_OPTIONS WHERE ITEM_DATA.ID = PART_OPTIONS.PART_ID ) AS CODE,
                                                (SELECT GROUP_CONCAT(PART_OPTIONS.DESCRIPTION, CHAR(13)) FROM PART_OPTIONS WHERE ITEM_DATA.ID = PART_OPTIONS.PART_ID ) AS DESCRIPTION,
                                                (SELECT GROUP_CONCAT(PART_OPTIONS.PRICE, CHAR(13)) FROM PART_OPTIONS WHERE ITEM_DATA.ID = PART_OPTIONS.PART_ID) AS PRICE,
                                                LIST_PRICE, LIST_PRICE_EXT,
                                                ATTRIBUTE_DATA.NOTE AS ATTR_NOTE,
                                                ATTRIBUTE_DATA.DESCRIPTION AS ATTR_DESC
                                                FROM ITEM_DATA
                                                LEFT JOIN ATTRIBUTE_DATA ON  ITEM_DATA.ID = ATTRIBUTE_DATA.PART_ID
					    			            WHERE PART_NUM IS NOT NULL and PART_NUM != ''
					    			            ORDER BY ITEM_DATA.ID", con);

                ds = new DataSet();
                // Fill opens and closes a closed connection itself, and leaves it open when it was
                // already open, so the explicit Close after it is still needed.
                adapter.Fill(ds);
                con.Close();


                DisplayFromDB ps_DisplayFromDB = new DisplayFromDB();
                dataGridView = ps_DisplayFromDB.GetView();
                // The column indices used below follow the SELECT order: 0 ID, 1 ENT_CODE, 2
                // CAT_CODE, 3 QTY, 4 PART_NUM, 5 PART_DESC, 6 to 10 tags, 11 SPECIAL_NUMBER, 12 to
                // 15 option columns, 16 LIST_PRICE and 17 LIST_PRICE_EXT; changing the query order
                // means changing every number.
                dataGridView.DataSource = ds.Tables[0];
                dataGridView.RowHeadersVisible = false;
                dataGridView.AllowUserToAddRows = false;
                dataGridView.Columns["SPECIAL_NUMBER"].Visible = false;
                dataGridView.Columns["ATTR_NOTE"].Visible = false;
                dataGridView.Columns["ATTR_DESC"].Visible = false;

                // Columns left editable are ID, ENT_CODE, CAT_CODE, the five tags and the hidden
                // attribute columns; UpdateDataGridView reads the code and tag edits through
                // EditedFormattedValue.
                dataGridView.Columns[3].ReadOnly = true;                        //Quantity
                dataGridView.Columns[4].ReadOnly = true;                        //Part Number
                dataGridView.Columns[5].ReadOnly = true;                        //Part Description
                dataGridView.Columns[11].ReadOnly = true;                       //SPECIAL_NUMBER
                dataGridView.Columns[12].ReadOnly = true;                       //PROMPT
                dataGridView.Columns[13].ReadOnly = true;                       //CODE
                dataGridView.Columns[14].ReadOnly = true;                       //DESCRIPTION
                dataGridView.Columns[15].ReadOnly = true;                       //PRICE
                dataGridView.Columns[16].ReadOnly = true;                       //LIST_PRICE
                dataGridView.Columns[17].ReadOnly = true;                       //LIST_PRICE_EXT

                dataGridView.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[8].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[9].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[10].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[12].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[13].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[14].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView.Columns[15].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView.Columns[16].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView.Columns[17].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                //Set column names
                dataGridView.Columns[1].HeaderCell.Value = "Manufacture Code";
                dataGridView.Columns[2].HeaderCell.Value = "Catalog Code";
                dataGridView.Columns[3].HeaderCell.Value = "Quantity";
                dataGridView.Columns[4].HeaderCell.Value = "Part Number";
                dataGridView.Columns[5].HeaderCell.Value = "Part Description";
                dataGridView.Columns[6].HeaderCell.Value = "Tag 1";
                dataGridView.Columns[7].HeaderCell.Value = "Tag 2";
                dataGridView.Columns[8].HeaderCell.Value = "Tag 3";
                dataGridView.Columns[9].HeaderCell.Value = "Tag 4";
                dataGridView.Columns[10].HeaderCell.Value = "Tag 5";
                dataGridView.Columns[12].HeaderCell.Value = "Option Prompt";
                dataGridView.Columns[13].HeaderCell.Value = "Option Code";
                dataGridView.Columns[14].HeaderCell.Value = "Option Description";
                dataGridView.Columns[15].HeaderCell.Value = "Option Price";
                dataGridView.Columns[16].HeaderCell.Value = "Unit Price";
                dataGridView.Columns[17].HeaderCell.Value = "Unit Price Ext";

                //Set minimum column width
                dataGridView.Columns[1].MinimumWidth = 120; //  "ENT_CODE";
                dataGridView.Columns[2].MinimumWidth = 100; //  "CAT_CODE";
                dataGridView.Columns[3].MinimumWidth = 50; //  "QTY";
                dataGridView.Columns[4].MinimumWidth = 120; // "PART_NUM";
                dataGridView.Columns[5].MinimumWidth = 120; // "PART_DESC";
                dataGridView.Columns[6].MinimumWidth = 50; //  "TAG1";
                dataGridView.Columns[7].MinimumWidth = 50; //  "TAG2";
                dataGridView.Columns[8].MinimumWidth = 50; //  "TAG3";
                dataGridView.Columns[9].MinimumWidth = 50; //  "TAG4";
                dataGridView.Columns[10].MinimumWidth = 50; // "TAG5";
                dataGridView.Columns[12].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; //  "PROMPT";
                dataGridView.Columns[13].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; //  "CODE";
                dataGridView.Columns[14].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; //  "DESCRIPTION";
                dataGridView.Columns[15].MinimumWidth = 100; //  "Option Price";
                dataGridView.Columns[16].MinimumWidth = 100; //  "Unit Price";
                dataGridView.Columns[17].MinimumWidth = 100; //  "Unit Price Ext";

                //Set column format
                dataGridView.Columns[15].DefaultCellStyle.Format = "N2";
                dataGridView.Columns[16].DefaultCellStyle.Format = "N2";
                dataGridView.Columns[17].DefaultCellStyle.Format = "N2";

                //Allow text to wrap
                dataGridView.Columns[12].DefaultCellStyle.WrapMode = DataGridViewTriState.True; //  "Option Prompt";
                dataGridView.Columns[13].DefaultCellStyle.WrapMode = DataGridViewTriState.True; //  "Option Code";
                dataGridView.Columns[14].DefaultCellStyle.WrapMode = DataGridViewTriState.True; //  "Option Description";
                dataGridView.Columns[15].DefaultCellStyle.WrapMode = DataGridViewTriState.True; //  "Option Price";

                dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;

                //Add total
                for (int i = 0; i < dataGridView.Rows.Count; i++)
                {
                    TotalListPrice += Convert.ToDouble(dataGridView.Rows[i].Cells["LIST_PRICE_EXT"].Value.ToString());
                }
                ps_DisplayFromDB.TotalListPrice(TotalListPrice);

                ps_ProgressBar.Stop();
                ps_ProgressBar = null;

                // Modal, so the code below runs only after the dialog closes; the grid and
                // IdArrayXData stay in the static fields for the update methods.
                ps_DisplayFromDB.ShowDialog();

                // The transaction was already committed; disposing it here and again in finally is
                // harmless because Dispose can be called more than once.
                acTrans.Dispose();
                con.Close();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            { ed.WriteMessage("Exception: " + ex.Message); }
            finally
            {
                acTrans.Dispose();
                ps_ProgressBar?.Stop();
                con.Close();
                runEQC = false;
            }
        }

        //========================Replace Methods======================================
        public static void UpdateDataGridView()
        {
            // Writes every grid row back to ITEM_DATA by ID, then copies tags, enterprise and
            // catalog codes, and options from the database into the selected blocks' attributes.
            // The database is updated first because the three attribute methods read their values
            // from it, not from the grid.
            con.Open();

            for (int i = 0; i < dataGridView.Rows.Count; i++)
            {
                // The null-conditional and coalesce turn a null cell into ""; DBNull cells also
                // give "" through ToString. Editable columns use EditedFormattedValue so text
                // still being typed in a cell is included, and both codes are uppercased.
                string id = dataGridView.Rows[i].Cells["ID"].Value?.ToString() ?? "";
                string entCode = dataGridView.Rows[i].Cells["ENT_CODE"].EditedFormattedValue?.ToString().ToUpper() ?? "";
                string catCode = dataGridView.Rows[i].Cells["CAT_CODE"].EditedFormattedValue?.ToString().ToUpper() ?? "";
                string qty = dataGridView.Rows[i].Cells["QTY"].Value?.ToString() ?? "";
                string partNum = dataGridView.Rows[i].Cells["PART_NUM"].Value?.ToString() ?? "";
                string partDesc = dataGridView.Rows[i].Cells["PART_DESC"].Value?.ToString() ?? "";
                string tag1 = dataGridView.Rows[i].Cells["TAG1"].EditedFormattedValue?.ToString() ?? "";
                string tag2 = dataGridView.Rows[i].Cells["TAG2"].EditedFormattedValue?.ToString() ?? "";
                string tag3 = dataGridView.Rows[i].Cells["TAG3"].EditedFormattedValue?.ToString() ?? "";
                string tag4 = dataGridView.Rows[i].Cells["TAG4"].EditedFormattedValue?.ToString() ?? "";
                string tag5 = dataGridView.Rows[i].Cells["TAG5"].EditedFormattedValue?.ToString() ?? "";
                string listPrice = dataGridView.Rows[i].Cells["LIST_PRICE"].Value?.ToString() ?? "";
                string listPriceExt = dataGridView.Rows[i].Cells["LIST_PRICE_EXT"].Value?.ToString() ?? "";
                string specialNumber = dataGridView.Rows[i].Cells["SPECIAL_NUMBER"].Value?.ToString() ?? "";
                string attrNote = dataGridView.Rows[i].Cells["ATTR_NOTE"].Value?.ToString() ?? "";
                string attrDesc = dataGridView.Rows[i].Cells["ATTR_DESC"].Value?.ToString() ?? "";

                // Every column is bound as a string, so SQLite's column affinity decides how QTY
                // and the prices are stored; a row whose ID no longer exists updates nothing.
                string stm = @"
            UPDATE ITEM_DATA
               SET ENT_CODE         = @ent_code,
                   CAT_CODE         = @cat_code,
                   QTY              = @qty,
                   PART_NUM         = @part_num,
                   PART_DESC        = @part_desc,
                   TAG1             = @tag1,
                   TAG2             = @tag2,
                   TAG3             = @tag3,
                   TAG4             = @tag4,
                   TAG5             = @tag5,
                   LIST_PRICE       = @list_price,
                   LIST_PRICE_EXT   = @list_price_ext,
                   SPECIAL_NUMBER   = @special_number
             WHERE ID = @id";

                using (var cmd = new SQLiteCommand(stm, con))
                {
                    cmd.Parameters.AddWithValue("@ent_code", entCode);
                    cmd.Parameters.AddWithValue("@cat_code", catCode);
                    cmd.Parameters.AddWithValue("@qty", qty);
                    cmd.Parameters.AddWithValue("@part_num", partNum);
                    cmd.Parameters.AddWithValue("@part_desc", partDesc);
                    cmd.Parameters.AddWithValue("@tag1", tag1);
                    cmd.Parameters.AddWithValue("@tag2", tag2);
                    cmd.Parameters.AddWithValue("@tag3", tag3);
                    cmd.Parameters.AddWithValue("@tag4", tag4);
                    cmd.Parameters.AddWithValue("@tag5", tag5);
                    cmd.Parameters.AddWithValue("@list_price", listPrice);
                    cmd.Parameters.AddWithValue("@list_price_ext", listPriceExt);
                    cmd.Parameters.AddWithValue("@special_number", specialNumber);
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();
                }
            }

            con.Close();

            // Each of these opens con itself, so con has to be closed here first.
            UpdateTagsFromDB();
            UpdateEnterpriseCodeFromDB();
            UpdateOptionFromDB();
        }

        //Update xData===========
        private static void UpdatexDataFromDB()
        {
            // Rebuilds the block's XData from its existing "xData" entries plus the ITEM_DATA row
            // found by the part number at XData position 3. Positions are copied by index, so the
            // block must already carry at least 32 entries or the lookup throws and the message
            // box reports it.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = HostApplicationServices.WorkingDatabase;

            Transaction acTrans = acCurDb.TransactionManager.StartTransaction();

            try
            {
                 con.Open();

                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oi in IdArrayXData)
                {
                    //Read original xData
                    BlockReference brReader = (BlockReference)acTrans.GetObject(oi, OpenMode.ForWrite);
                    ResultBuffer rbRead = brReader.GetXDataForApplication("xData");
                    TypedValue[] typeArray = rbRead.AsArray();

                    //Get all database information from part number (should only need to do this once per unique part number)
                    string query = "SELECT ENT_CODE, CAT_CODE, QTY, PART_NUM, PART_DESC,  \r\n" +
                                   "                                  TAG1, TAG2, TAG3, TAG4, TAG5, LIST_PRICE, LIST_PRICE_EXT, SPECIAL_NUMBER\r\n" +
                                   "                                   FROM ITEM_DATA WHERE PART_NUM = @partNum";
                    SQLiteCommand cmd = new SQLiteCommand(query, con);
                    cmd.Parameters.AddWithValue("@partNum", typeArray[3].Value.ToString());
                    // Only the first matching row is read; a part number with no row makes
                    // GetValue throw, and the catch shows the error before the transaction is
                    // committed.
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    List<string> SQLbuffer = [];
                    //Fill SQLite items into a string to be able to compare SQLite tags with xData tags
                    reader.Read();

                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        SQLbuffer.Add(reader.GetValue(i).ToString());
                    }
                    string[] SQL_TagValues = SQLbuffer.ToArray();

                    //Update value for tags
                    ResultBuffer rbXData = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "XData"),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[1].Value.ToString()),  //Manufacture Code
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[2].Value.ToString()),  //Catalog Code
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, SQL_TagValues[3]),               //Part Number
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[4].Value.ToString()),  //Part Description
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[5].Value.ToString()),  //Tag 1
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[6].Value.ToString()),  //Tag 2
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[7].Value.ToString()),  //Tag 3
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[8].Value.ToString()),  //Tag 4
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[9].Value.ToString()),  //Tag 5
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[1].Value.ToString()),   //Manufacture Code
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[11].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[12].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[13].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[14].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[15].Value.ToString()),

                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, SQL_TagValues[4]),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[17].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[18].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[19].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[20].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, SQL_TagValues[0]),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, SQL_TagValues[2]),

                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[23].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[24].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[25].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[26].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[27].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[28].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[29].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[30].Value.ToString()),
                        new TypedValue((int)DxfCode.ExtendedDataAsciiString, typeArray[31].Value.ToString())
                        );
                    // Assigning XData replaces the extended data for the application named in the
                    // buffer's first entry.
                    brReader.XData = rbXData;
                    rbXData.Dispose();

                    // The reader is closed at the end of each block so the next command on the
                    // same open connection can run.
                    SQLbuffer.Clear();

                    reader.Close();
                }

                // Committed only after every block was rewritten; any exception skips the commit.
                acTrans.Commit();
            }
            catch (System.Exception ex)
            { MessageBox.Show("Problems occurred: " + ex.ToString()); }
            finally
            {
                con.Close();
            }
        }

        private static void UpdateTagsFromDB()
        {
            // For each selected block, finds its part ID through CAD_BLOCK_DATA, reads the row's
            // five tags and writes them into the block's attributes. Each block is written in its
            // own inner transaction and the outer transaction is committed at the end; when both
            // managers belong to the same drawing the inner work is nested in it.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = HostApplicationServices.WorkingDatabase;

            Transaction acTrans = acCurDb.TransactionManager.StartTransaction();

            try
            {
                 con.Open();

                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oi in IdArrayXData)
                {
                    if (!string.IsNullOrEmpty(oi.ToString()))
                    {
                        // BLOCK_ID was stored as the ObjectId's string form during selection, so
                        // the match only works for ids from that same session, since ObjectIds are
                        // not kept between drawing sessions.
                        SQLiteCommand cmd = new SQLiteCommand("SELECT PART_ID FROM CAD_BLOCK_DATA WHERE BLOCK_ID = @blockId", con);
                        cmd.Parameters.AddWithValue("@blockId", oi.ToString());
                        SQLiteDataReader reader = cmd.ExecuteReader();
                        List<string> buff = new List<string>();
                        while (reader.Read())
                        {
                            buff.Add(reader.GetValue(0).ToString());
                        }
                        string[] SQL_PartId = buff.ToArray();

                        if (buff.Any())
                        {
                            //Find Tag information associated with PartID
                            SQLiteCommand cmd1 = new SQLiteCommand("SELECT TAG1, TAG2, TAG3, TAG4, TAG5 FROM ITEM_DATA WHERE ID = @id", con);
                            // Only the first linked part ID is used; a block gets one link row per
                            // selection run.
                            cmd1.Parameters.AddWithValue("@id", SQL_PartId[0]);
                            SQLiteDataReader reader1 = cmd1.ExecuteReader();

                            List<string> SQLbuffer1 = [];
                            reader1.Read();
                            for (int i = 0; i < reader1.FieldCount; i++)
                            {
                                SQLbuffer1.Add(reader1.GetValue(i).ToString());
                            }
                            // Holds the values in TAG1 to TAG5 order, which is the order handed to
                            // setTagAttributeValues.
                            newTagValues = SQLbuffer1.ToArray();
                            SQLbuffer1.Clear();
                            reader1.Close();
                            buff.Clear();
                            reader.Close();
                            
                            using (Transaction acTrans1 = doc.TransactionManager.StartTransaction())
                            {
                                BlockReference brReader1 = (BlockReference)acTrans1.GetObject(oi, OpenMode.ForWrite);
                                // Blocks without attributes are skipped, but the inner transaction
                                // is still committed.
                                if (brReader1 != null)
                                    if (brReader1.AttributeCollection.Count > 0) psAcCommon.Methods.setTagAttributeValues(acTrans1, brReader1, newTagValues);
                                 acTrans1.Commit();
                            }
                        }
                    }
                }
                acTrans.Commit();
            }
            catch (System.Exception ex)
            { MessageBox.Show("Problems occurred: " + ex.ToString()); }
            finally
            {
                con.Close();
                acTrans.Dispose();
            }
        }

        private static void UpdateEnterpriseCodeFromDB()
        {
            // For each selected block with a linked part, reads ENT_CODE and CAT_CODE from
            // ITEM_DATA and writes them to the matching attributes, each through its own inner
            // transaction. Blocks with no link row are skipped, and their reader stays open until
            // the next command runs.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = HostApplicationServices.WorkingDatabase;

            Transaction acTrans = acCurDb.TransactionManager.StartTransaction();

            try
            {
                string enterpriseCode = "";
                string catalogCode = "";
                 con.Open();

                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oi in IdArrayXData)
                {
                    if (!string.IsNullOrEmpty(oi.ToString()))
                    {
                        SQLiteCommand cmd = new SQLiteCommand("SELECT PART_ID FROM CAD_BLOCK_DATA WHERE BLOCK_ID = @blockId", con);
                        cmd.Parameters.AddWithValue("@blockId", oi.ToString());
                        SQLiteDataReader reader = cmd.ExecuteReader();
                        List<string> buff = new List<string>();
                        while (reader.Read())
                        {
                            buff.Add(reader.GetValue(0).ToString());
                        }
                        string[] SQL_PartId = buff.ToArray();

                        if (buff.Any())
                        {
                            //Find Manufacture information associated with PartID
                            SQLiteCommand cmd0 = new SQLiteCommand("SELECT ENT_CODE FROM ITEM_DATA WHERE ID = @id", con);
                            cmd0.Parameters.AddWithValue("@id", SQL_PartId[0]);
                            SQLiteDataReader reader0 = cmd0.ExecuteReader();
                            reader0.Read();
                            // Reads the single ITEM_DATA row for the linked ID; DBNull gives an
                            // empty string, which is then written to the attribute.
                            enterpriseCode = reader0.GetValue(0).ToString();
                            reader0.Close();

                            using (Transaction acTrans1 = doc.TransactionManager.StartTransaction())
                            {
                                BlockReference brReader1 = (BlockReference)acTrans1.GetObject(oi, OpenMode.ForWrite);
                                if (brReader1 != null)
                                    if (brReader1.AttributeCollection.Count > 0) psAcCommon.Methods.setEnterpriseCodeAttributeValues(acTrans1, brReader1, enterpriseCode);
                                acTrans1.Commit();
                            }

                            //Find Catalog Code associated with PartID
                            SQLiteCommand cmd1 = new SQLiteCommand("SELECT CAT_CODE FROM ITEM_DATA WHERE ID = @id", con);
                            cmd1.Parameters.AddWithValue("@id", SQL_PartId[0]);
                            SQLiteDataReader reader1 = cmd1.ExecuteReader();
                            reader1.Read();
                            catalogCode = reader1.GetValue(0).ToString();
                            reader1.Close();

                            using (Transaction acTrans1 = doc.TransactionManager.StartTransaction())
                            {
                                BlockReference brReader1 = (BlockReference)acTrans1.GetObject(oi, OpenMode.ForWrite);
                                if (brReader1 != null)
                                    if (brReader1.AttributeCollection.Count > 0) psAcCommon.Methods.setCatalogCodeAttributeValues(acTrans1, brReader1, catalogCode);
                                acTrans1.Commit();
                            }
                            
                            buff.Clear();
                            reader.Close();
                        }
                    }
                }
                acTrans.Commit();
            }
            catch (System.Exception ex)
            { MessageBox.Show("Problems occurred: " + ex.ToString()); }
            finally
            {
                con.Close();
                acTrans.Dispose();
            }
        }

        private static void UpdateOptionFromDB()
        {
            // Rebuilds each linked block's options attribute from PART_OPTIONS. The string starts
            // with "\," and adds "\" plus each code, so codes A and B give "\,\A\B". That is the
            // form the selection loop splits back into A and B, and the form ReOption strips three
            // characters from.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = HostApplicationServices.WorkingDatabase;

            Transaction acTrans = acCurDb.TransactionManager.StartTransaction();

            try
            {
                con.Open();

                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oi in IdArrayXData)
                {
                    SQLiteCommand cmd = new SQLiteCommand("SELECT PART_ID FROM CAD_BLOCK_DATA WHERE BLOCK_ID = @blockId", con);
                    cmd.Parameters.AddWithValue("@blockId", oi.ToString());
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    List<string> buff = new List<string>();
                    while (reader.Read())
                    {
                        buff.Add(reader.GetValue(0).ToString());
                    }
                    string[] SQL_PartId = buff.ToArray();

                    if (buff.Any())
                    {
                        //Find option codes associated with PartID
                        SQLiteCommand cmd1 = new SQLiteCommand("SELECT CODE FROM PART_OPTIONS WHERE PART_ID=@partId ", con);
                        cmd1.Parameters.AddWithValue("@partId", SQL_PartId[0]);
                        SQLiteDataReader reader1 = cmd1.ExecuteReader();

                        List<string> SQLbuffer1 = [];
                        // With no option rows the attribute becomes just "\,", which the other
                        // methods treat as no options.
                        SQLbuffer1.Add(@"\,");
                        while (reader1.Read())
                        {
                            SQLbuffer1.Add(@"\" + reader1.GetValue(0).ToString());
                        }
                        newTagValues = SQLbuffer1.ToArray();
                        options = string.Concat(newTagValues);

                        using (Transaction acTrans1 = doc.TransactionManager.StartTransaction())
                        {
                            BlockReference brReader1 = (BlockReference)acTrans1.GetObject(oi, OpenMode.ForWrite);
                            if (brReader1 != null)
                                if (brReader1.AttributeCollection.Count > 0) psAcCommon.Methods.setOptionAttributeValues(acTrans1, brReader1, options);
                            acTrans1.Commit();
                        }

                        reader1.Close();
                        reader.Close();
                        buff.Clear();
                        SQLbuffer1.Clear();
                    }
                }

                acTrans.Commit();
            }
            catch (System.Exception ex)
            { MessageBox.Show("Problems occurred: " + ex.ToString()); }
            finally
            {
                con.Close();
                acTrans.Dispose();
            }
        }

        public static void ReOption()
        {
            // Looks up the selected grid row's part again in the catalog, shows the returned
            // option lists in that row's cells, and replaces the part's PART_OPTIONS rows with the
            // new list. Needs a selected row and the grid from SelectXData.
            string partNumber = "";
            string catalogCode = "";
            string enterpriseCode = "";

            char[] splitXData = { '\\' };
            char[] splitComma = { ',' };
            int ji = 0;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = HostApplicationServices.WorkingDatabase;
            Transaction acTrans = acCurDb.TransactionManager.StartTransaction();

            try
            {
                // The codes read below come from the first selected row, and the option cells are
                // written to that same row.
                if (dataGridView.SelectedRows.Count == 0) return;
                DataGridViewRow row = dataGridView.SelectedRows[0];

                //Get selected part number
                partNumber = row.Cells["PART_NUM"].Value.ToString();
                catalogCode = row.Cells["CAT_CODE"].Value.ToString();
                enterpriseCode = row.Cells["ENT_CODE"].Value.ToString();

                 con.Open();

                // Find out which block was selected by using the Block_ID
                SQLiteCommand cmd = new SQLiteCommand("SELECT BLOCK_ID FROM ITEM_DATA WHERE PART_NUM = @partNum", con);
                cmd.Parameters.AddWithValue("@partNum", partNumber);
                SQLiteDataReader reader = cmd.ExecuteReader();
                List<string> buff = new List<string>();
                while (reader.Read())
                {
                    buff.Add(reader.GetValue(0).ToString());
                }
                con.Close();
                string[] SQL_BlockId = buff.ToArray();

                //Get new xData
                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oi in IdArrayXData)
                {
                    // Matches on the ObjectId's string form, the same form that was stored during
                    // selection.
                    if (SQL_BlockId[0] == oi.ToString())
                    {
                        //Send the xdata to the Catalogreader dialog to look up the description
                        ManufactureInformation mfgInfo = new ManufactureInformation();
                        mfgInfo.Code = enterpriseCode;
                        mfgInfo.CatalogInfo.Code = catalogCode;
                        mfgInfo.PartInformation.Name = partNumber;
                        mfgInfo.PartInformation.UpdateDescription = true;

                        //Get Options from TRN Block
                        BlockReference brReader = (BlockReference)acTrans.GetObject(oi, OpenMode.ForRead);
                        string[,] attributesTags = blockTools.Methods.getAllAttributeTagsAndValues(brReader, acCurDb);
                        string xData = psAcCommon.Methods.getOptionsAttributeValue(attributesTags, false);

                        if (!string.IsNullOrEmpty(xData) && xData != @"\," && xData != "," && xData != ".")
                        {
                            // Drops the first three characters before splitting; "\,\A\B" becomes
                            // "A\B" and then the codes A and B. An option string shorter than
                            // three characters throws ArgumentOutOfRangeException.
                            string options = xData.Remove(0, 3);         //Remove '\,'
                            string[] stringOption = options.Split('\\');

                            mfgInfo.PartInformation.PartOptions = [];
                            // Unlike the selection loop, empty pieces are not filtered out here,
                            // so every split piece is sent as a code.
                            for (int i = 0; i < stringOption.Count(); i++)
                            {
                                PartOptions partOption = new PartOptions
                                {
                                    OptionGroup = "",
                                    SubOption = "",
                                    OptionID = 0,
                                    Code = stringOption[i],
                                    Description = "",
                                    Prompt = "",
                                    Price = "",
                                    Layer = "",
                                    Material = ""
                                };
                                mfgInfo.PartInformation.PartOptions.Add(partOption);
                            }
                        }

                        //Calls c_MfgInformationChanged() to look up part and get all of the needed information
                        CatalogReaderControl.MfcInformationDataChangedEventArgs e = new CatalogReaderControl.MfcInformationDataChangedEventArgs
                        {
                            Count = 1,
                            mfgInformation = mfgInfo
                        };
                        // The change handler is called directly with a null sender; its result is
                        // read afterwards from mfgInfoReturned, which still holds an earlier
                        // lookup's result if no block matched above.
                        CatalogPaletteControl.catalogReaderControl1.c_MfgInformationChanged(null, e);
                    }
                }

                ManufactureInformation mfginfoReturned = CatalogPaletteControl.mfgInfoReturned;
                if (mfginfoReturned != null)
                {
                    string strCode = "";
                    string strPrompt = "";
                    string strDescription = "";
                    string strPrice = "";
                    int count = mfginfoReturned.PartInformation.PartOptions.Count();
                    for (int i = 0; i < count; i++)
                    {
                        // Codes end with a backslash and the other fields with a comma, so each
                        // split below has one trailing empty element; for display each separator
                        // becomes a newline, giving one item per line in the cell.
                        strCode += mfginfoReturned.PartInformation.PartOptions[i].Code.ToString() + @"\";
                        strPrompt += mfginfoReturned.PartInformation.PartOptions[i].Prompt.ToString() + ",";
                        strDescription += mfginfoReturned.PartInformation.PartOptions[i].Description.ToString() + ",";
                        strPrice += mfginfoReturned.PartInformation.PartOptions[i].Price.ToString() + ",";
                    }

                    string cellText = strCode.Replace('\\', '\n');
                    row.Cells["CODE"].Value = cellText.ToString();
                    cellText = strPrompt.Replace(',', '\n');
                    row.Cells["PROMPT"].Value = cellText.ToString();
                    cellText = strDescription.Replace(',', '\n');
                    row.Cells["DESCRIPTION"].Value = cellText.ToString();
                    cellText = strPrice.Replace(',', '\n');
                    row.Cells["PRICE"].Value = cellText.ToString();

                    string[] stringCode = strCode.Split(splitXData);
                    string[] stringPrompt = strPrompt.Split(splitComma);
                    string[] stringDescription = strDescription.Split(splitComma);
                    string[] stringPrice = strPrice.Split(splitComma);

                    // The ID used for the database rewrite comes from the selected row whose cells
                    // were updated above.
                    string ID = row.Cells["ID"].Value.ToString();

                    //Update SQLite

                     con.Open();
                    // Deleting before inserting makes the catalog result the part's complete
                    // option set rather than adding to the old one.
                    string stm = "DELETE FROM PART_OPTIONS WHERE PART_ID = @partId ";
                    SQLiteCommand cmd0 = new SQLiteCommand(stm, con);
                    cmd0.Parameters.AddWithValue("@partId", ID);
                    cmd0.ExecuteNonQuery();

                    // One index walks all four arrays together, so the nth code is stored with the
                    // nth prompt, description and price; codes "A", "B", "" insert two rows and
                    // the trailing empty code is skipped.
                    while (ji < stringCode.Length)
                    { 
                        if (!string.IsNullOrEmpty(stringCode[ji]))
                        {
                            stm = "INSERT INTO PART_OPTIONS(CODE, PROMPT, DESCRIPTION, PRICE, PART_ID ) " +
                                  "VALUES(@code, @prompt, @description, @price, @partId)";

                            cmd0 = new SQLiteCommand(stm, con);
                            cmd0.Parameters.AddWithValue("@code", stringCode[ji]);
                            cmd0.Parameters.AddWithValue("@prompt", stringPrompt[ji]);
                            cmd0.Parameters.AddWithValue("@description", stringDescription[ji]);
                            cmd0.Parameters.AddWithValue("@price", stringPrice[ji]);
                            cmd0.Parameters.AddWithValue("@partId", ID);
                            cmd0.ExecuteNonQuery();
                        }
                        ji++;
                    }
                    con.Close();
                }
                // The transaction was used only to read the block's options attribute; all changes
                // here go to SQLite and the grid, not to the drawing.
                acTrans.Commit();
            }
            catch (System.Exception ex)
            { MessageBox.Show("Problems occurred: " + ex.ToString()); }
            finally
            {
                con.Close();
                acTrans.Dispose();
            }
        }
        //==============================================================================
    }
}
