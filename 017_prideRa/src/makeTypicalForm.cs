/*
 * Lets a user build a reusable drawing, called a typical, from entities in the active AutoCAD
 * drawing. The user enters a name and an optional description, picks an insertion point, and
 * selects entities, and the form summarizes the enterprise names, catalog names and part-number
 * counts read from the selection. The pick handlers hide the form while the editor prompts, show
 * it again, and then recompute whether the data panel and the Apply button are enabled. The
 * selection and the picked point are kept in fields shared between handlers, and Apply can only
 * run once both are set. Apply then copies the entities into a new database with hidden tag
 * attributes and custom summary properties, and saves it as "<name>.dwg" under pathOfTypical,
 * which the caller must set first.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System;
using psAcCommon;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using static prideRa.Properties.Settings;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa
{
    public class makeTypicalForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblTypicalName;
        private System.Windows.Forms.TextBox txtbxNewTypicalName;
        private System.Windows.Forms.TextBox txtbxNewTypicalDescription;
        private System.Windows.Forms.Label lblTypicalDescription;
        private System.Windows.Forms.Label lblInsertionPoint;
        private System.Windows.Forms.Label lblSelectObjects;
        private System.Windows.Forms.Button btnInsertionPoint;
        private System.Windows.Forms.TextBox txtbxInsertionPoint;
        private System.Windows.Forms.TextBox txtbxSelectObjects;
        /// <summary>
        /// Set from a successful selection, and set to null when a selection or point prompt is
        /// cancelled; while it is null or empty, the data panel and Apply stay disabled.
        /// </summary>
        private Autodesk.AutoCAD.DatabaseServices.ObjectId[] newMakeObjectIds;
        /// <summary>
        /// Value returned by the editor's point prompt. Apply uses it for the insertion base of
        /// both databases and as the position of every tag attribute.
        /// </summary>
        private Autodesk.AutoCAD.Geometry.Point3d newMakeInsertionPoint;
        /// <summary>
        /// Point3d is a struct that defaults to the origin, so this flag is what tells a picked
        /// point apart from the default value.
        /// </summary>
        private bool userSelectedInsertionPoint;
        private System.Windows.Forms.Panel pnlData;
        private System.Windows.Forms.Label lblPanel;
        private System.Windows.Forms.Label lblcatalogNames;
        private System.Windows.Forms.TextBox txtbxQuantities;
        private System.Windows.Forms.Label lblQuantities;
        private System.Windows.Forms.TextBox txtbxEnterprise;
        private System.Windows.Forms.Label lblEnterprise;
        private System.Windows.Forms.TextBox txtbxcatalogName;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSelect;

        /// <summary>
        /// Native routine imported by its exported decorated name. It fills in a bitmap handle and
        /// a palette handle for the preview image stored in a drawing file; the return value is
        /// marshalled as a one-byte bool.
        /// </summary>
        [DllImport("acdb19.dll", EntryPoint = "?acdbGetPreviewBitmapFromDwg@@YA_NPB_WPAPAUHBITMAP__@@PAPAUHPALETTE__@@@Z", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool acdbGetPreviewBitmapFromDwg([In, MarshalAs(UnmanagedType.LPWStr)] string pszDwgfilename, ref IntPtr pPreviewBmp, ref IntPtr pRetPal);

        /// <summary>
        /// Placeholder text from settings. The description box treats its text as placeholder only
        /// when it equals this value, so the setting has to match the text given to the box in
        /// InitializeComponent.
        /// </summary>
        string sMakeDescription = Default.sMakeDescription;
        /// <summary>
        /// Folder that Apply writes "&lt;name&gt;.dwg" into; the caller sets it before the user
        /// presses Apply.
        /// </summary>
        public string pathOfTypical = null;
        private System.ComponentModel.IContainer components = null;

        public makeTypicalForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The status boxes show "(Not Selected)" and a count of 0 until the user picks a point or
        /// objects.
        /// </summary>
        private void makeTypicalForm_Load(object sender, EventArgs e)
        {
            txtbxInsertionPoint.Text = "(Not Selected)";
            txtbxSelectObjects.Text = "0";
        }

        /// <summary>
        /// Apply requires a non-blank name, so every edit re-evaluates the enabled state.
        /// </summary>
        private void txtbxNewTypicalName_TextChanged(object sender, EventArgs e)
        {
            updatePanelButton();
            updateApplyButton();
        }

        /// <summary>
        /// On focus, clears the gray placeholder so the user types into an empty box in black text.
        /// </summary>
        private void txtbxNewTypicalDescription_Enter(object sender, EventArgs e)
        {
            if (txtbxNewTypicalDescription.Text == sMakeDescription)
            {
                txtbxNewTypicalDescription.Text = "";
                txtbxNewTypicalDescription.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// A click also clears the placeholder. If the box is empty and not focused, the gray
        /// placeholder is put back.
        /// </summary>
        private void txtbxNewTypicalDescription_Click(object sender, EventArgs e)
        {
            if (txtbxNewTypicalDescription.Text == sMakeDescription)
            {
                txtbxNewTypicalDescription.Text = "";
                txtbxNewTypicalDescription.ForeColor = System.Drawing.Color.Black;
            }
            else if (txtbxNewTypicalDescription.Text == "" && !txtbxNewTypicalDescription.Focused)
            {
                txtbxNewTypicalDescription.Text = sMakeDescription;
                txtbxNewTypicalDescription.ForeColor = System.Drawing.Color.Gray;
            }
        }

        /// <summary>
        /// Hides the form so the user can pick in the drawing, then formats each coordinate with
        /// nordeTix.Methods.ToDistance for the read-only status box.
        /// </summary>
        private void btnInsertionPoint_Click(object sender, EventArgs e)
        {
            Hide();

            Autodesk.AutoCAD.EditorInput.Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.EditorInput.PromptPointOptions ppo = new Autodesk.AutoCAD.EditorInput.PromptPointOptions("Enter insertion point of new typical: ");
            Autodesk.AutoCAD.EditorInput.PromptPointResult pPtRes = ed.GetPoint(ppo);

            // Only a confirmed pick stores the point and sets the flag that Apply's enable check
            // needs.
            if (pPtRes.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                newMakeInsertionPoint = pPtRes.Value;
                txtbxInsertionPoint.Text = $"{nordeTix.Methods.ToDistance(newMakeInsertionPoint.X)}, {nordeTix.Methods.ToDistance(newMakeInsertionPoint.Y)}, {nordeTix.Methods.ToDistance(newMakeInsertionPoint.Z)}";
                userSelectedInsertionPoint = true;
            }
            else
            {
                newMakeObjectIds = null;
                txtbxSelectObjects.Text = "0";
            }

            // The form is shown again before the button states are refreshed, so they reflect the
            // new point or selection.
            Show();
            updatePanelButton();
            updateApplyButton();
        }

        /// <summary>
        /// Prompts for entities and reads symbol data for each one, collecting distinct enterprise
        /// names, distinct catalog names and a count per part number. These fill the data panel,
        /// where the user may still edit them before Apply.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            Document dwg = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = dwg.Editor;
            Hide();

            Autodesk.AutoCAD.EditorInput.PromptSelectionResult promptSelectionResult = selectionSetTools.Methods.ssGetPSR("Select entities for new typical: ");
            if (promptSelectionResult.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                // Each array starts empty and grows by one element for each new value. aPnPQ holds
                // rows of a part number and its count, with the count stored as text.
                string[] aEnterpriseNames = new string[0];
                string[] aCatalogNames = new string[0];
                string[,] aPnPQ = new string[0, 1];

                newMakeObjectIds = promptSelectionResult.Value.GetObjectIds();
                txtbxSelectObjects.Text = newMakeObjectIds.Count().ToString();
                psSymbol psEntity = new psSymbol();

                foreach (ObjectId id in newMakeObjectIds)
                {
                    // Entities whose enterprise, catalog or part-number string fails
                    // Common.valid.str add nothing to that list.
                    psEntity = getPsSymbolMethods.getPsSymbol(id, dwg.Database);

                    if (Common.valid.str(psEntity.enterpriseName) && !aEnterpriseNames.Contains(psEntity.enterpriseName))
                    {
                        aEnterpriseNames = (string[])Common.Methods.ResizeArray(aEnterpriseNames, aEnterpriseNames.Length + 1);
                        aEnterpriseNames[aEnterpriseNames.Length - 1] = psEntity.enterpriseName;
                    }

                    if (Common.valid.str(psEntity.catalogName) && !aCatalogNames.Contains(psEntity.catalogName))
                    {
                        aCatalogNames = (string[])Common.Methods.ResizeArray(aCatalogNames, aCatalogNames.Length + 1);
                        aCatalogNames[aCatalogNames.Length - 1] = psEntity.catalogName;
                    }

                    if (Common.valid.str(psEntity.partNumber))
                    {
                        // The result is used as a row index when it is zero or more; any other
                        // result means the part number has no row yet.
                        int partRow = Common.ArrayObject.doesContain(aPnPQ, 0, psEntity.partNumber);
                        if (partRow >= 0)
                        {
                            // The count is kept as text, so it is parsed, incremented and written
                            // back. For example, three selected entities with part number X leave
                            // that row as X and "3".
                            int partCount = Convert.ToInt16(aPnPQ[partRow, 1]);
                            partCount = partCount + 1;
                            aPnPQ[partRow, 1] = partCount.ToString();
                        }
                        else
                        {
                            aPnPQ = Common.Methods.ResizeArray(ref aPnPQ, 2, aPnPQ.GetLength(0) + 1);
                            aPnPQ[aPnPQ.GetLength(0) - 1, 0] = psEntity.partNumber;
                            // A new part number starts at a count of "1".
                            aPnPQ[aPnPQ.GetLength(0) - 1, 1] = "1";
                        }
                    }
                }

                // Enterprise names are joined with a comma and a space, so A then B gives "A, B".
                // When no names are found, the box keeps whatever text it already had.
                if (aEnterpriseNames.Length != 0)
                {
                    string sTemp = aEnterpriseNames[0];
                    if (aEnterpriseNames.Length > 1)
                        for (int i = 1; i < aEnterpriseNames.Length; i++)
                            sTemp = $"{sTemp}, {aEnterpriseNames[i]}";
                    else
                        sTemp = aEnterpriseNames[0];
                    txtbxEnterprise.Text = sTemp;
                }
                // Catalog names are written one per line, in the order they were first found.
                if (aCatalogNames.Length != 0)
                {
                    string sTemp = aCatalogNames[0];
                    for (int i = 1; i < aCatalogNames.Length; i++)
                        sTemp = $"{sTemp}\r\n{aCatalogNames[i]}";
                    txtbxcatalogName.Text = sTemp;
                }
                // Rows are listed from last to first as "part (count)", each followed by a line
                // break. For example, rows X/2 then Y/1 give "Y (1)", then "X (2)".
                if (aPnPQ.GetLength(0) > 0)
                {
                    string sTemp = "";
                    for (int i = aPnPQ.GetLength(0); i != 0; i--)
                        sTemp = $"{sTemp}{aPnPQ[i - 1, 0]} ({aPnPQ[i - 1, 1]})\r\n";
                    txtbxQuantities.Text = sTemp;
                }
            }
            else
            {
                newMakeObjectIds = null;
                txtbxSelectObjects.Text = "0";
            }

            Show();
            updatePanelButton();
            updateApplyButton();
        }

        /// <summary>
        /// Closes the dialog with a Cancel result; the designer also makes this the form's
        /// CancelButton, so Esc triggers it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Builds the target path from pathOfTypical and the typed name. If that file exists the
        /// user must confirm the overwrite; answering No does nothing and leaves the form open.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            bool goAheadwithCreation = false;
            string newTypicalPathName = $"{pathOfTypical}\\{txtbxNewTypicalName.Text}.dwg";
            FileInfo newTypicalFile = new FileInfo(newTypicalPathName);

            if (newTypicalFile.Exists)
            {
                DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to overwrite it?", $"Typical {txtbxNewTypicalName.Text} already exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                    goAheadwithCreation = true;
            }
            else
                goAheadwithCreation = true;

            if (goAheadwithCreation)
            {
                //  Make a backup of the file we are about to Save As to.  If we don't care about making a backup of the file, then the
                //  Save As would be done atomically in this case.  But we want to backup the old files if they exist.
                nordeTix.dwgFiles.makeDwgBak(newTypicalFile.FullName, false);

                //  Get the base Database object for the active database
                Autodesk.AutoCAD.DatabaseServices.Database baseDatabase = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

                // Step order: save the base drawing's Insbase, create an empty database not tied
                // to a document, lock the active document, move the base Insbase to the picked
                // point, and only then open the typical's transaction.
                using (Transaction baseTr = baseDatabase.TransactionManager.StartTransaction())
                {
                    //  Save off the current insertion point of the base drawing, so we can reset it
                    Point3d baseDbInsertionPoint = baseDatabase.Insbase;

                    //  Create a new database object that will become our Typical.  NewDBObject is set to "true" so that
                    //  we will create a new database object with defaults, and the second argument is set to "true"
                    //  because the new database is not associated with a document.
                    Autodesk.AutoCAD.DatabaseServices.Database typicalToBe = new Autodesk.AutoCAD.DatabaseServices.Database(true, true);

                    //  Lock the document to start the actual Typical Creation
                    using (DocumentLock dwgLock = Application.DocumentManager.MdiActiveDocument.LockDocument())
                    {
                        //  Set the base drawing insertion point and base point to our new insertion point
                        baseDatabase.Insbase = newMakeInsertionPoint;

                        //  Start a new transaction on the new Typical
                        using (Transaction typicalTr = typicalToBe.TransactionManager.StartTransaction())
                        {
                            //  Get the active document
                            Document activeDwg = Application.DocumentManager.MdiActiveDocument;

                            //  Get an array of all the visible ObjectIds, so we can set them hidden prior to making the typical
                            //  and to reset the visibility after making the typical.
                            ObjectId[] objectIdsInModel = selectionSetTools.Methods.ssGetAllInView();

                            //  Turn the visiblity of all the visible ObjectIds to Off
                            nordeTix.Visibility.turnOffVisiblity(objectIdsInModel);

                            //  Turn the visiblity of all the newMake ObjectIds to On
                            nordeTix.Visibility.turnOnVisiblity(newMakeObjectIds);

                            //  Set the insertion point of the New Typical
                            typicalToBe.Insbase = newMakeInsertionPoint;

                            //  Get the block table object for the new typical database
                            BlockTable bt = (BlockTable)typicalTr.GetObject(typicalToBe.BlockTableId, OpenMode.ForRead);
                            //  Get a block table record of model space
                            BlockTableRecord btr = (BlockTableRecord)typicalTr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                            //  Add all tags to the new typical
                            Dictionary<string, string> tags = new Dictionary<string, string>();
                            // Five tags, PST1 to PST5, are added as invisible, verifiable
                            // attribute definitions at the insertion point, with height 1 and
                            // middle-center justification. The key becomes the tag and the value
                            // becomes the prompt.
                            tags.Add("PST1", "Tag 1");
                            tags.Add("PST2", "Tag 2");
                            tags.Add("PST3", "Tag 3");
                            tags.Add("PST4", "Tag 4");
                            tags.Add("PST5", "Tag 5");

                            foreach (KeyValuePair<string, string> tag in tags)
                            {
                                using (AttributeDefinition tagDef = new AttributeDefinition())
                                {
                                    tagDef.Prompt = tag.Value;
                                    tagDef.Tag = tag.Key;
                                    tagDef.Invisible = true;
                                    tagDef.Position = newMakeInsertionPoint;
                                    tagDef.Verifiable = true;
                                    tagDef.Height = 1;
                                    tagDef.Justify = AttachmentPoint.MiddleCenter;

                                    btr.AppendEntity(tagDef);
                                }
                            }

                            //  Get an ID Mapping object for the wblock that follows
                            IdMapping idMap = new IdMapping();

                            //  Create an ObjectId Collection for use in the Clone Objects method
                            ObjectIdCollection acObjIdColl = new ObjectIdCollection();

                            // WblockCloneObjects takes an ObjectIdCollection, so the selected ids
                            // are copied into one. With Replace, symbol records that are
                            // duplicated overwrite those already in the new database.
                            for (int ii = 0; ii < newMakeObjectIds.Length; ii++)
                                acObjIdColl.Add(newMakeObjectIds[ii]);

                            //  Clone the selection set objects into the typical database
                            baseDatabase.WblockCloneObjects(acObjIdColl, btr.ObjectId, idMap, DuplicateRecordCloning.Replace, false);

                            //  build a summary info object, with previous custom info
                            Autodesk.AutoCAD.DatabaseServices.DatabaseSummaryInfoBuilder summaryInfoBuilder =
                            new Autodesk.AutoCAD.DatabaseServices.DatabaseSummaryInfoBuilder();

                            //  Add the custom properties
                            summaryInfoBuilder.CustomProperties.Add(Default.sDescription, txtbxNewTypicalDescription.Text == sMakeDescription ? "" : txtbxNewTypicalDescription.Text);
                            // The enterprise, catalog and quantity texts are stored exactly as
                            // they appear in the panel, including any user edits, under keys taken
                            // from settings. The description is stored as blank while the
                            // placeholder is still showing.
                            summaryInfoBuilder.CustomProperties.Add(Default.sEnterprise, txtbxEnterprise.Text);
                            summaryInfoBuilder.CustomProperties.Add(Default.sCatalogName, txtbxcatalogName.Text);
                            summaryInfoBuilder.CustomProperties.Add(Default.sQuantities, txtbxQuantities.Text);

                            //  add to database, so they will export
                            typicalToBe.SummaryInfo = summaryInfoBuilder.ToDatabaseSummaryInfo();

                            // Committing before SaveAs means the written file holds the committed
                            // tag definitions and cloned entities. Visibility is restored for the
                            // entities hidden earlier only after the save.
                            typicalTr.Commit();

                            //  Save the typical to a new location/filename
                            typicalToBe.SaveAs($"{pathOfTypical}\\{txtbxNewTypicalName.Text}.dwg", DwgVersion.AC1024);

                            //  Dispose the ObjectId collection used for the new typical
                            acObjIdColl.Dispose();

                            //  Reset the visibility of the old objects
                            nordeTix.Visibility.turnOnVisiblity(objectIdsInModel);
                        }
                        // After the typical is saved, the base transaction is committed and the
                        // base drawing's Insbase is set back to the value saved before the lock.
                        baseTr.Commit();
                        //  Reset the insertion point and base point of the base drawing
                        baseDatabase.Insbase = baseDbInsertionPoint;
                    }
                }

                // The dialog closes with an OK result only on the creation path; a declined
                // overwrite leaves it open.
                Close();
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns null when the native call yields no bitmap handle. Otherwise it builds a managed
        /// Bitmap from the handle. The palette handle is requested but not used.
        /// </summary>
        internal static System.Drawing.Bitmap GetPreviewBitmapFromDwg(string fileName)
        {
            IntPtr hbitmap = IntPtr.Zero;
            IntPtr hPalette = IntPtr.Zero; // In case we want this in the future.

            acdbGetPreviewBitmapFromDwg(fileName, ref hbitmap, ref hPalette);

            if (hbitmap.Equals(IntPtr.Zero))
                return null;
            else
                return System.Drawing.Image.FromHbitmap(hbitmap);
        }
        /// <summary>
        /// Apply needs a non-blank name, a non-empty selection and an insertion point picked during
        /// this session.
        /// </summary>
        private bool shouldApplyBeEnabled()
        {
            if (Common.valid.str(txtbxNewTypicalName.Text) &&
                newMakeObjectIds != null &&
                newMakeObjectIds.Count() > 0 &&
                userSelectedInsertionPoint &&
                newMakeInsertionPoint != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The data panel only makes sense once at least one entity is selected.
        /// </summary>
        private bool shouldPanelBeEnabled()
        {
            if (newMakeObjectIds != null && newMakeObjectIds.Count() > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Called after every name edit and pick, so the button never lags behind the shared state.
        /// </summary>
        private void updateApplyButton()
        {
            if (shouldApplyBeEnabled())
                btnApply.Enabled = true;
            else
                btnApply.Enabled = false;
        }

        /// <summary>
        /// The panel, its three labels and its three text boxes are switched together. lblPanel is
        /// not touched here and keeps its designer state.
        /// </summary>
        private void updatePanelButton()
        {
            if (shouldPanelBeEnabled())
            {
                pnlData.Enabled = true;
                lblEnterprise.Enabled = true;
                lblcatalogNames.Enabled = true;
                lblQuantities.Enabled = true;
                txtbxEnterprise.Enabled = true;
                txtbxcatalogName.Enabled = true;
                txtbxQuantities.Enabled = true;
            }
            else
            {
                pnlData.Enabled = false;
                lblEnterprise.Enabled = false;
                lblcatalogNames.Enabled = false;
                lblQuantities.Enabled = false;
                txtbxEnterprise.Enabled = false;
                txtbxcatalogName.Enabled = false;
                txtbxQuantities.Enabled = false;
            }
        }

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The dialog has a fixed size, since its minimum and maximum sizes are
        /// equal. Apply and Cancel are the Accept and Cancel buttons. Apply, the data panel and its
        /// contents start disabled, and the description box starts with gray placeholder text.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTypicalName = new System.Windows.Forms.Label();
            this.txtbxNewTypicalName = new System.Windows.Forms.TextBox();
            this.txtbxNewTypicalDescription = new System.Windows.Forms.TextBox();
            this.lblTypicalDescription = new System.Windows.Forms.Label();
            this.lblInsertionPoint = new System.Windows.Forms.Label();
            this.lblSelectObjects = new System.Windows.Forms.Label();
            this.btnInsertionPoint = new System.Windows.Forms.Button();
            this.txtbxInsertionPoint = new System.Windows.Forms.TextBox();
            this.txtbxSelectObjects = new System.Windows.Forms.TextBox();
            this.pnlData = new System.Windows.Forms.Panel();
            this.txtbxQuantities = new System.Windows.Forms.TextBox();
            this.lblQuantities = new System.Windows.Forms.Label();
            this.txtbxEnterprise = new System.Windows.Forms.TextBox();
            this.lblEnterprise = new System.Windows.Forms.Label();
            this.txtbxcatalogName = new System.Windows.Forms.TextBox();
            this.lblcatalogNames = new System.Windows.Forms.Label();
            this.lblPanel = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.pnlData.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTypicalName
            // 
            this.lblTypicalName.AutoSize = true;
            this.lblTypicalName.Location = new System.Drawing.Point(3, 6);
            this.lblTypicalName.Name = "lblTypicalName";
            this.lblTypicalName.Size = new System.Drawing.Size(39, 15);
            this.lblTypicalName.TabIndex = 0;
            this.lblTypicalName.Text = "Name";
            // 
            // txtbxNewTypicalName
            // 
            this.txtbxNewTypicalName.Location = new System.Drawing.Point(117, 3);
            this.txtbxNewTypicalName.Name = "txtbxNewTypicalName";
            this.txtbxNewTypicalName.Size = new System.Drawing.Size(289, 23);
            this.txtbxNewTypicalName.TabIndex = 1;
            this.txtbxNewTypicalName.TextChanged += new System.EventHandler(this.txtbxNewTypicalName_TextChanged);
            // 
            // txtbxNewTypicalDescription
            // 
            this.txtbxNewTypicalDescription.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtbxNewTypicalDescription.Location = new System.Drawing.Point(117, 29);
            this.txtbxNewTypicalDescription.Multiline = true;
            this.txtbxNewTypicalDescription.Name = "txtbxNewTypicalDescription";
            this.txtbxNewTypicalDescription.Size = new System.Drawing.Size(289, 20);
            this.txtbxNewTypicalDescription.TabIndex = 3;
            this.txtbxNewTypicalDescription.Text = "Enter a description for the new typical here (not Required)";
            this.txtbxNewTypicalDescription.Click += new System.EventHandler(this.txtbxNewTypicalDescription_Click);
            this.txtbxNewTypicalDescription.Enter += new System.EventHandler(this.txtbxNewTypicalDescription_Enter);
            // 
            // lblTypicalDescription
            // 
            this.lblTypicalDescription.AutoSize = true;
            this.lblTypicalDescription.Location = new System.Drawing.Point(3, 32);
            this.lblTypicalDescription.Name = "lblTypicalDescription";
            this.lblTypicalDescription.Size = new System.Drawing.Size(124, 15);
            this.lblTypicalDescription.TabIndex = 2;
            this.lblTypicalDescription.Text = "Description (Optional)";
            // 
            // lblInsertionPoint
            // 
            this.lblInsertionPoint.AutoSize = true;
            this.lblInsertionPoint.Location = new System.Drawing.Point(3, 65);
            this.lblInsertionPoint.Name = "lblInsertionPoint";
            this.lblInsertionPoint.Size = new System.Drawing.Size(84, 15);
            this.lblInsertionPoint.TabIndex = 4;
            this.lblInsertionPoint.Text = "Insertion point";
            // 
            // lblSelectObjects
            // 
            this.lblSelectObjects.AutoSize = true;
            this.lblSelectObjects.Location = new System.Drawing.Point(3, 103);
            this.lblSelectObjects.Name = "lblSelectObjects";
            this.lblSelectObjects.Size = new System.Drawing.Size(81, 15);
            this.lblSelectObjects.TabIndex = 5;
            this.lblSelectObjects.Text = "Select Objects";
            // 
            // btnInsertionPoint
            // 
            this.btnInsertionPoint.Image = global::prideRa.Properties.Resources.pickPoint;
            this.btnInsertionPoint.Location = new System.Drawing.Point(117, 55);
            this.btnInsertionPoint.Name = "btnInsertionPoint";
            this.btnInsertionPoint.Size = new System.Drawing.Size(32, 32);
            this.btnInsertionPoint.TabIndex = 6;
            this.btnInsertionPoint.UseVisualStyleBackColor = true;
            this.btnInsertionPoint.Click += new System.EventHandler(this.btnInsertionPoint_Click);
            // 
            // txtbxInsertionPoint
            // 
            this.txtbxInsertionPoint.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtbxInsertionPoint.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbxInsertionPoint.Location = new System.Drawing.Point(155, 65);
            this.txtbxInsertionPoint.Name = "txtbxInsertionPoint";
            this.txtbxInsertionPoint.Size = new System.Drawing.Size(251, 16);
            this.txtbxInsertionPoint.TabIndex = 8;
            // 
            // txtbxSelectObjects
            // 
            this.txtbxSelectObjects.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtbxSelectObjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbxSelectObjects.Location = new System.Drawing.Point(155, 103);
            this.txtbxSelectObjects.Name = "txtbxSelectObjects";
            this.txtbxSelectObjects.Size = new System.Drawing.Size(251, 16);
            this.txtbxSelectObjects.TabIndex = 9;
            // 
            // pnlData
            // 
            this.pnlData.AccessibleName = "";
            this.pnlData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlData.Controls.Add(this.txtbxQuantities);
            this.pnlData.Controls.Add(this.lblQuantities);
            this.pnlData.Controls.Add(this.txtbxEnterprise);
            this.pnlData.Controls.Add(this.lblEnterprise);
            this.pnlData.Controls.Add(this.txtbxcatalogName);
            this.pnlData.Controls.Add(this.lblcatalogNames);
            this.pnlData.Enabled = false;
            this.pnlData.Location = new System.Drawing.Point(6, 152);
            this.pnlData.Name = "pnlData";
            this.pnlData.Size = new System.Drawing.Size(400, 114);
            this.pnlData.TabIndex = 10;
            // 
            // txtbxQuantities
            // 
            this.txtbxQuantities.Enabled = false;
            this.txtbxQuantities.Location = new System.Drawing.Point(203, 42);
            this.txtbxQuantities.Multiline = true;
            this.txtbxQuantities.Name = "txtbxQuantities";
            this.txtbxQuantities.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtbxQuantities.Size = new System.Drawing.Size(192, 66);
            this.txtbxQuantities.TabIndex = 17;
            // 
            // lblQuantities
            // 
            this.lblQuantities.AutoSize = true;
            this.lblQuantities.Enabled = false;
            this.lblQuantities.Location = new System.Drawing.Point(200, 26);
            this.lblQuantities.Name = "lblQuantities";
            this.lblQuantities.Size = new System.Drawing.Size(64, 15);
            this.lblQuantities.TabIndex = 16;
            this.lblQuantities.Text = "Quantities:";
            // 
            // txtbxEnterprise
            // 
            this.txtbxEnterprise.Enabled = false;
            this.txtbxEnterprise.Location = new System.Drawing.Point(79, 3);
            this.txtbxEnterprise.Name = "txtbxEnterprise";
            this.txtbxEnterprise.Size = new System.Drawing.Size(316, 23);
            this.txtbxEnterprise.TabIndex = 15;
            // 
            // lblEnterprise
            // 
            this.lblEnterprise.AutoSize = true;
            this.lblEnterprise.Enabled = false;
            this.lblEnterprise.Location = new System.Drawing.Point(3, 6);
            this.lblEnterprise.Name = "lblEnterprise";
            this.lblEnterprise.Size = new System.Drawing.Size(62, 15);
            this.lblEnterprise.TabIndex = 14;
            this.lblEnterprise.Text = "Enterprise:";
            // 
            // txtbxcatalogName
            // 
            this.txtbxcatalogName.Enabled = false;
            this.txtbxcatalogName.Location = new System.Drawing.Point(5, 42);
            this.txtbxcatalogName.Multiline = true;
            this.txtbxcatalogName.Name = "txtbxcatalogName";
            this.txtbxcatalogName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtbxcatalogName.Size = new System.Drawing.Size(192, 66);
            this.txtbxcatalogName.TabIndex = 13;
            // 
            // lblcatalogNames
            // 
            this.lblcatalogNames.AutoSize = true;
            this.lblcatalogNames.Enabled = false;
            this.lblcatalogNames.Location = new System.Drawing.Point(3, 26);
            this.lblcatalogNames.Name = "lblcatalogNames";
            this.lblcatalogNames.Size = new System.Drawing.Size(91, 15);
            this.lblcatalogNames.TabIndex = 12;
            this.lblcatalogNames.Text = "Catalog Names:";
            // 
            // lblPanel
            // 
            this.lblPanel.AutoSize = true;
            this.lblPanel.Enabled = false;
            this.lblPanel.Location = new System.Drawing.Point(3, 134);
            this.lblPanel.Name = "lblPanel";
            this.lblPanel.Size = new System.Drawing.Size(203, 15);
            this.lblPanel.TabIndex = 11;
            this.lblPanel.Text = "Data about the Typical being created:";
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(295, 269);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(111, 40);
            this.btnApply.TabIndex = 35;
            this.btnApply.Text = "Make Typcial";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(6, 269);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 34;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Image = global::prideRa.Properties.Resources.selectEntities;
            this.btnSelect.Location = new System.Drawing.Point(117, 93);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(32, 32);
            this.btnSelect.TabIndex = 7;
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // makeTypicalForm
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(411, 313);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtbxSelectObjects);
            this.Controls.Add(this.txtbxInsertionPoint);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnInsertionPoint);
            this.Controls.Add(this.lblPanel);
            this.Controls.Add(this.lblSelectObjects);
            this.Controls.Add(this.lblInsertionPoint);
            this.Controls.Add(this.txtbxNewTypicalDescription);
            this.Controls.Add(this.lblTypicalDescription);
            this.Controls.Add(this.txtbxNewTypicalName);
            this.Controls.Add(this.lblTypicalName);
            this.Controls.Add(this.pnlData);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(427, 352);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(427, 352);
            this.Name = "makeTypicalForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Make New Typical";
            this.Load += new System.EventHandler(this.makeTypicalForm_Load);
            this.pnlData.ResumeLayout(false);
            this.pnlData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
