/*
 * Shows a tree of DWG files and folders under a typicals base folder and an optional specials base
 * folder, and drives AutoCAD actions on them: create, place, edit, redefine, delete and browse.
 * loadTreeView builds the roots, and each folder fills in only when expanded, because BeforeExpand
 * swaps a placeholder child for the folder's real contents. Selecting a node goes through
 * selectNodeAction, which sets the buttons and, for a drawing, shows its custom properties and
 * preview. Placing a drawing goes through insertBlock, which repeats a position-and-rotation jig
 * until the user cancels. The mouse handlers record the clicked nodes that the menu handlers act
 * on, and the "lastFolder" and "explode" values stored under makeTypical.regFolder carry the
 * last-used folder and the explode choice between sessions.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    public partial class makeTypicalUserControl : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because it creates every control used later. The flag
        /// is only stored here; it is read once in the Load handler to choose which root starts
        /// selected.
        /// </summary>
        public makeTypicalUserControl(bool isSpecail)
        {
            InitializeComponent();
            _isSpecial = isSpecail;
        }
        /// <summary>
        /// Read once when the type is first used. It gates the debug lines printed through
        /// nordeTix.Methods.pln in this control.
        /// </summary>
        private static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        /// <summary>
        /// Static, so all instances share one value. The Load handler overwrites it from the stored
        /// "explode" setting, the menu item toggles it, and insertBlock reads it after each
        /// rotation.
        /// </summary>
        public static bool explodeInsert = false;
        private bool _isSpecial;
        /// <summary>
        /// The two images are added in this order so that image index 0 is used by folder nodes and
        /// index 1 by DWG nodes, as the TreeNode constructors in this control expect. Adding them
        /// after loadTreeView or in another order would change every node's icon.
        /// </summary>
        private void makeTypicalUserControl_Load(object sender, EventArgs e)
        {
            trVwTypicals.ImageList.Images.Add(prideRa.Properties.Resources.shell32_4);
            trVwTypicals.ImageList.Images.Add(prideRa.Properties.Resources.acad_6);
            loadTreeView(_isSpecial);
            // Reg value
            string strReg = Common.Methods.readLast(makeTypical.regFolder, "explode");
            // The conditional assigns explodeInsert in both branches, and success only mirrors the
            // result. Any stored value other than "1", including a missing one, turns explode off.
            bool success = strReg == "1" ? explodeInsert = true : explodeInsert = false;
            if (dev) nordeTix.Methods.pln(String.Format("\n explodeInsert = {0}", explodeInsert));
            explodeTypicalOnInsertToolStripMenuItem.Checked = explodeInsert;
            // Fits the two text boxes and the preview to the height the group box has after
            // layout.
            setDataControlHeightsAndLocation();
        }
        private void btnMakeTypical_Click(object sender, EventArgs e)
        {
            /* make typical */
            makeTypicalButtonMethod();
        }
        private void btnPlaceTypical_Click(object sender, EventArgs e)
        {
            placeTypicalButtonMethod();
        }
        /// <summary>
        /// Acts on the node recorded by the right-button handlers. The file's folder is saved as
        /// "lastFolder" before deletion, so the reload below reopens that folder. Only existing,
        /// writable files are offered for deletion. The file name is the message text and the
        /// question is the caption. A Yes answer deletes the file and then rebuilds the whole tree.
        /// </summary>
        private void deleteTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rightClickedTN != null)
            {
                TreeNode selectedNode = rightClickedTN;
                saveLast(selectedNode.Tag.ToString());
                FileInfo selectedFi = new FileInfo(selectedNode.Tag.ToString());
                if (selectedFi.Exists && !selectedFi.IsReadOnly)
                {
                    DialogResult result = MessageBox.Show(selectedFi.Name, "Do you want to delete this file?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        selectedFi.Delete();
                        loadTreeView();
                    }
                }
            }
        }
        /// <summary>
        /// The selected node is the right-clicked one, because MouseDown selects it before the menu
        /// opens. The last argument of Open is the read-only flag, so the drawing opens for
        /// editing, and only if it exists and is writable.
        /// </summary>
        private void editTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileInfo typicalDWG = new FileInfo((string)trVwTypicals.SelectedNode.Tag);
            if (typicalDWG.Exists && !typicalDWG.IsReadOnly) DocumentCollectionExtension.Open(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager, typicalDWG.FullName, false);
        }
        /// <summary>
        /// Flips the shared flag, stores it as "1" or "0" so the Load handler can restore it, and
        /// keeps the menu checkmark in step.
        /// </summary>
        private void explodeTypicalOnInsertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explodeInsert) explodeInsert = false;
            else explodeInsert = true;
            Common.Methods.saveLast(makeTypical.regFolder, "explode", explodeInsert ? "1" : "0");
            if (explodeInsert) explodeTypicalOnInsertToolStripMenuItem.Checked = true;
            else explodeTypicalOnInsertToolStripMenuItem.Checked = false;
        }
        /// <summary>
        /// Passes the right-clicked node to the new-group dialog and reloads the tree whatever the
        /// dialog returns.
        /// </summary>
        private void makeGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rightClickedTN != null)
            {
                makeTypicalNewGroup MakeTypicalNewGroupForm = new makeTypicalNewGroup(rightClickedTN);
                MakeTypicalNewGroupForm.StartPosition = FormStartPosition.CenterParent;
                var result = acadApp.ShowModalDialog(this, MakeTypicalNewGroupForm, false);
                loadTreeView();
            }
        }
        /// <summary>
        /// The item's text is set by trVwTypicals_MouseClick from the clicked node or its parent,
        /// so one menu item serves both kinds. Text containing neither word does nothing.
        /// </summary>
        private void makeTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (makeTypicalToolStripMenuItem.Text.Contains("Typical")) makeTypicalButtonMethod();
            else if (makeTypicalToolStripMenuItem.Text.Contains("Special")) makeSpecialButtonMethod();
        }
        /// <summary>
        /// A tag whose last three characters are "dwg" (case-sensitive) opens the file's folder;
        /// any other tag is treated as a folder path. Explorer starts only when the folder exists.
        /// </summary>
        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string pathAndFilename = null;
            TreeNode selectedNode = trVwTypicals.SelectedNode;
            string tag = selectedNode.Tag.ToString();
            if (tag.Substring(tag.Length - 3) == "dwg")
            {
                FileInfo selectedFi = new FileInfo(tag);
                if (selectedFi.Exists) pathAndFilename = selectedFi.Directory.ToString();
            }
            else pathAndFilename = tag;
            if (pathAndFilename != null)
            {
                DirectoryInfo typical = new DirectoryInfo(pathAndFilename);
                if (typical.Exists) Process.Start("explorer.exe", typical.FullName);
            }
        }
        private void placeTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            placeTypicalButtonMethod();
        }
        /// <summary>
        /// Rebuilds the tree and restores the last folder, like every other call to loadTreeView.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            loadTreeView();
        }
        private void refreshToolStripMenuItemDwg_Click(object sender, EventArgs e)
        {
            loadTreeView();
        }
        /// <summary>
        /// Starts the browser at the current typicals base and allows creating a folder; the chosen
        /// folder becomes the new base.
        /// </summary>
        private void selectNewBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            createGroupNewBaseFolder(makeTypical.diBraviTecTypicals.FullName.ToString(), true);
        }
        /// <summary>
        /// Records the node's folder as "lastFolder". Nodes without a tag, such as placeholders,
        /// are ignored.
        /// </summary>
        private void trVwTypicals_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                if (e.Node.Tag != null)
                {
                    saveLast(e.Node.Tag.ToString());
                    trVwTypicals.SelectedNode = e.Node;
                }
            }
        }
        /// <summary>
        /// Drops the loaded children and puts back one placeholder. The node keeps its expand
        /// glyph, and the next expand reads the folder from disk again, so files added meanwhile
        /// appear.
        /// </summary>
        private void trVwTypicals_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            e.Node.Nodes.Clear();
            e.Node.Nodes.Add("*DUMMY*");
        }
        /// <summary>
        /// Replaces the placeholder with the folder's current contents: subfolders first, each
        /// given its own placeholder so it can expand later, then the folder's DWG files. If the
        /// folder no longer exists, the node is left with no children.
        /// </summary>
        private void trVwTypicals_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            e.Node.Nodes.Clear();
            DirectoryInfo diFolder = new System.IO.DirectoryInfo(e.Node.Tag.ToString());
            if (diFolder.Exists)
            {
                DirectoryInfo[] diArr = diFolder.GetDirectories();
                for (int i = 0; i < diArr.Length; i++)
                {
                    TreeNode tn = new TreeNode(diArr[i].Name, 0, 0);
                    tn.Tag = diArr[i].FullName;
                    tn.Nodes.Add("*DUMMY*");
                    e.Node.Nodes.Add(tn);
                }
                treeNodeAddDwgs(e.Node, diFolder);
            }
        }
        /// <summary>
        /// Uses the node recorded on the left MouseDown. No drag-and-drop is started; the cursor
        /// jumps into the drawing window at one twentieth of its width and one third of its height
        /// from its top-left corner, and insertion starts at once. For a window at (100, 50) of
        /// size 2000 x 900, the cursor goes to (200, 350). The block name is the file name without
        /// its four-character extension.
        /// </summary>
        private void trVwTypicals_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode selectedNode = leftClickedTN;
            string tag = selectedNode.Tag.ToString();
            if (tag.Substring(tag.Length - 3) == "dwg")
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                var location = new System.Windows.Point((int)doc.Window.DeviceIndependentLocation.X, (int)doc.Window.DeviceIndependentLocation.Y);
                var size = new System.Windows.Size((int)doc.Window.DeviceIndependentSize.Width, (int)doc.Window.DeviceIndependentSize.Height);
                var screenbasepoint = new System.Windows.Point(location.X + size.Width / 20.0, location.Y + size.Height / 3.0);
                System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)screenbasepoint.X, (int)screenbasepoint.Y);
                Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();
                FileInfo fi = new FileInfo(tag);
                if (fi.Exists) insertBlock(fi.Name.Substring(0, fi.Name.Length - 4), fi.FullName);
            }
        }
        /// <summary>
        /// Chooses the context menu for the right-clicked node. Text ending in "dwg" (compared
        /// lowercased) gets the drawing menu, and the explode item is shown only when the parent's
        /// text is exactly "Typicals". Other nodes get the folder menu, whose first item is renamed
        /// by whether the node or its parent mentions "Typicals" or "Specials", with Typicals
        /// checked first. Any exception is shown in a message box rather than propagated.
        /// </summary>
        private void trVwTypicals_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    rightClickedTN = trVwTypicals.GetNodeAt(e.X, e.Y);
                    if (rightClickedTN != null)
                    {
                        string fileNameLower = rightClickedTN.Text.ToLower();
                        if (fileNameLower.Substring(fileNameLower.Length - 3) == "dwg")
                        {
                            trVwTypicals.ContextMenuStrip = contextMenuDwg;
                            if (rightClickedTN.Parent.Text == "Typicals")
                            {
                                explodeTypicalOnInsertToolStripMenuItem.Visible = true;
                                makeTypicalToolStripMenuItem.Text = "Make Typical";
                            }
                            else
                            {
                                explodeTypicalOnInsertToolStripMenuItem.Visible = false;
                                makeTypicalToolStripMenuItem.Text = "Make Special";
                            }
                        }
                        else
                        {
                            trVwTypicals.ContextMenuStrip = contextMenuFolder;
                            if (rightClickedTN.Text.Contains("Typicals") || (rightClickedTN.Parent != null && rightClickedTN.Parent.Text.Contains("Typicals")))
                                makeTypicalToolStripMenuItem.Text = "Make Typical";
                            else if (rightClickedTN.Text.Contains("Specials") || (rightClickedTN.Parent != null && rightClickedTN.Parent.Text.Contains("Specials")))
                                makeTypicalToolStripMenuItem.Text = "Make Special";
                        }

                    }
                }
            }
            catch (System.Exception ex) { MessageBox.Show(ex.ToString(), "Make Typicals"); }
        }
        /// <summary>
        /// MouseDown comes before the click handlers, so recording and selecting the node here
        /// makes the menu handlers that read SelectedNode act on the node under the pointer.
        /// Clicking empty space gives null and clears the selection.
        /// </summary>
        private void trVwTypicals_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                rightClickedTN = trVwTypicals.GetNodeAt(e.X, e.Y);
                trVwTypicals.SelectedNode = rightClickedTN;
            }
            else if (e.Button == MouseButtons.Left)
            {
                leftClickedTN = trVwTypicals.GetNodeAt(e.X, e.Y);
                trVwTypicals.SelectedNode = leftClickedTN;
            }
        }
        /// <summary>
        /// Runs for clicks with any mouse button, so the data panel and buttons follow every click.
        /// </summary>
        private void trVwTypicals_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            selectNodeAction(e.Node);
        }
        /// <summary>
        /// Only DWG nodes qualify, since their Name is the file name and their Tag ends in ".dwg"
        /// in any case. The block name drops the extension: "Pump.dwg" becomes "Pump".
        /// </summary>
        private void trVwTypicals_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode tn = e.Node;
            if (tn != null && Common.valid.str(tn.Name) && tn.Name.Length > 4 && tn.Tag != null
                && tn.Tag.ToString().EndsWith(".dwg", StringComparison.OrdinalIgnoreCase))
                insertBlock(tn.Name.Substring(0, tn.Name.Length - 4), tn.Tag.ToString());
        }
        /// <summary>
        /// Queues an -INSERT with the "name=file" form, which reloads the block definition from the
        /// drawing file. "yes" answers the redefine question, and "(command)" ends the command
        /// before an insertion point is requested. The name is the node text minus its last four
        /// characters. The document is locked while the string is queued.
        /// </summary>
        private void updateTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Document activeDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            using (activeDoc.LockDocument())
            {
                TreeNode selectedNode = trVwTypicals.SelectedNode;
                string name = selectedNode.Text;
                name = name.Substring(0, name.Length - 4);
                activeDoc.SendStringToExecute(String.Format("-insert \"{0}={1}\"\nyes\n(command)\n",
                    name, selectedNode.Tag),
                    true, false, false);
            }
        }
        /// <summary>
        /// Opens the new-typical dialog aimed at a folder. If the base path itself names an
        /// existing .dwg, its folder is used instead. The base is used when nothing is selected or
        /// the typicals root is selected (matched by text); otherwise the selected node's tag is
        /// used. The tag is saved as "lastFolder" before the dialog, so the reload that runs only
        /// on OK reopens that place.
        /// </summary>
        private void makeTypicalButtonMethod()
        {
            makeTypicalForm makeTypForm = new makeTypicalForm();
            makeTypForm.StartPosition = FormStartPosition.CenterParent;
            string pathAndFile = makeTypical.diBraviTecTypicals.FullName;
            if (pathAndFile.Length > 4 && String.Compare(pathAndFile.Substring(pathAndFile.Length - 4), ".dwg", true) == 0)
            {
                FileInfo fi = new FileInfo(pathAndFile);
                if (fi.Exists) pathAndFile = fi.Directory.FullName;
            }
            TreeNode tn = trVwTypicals.SelectedNode;
            if (tn == null || tn.Text == makeTypical.diBraviTecTypicals.Name)
                makeTypForm.pathOfTypical = pathAndFile;
            else makeTypForm.pathOfTypical = tn.Tag.ToString();
            if (tn != null && tn.Tag != null) saveLast(tn.Tag.ToString());
            DialogResult result = acadApp.ShowModalDialog(this, makeTypForm, false);
            if (result == DialogResult.OK)
            {
                TreeNode selectedNode = trVwTypicals.SelectedNode;
                loadTreeView();
            }
        }
        /// <summary>
        /// Same steps as makeTypicalButtonMethod, for the specials base. The reload passes true, so
        /// the specials root is selected first.
        /// </summary>
        private void makeSpecialButtonMethod()
        {
            Special specialForm = new Special();
            specialForm.StartPosition = FormStartPosition.CenterParent;
            string pathAndFile = makeTypical.diBraviTecSpecials.FullName;
            if (pathAndFile.Length > 4 && String.Compare(pathAndFile.Substring(pathAndFile.Length - 4), ".dwg", true) == 0)
            {
                FileInfo fi = new FileInfo(pathAndFile);
                if (fi.Exists) pathAndFile = fi.Directory.FullName;
            }
            TreeNode tn = trVwTypicals.SelectedNode;
            if (tn == null || tn.Text == makeTypical.diBraviTecSpecials.Name)
                specialForm.pathOfSpecial = pathAndFile;
            else specialForm.pathOfSpecial = tn.Tag.ToString();
            if (tn != null && tn.Tag != null) saveLast(tn.Tag.ToString());
            DialogResult result = acadApp.ShowModalDialog(this, specialForm, false);
            if (result == DialogResult.OK)
            {
                TreeNode selectedNode = trVwTypicals.SelectedNode;
                loadTreeView(true);
            }
        }
        /// <summary>
        /// Moves the cursor into the drawing window by the same fractions as the drag handler and
        /// focuses the drawing view. Then the selected node is inserted. Only nodes with a Name are
        /// used, which are DWG and subfolder nodes; the roots have none.
        /// </summary>
        private void placeTypicalButtonMethod()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var location = new System.Windows.Point((int)doc.Window.DeviceIndependentLocation.X, (int)doc.Window.DeviceIndependentLocation.Y);
            var size = new System.Windows.Size((int)doc.Window.DeviceIndependentSize.Width, (int)doc.Window.DeviceIndependentSize.Height);
            var screenbasepoint = new System.Windows.Point(location.X + size.Width / 20.0, location.Y + size.Height / 3.0);
            System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)screenbasepoint.X, (int)screenbasepoint.Y);
            Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();
            TreeNode selectedNode = trVwTypicals.SelectedNode;
            if (Common.valid.str(selectedNode.Name))
                insertBlock(selectedNode.Name.Substring(0, selectedNode.Name.Length - 4), selectedNode.Tag.ToString());
        }
        /// <summary>
        /// newBaseFolder controls both the New Folder button and whether the choice is used. On OK
        /// with an existing folder, that folder replaces the typicals base and is stored under
        /// "baseFolder". The tree is rebuilt even when the dialog is cancelled.
        /// </summary>
        private void createGroupNewBaseFolder(string baseFolder, bool newBaseFolder)
        {
            folderBrowserDialog.SelectedPath = baseFolder;
            folderBrowserDialog.ShowNewFolderButton = newBaseFolder;
            DialogResult result = folderBrowserDialog.ShowDialog(this);
            if (newBaseFolder && result == DialogResult.OK)
            {
                DirectoryInfo di = new System.IO.DirectoryInfo(folderBrowserDialog.SelectedPath);
                if (di.Exists)
                {
                    makeTypical.diBraviTecTypicals = di;
                    // Save on Reg
                    Common.Methods.saveLast(makeTypical.regFolder, "baseFolder", makeTypical.diBraviTecTypicals.FullName);
                }
            }
            loadTreeView();
        }
        /// <summary>
        /// Depth-first, case-insensitive search of the loaded nodes for a tag equal to the given
        /// path; placeholders have no tag and never match. It returns a new empty node rather than
        /// null when nothing matches, so callers test the result's Text.
        /// </summary>
        private TreeNode FindByTag(string searchForString)
        {
            TreeNode tn = new TreeNode();
            TreeNodeCollection nodes = trVwTypicals.Nodes;
            foreach (TreeNode n in nodes)
            {
                if (n.Tag != null)
                {
                    if ((n.Tag.ToString()).ToUpper() == searchForString.ToUpper())
                    {
                        return n;
                    }
                }
                tn = FindRecursiveTag(n, searchForString);
                if ((tn.Tag != null && (tn.Tag.ToString()).ToUpper() == searchForString.ToUpper()))
                {
                    return tn;
                }
            }
            return tn;
        }
        /// <summary>
        /// Checks each child, then searches that child's subtree before moving to the next sibling.
        /// Like FindByTag, a miss returns an empty node with a null Tag.
        /// </summary>
        private TreeNode FindRecursiveTag(TreeNode treeNode, string searchForString)
        {
            TreeNode tn = new TreeNode();
            foreach (TreeNode tn1 in treeNode.Nodes)
            {
                if (tn1.Tag != null)
                {
                    if ((tn1.Tag.ToString()).ToUpper() == searchForString.ToUpper())
                    {
                        return tn = tn1;
                    }
                }
                tn = FindRecursiveTag(tn1, searchForString);
                if ((tn.Tag != null && (tn.Tag.ToString()).ToUpper() == searchForString.ToUpper()))
                {
                    return tn;
                }
            }
            return tn;
        }
        /// <summary>
        /// Keys are lowercased here and when the dictionary is filled, so a setting of "Enterprise"
        /// matches a drawing property "ENTERPRISE". A missing key returns an empty string.
        /// </summary>
        private string getCustomProperty(Dictionary<string, string> customPropertiesKeysAndValues, string key)
        {
            string str = "";
            if (customPropertiesKeysAndValues.ContainsKey(key.ToLower())) customPropertiesKeysAndValues.TryGetValue(key.ToLower(), out str);
            return str;
        }
        /// <summary>
        /// Places copies of a drawing's block until the user cancels. Each pass locks the document,
        /// opens a transaction and, when the block table lacks blockName, imports the drawing file
        /// through a side database. It then creates a reference at the origin, jigs its position
        /// and attributes, and jigs its rotation. If explodeInsert is set, the reference is
        /// exploded into the current space and erased. Cancelling the position jig erases that
        /// pass's reference; cancelling the rotation keeps it where it was placed, unrotated. Both
        /// end the loop.
        /// </summary>
        private void insertBlock(string blockName, string pathAndFilename)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = acadApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            bool isModal = acadApp.DocumentManager.IsApplicationContext;
            if (Common.valid.str(blockName))
            {
                bool doWhile = true;
                do
                {
                    using (DocumentLock docLock = doc.LockDocument())
                    {
                        using (var tr = doc.TransactionManager.StartTransaction())
                        {
                            BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                            if (!bt.Has(blockName))
                            {
                                // The side database is built without a default drawing and without
                                // a document. Database.Insert adds the file's drawing to the
                                // current database as a block definition named blockName.
                                using (Database ndb = new Database(false, true))
                                {
                                    ndb.ReadDwgFile(pathAndFilename, System.IO.FileShare.Read, true, null);
                                    db.Insert(blockName, ndb, false);
                                }
                                if (!bt.Has(blockName))
                                {
                                    doc.Editor.WriteMessage("\nBlock not found.");
                                }
                            }
                            BlockTableRecord curSpace = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                            BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead);
                            ObjectId blkRecId = bt[blockName];
                            // Used to rotate the block after inserting
                            Vector3d[] nodeVectors = null;
                            if (Common.valid.str(blockName))
                            {
                                BlockTableRecord btrBlockReference = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead);
                                Vector3d blkRefVector = new Vector3d(btrBlockReference.Origin.X, btrBlockReference.Origin.Y, btrBlockReference.Origin.Z);
                                // The vectors are computed from the definition relative to its
                                // origin and passed to BlockJig.
                                nodeVectors = blockTools.Methods.getBlockReferenceNodeVectors(btrBlockReference, tr, blkRefVector);
                            }
                            // The reference is added to the current space and the transaction
                            // before jigging, so the jig and the attribute lookup work on a
                            // database-resident entity.
                            BlockReference br = new BlockReference(new Point3d(), btr.ObjectId);
                            curSpace.AppendEntity(br);
                            tr.AddNewlyCreatedDBObject(br, true);
                            // get all the necessary attribute information
                            ObjectId brObjId = br.ObjectId;
                            Dictionary<ObjectId, AttInfo> attInform = Methods.getDictionaryAttributeInformation(tr, btr, br);
                            using (new nordeTix.SysVarCache()) //place snap and ortho back while this command is running
                            {
                                //get and save snap and ortho settings
                                insertPn.SetSnap();
                                //jig the block and its attributes
                                BlockJig blkJig = new BlockJig(tr, br, attInform, nodeVectors);
                                // A status other than OK, such as Escape, erases this pass's
                                // reference and commits so the erase is kept. Layers are then
                                // updated through managePs2dPs3dLayers. The break leaves the do
                                // loop at once, and the using blocks still dispose the transaction
                                // and the lock.
                                PromptStatus jigStatus = blkJig.Run();
                                if (jigStatus != PromptStatus.OK)
                                {
                                    blkJig.Cleanup();
                                    br.Erase();
                                    tr.Commit();
                                    Methods.managePs2dPs3dLayers();
                                    doWhile = false;
                                    break;
                                }
                                else
                                {
                                    blkJig.Cleanup();
                                    insertPn.ResetSnap();
                                }
                            }
                            //perform the block rotation after the jigging is done
                            if ((br != null) && (br != null))
                            {
                                DBObject dbObj = tr.GetObject(brObjId, OpenMode.ForRead);
                                Entity ent = dbObj as Entity;
                                Point3d rotationBasePoint = insertPn.rotationBasePoint;
                                double curRotationAngle = 0.0;// Orthogonal rotation angle of the block
                                if (ent != null)
                                {
                                    Matrix3d mat = doc.Editor.CurrentUserCoordinateSystem;
                                    RotateJig rotJig = new RotateJig(ent, rotationBasePoint, curRotationAngle, mat);
                                    PromptResult pr = ed.Drag(rotJig);
                                    if (pr.Status == PromptStatus.OK)
                                    {
                                        double newRotationAngle = insertPn.rotationAngle;
                                        rotJig.Cleanup();
                                        rotJig.GetEntity().Dispose();
                                        Matrix3d newRotationAngleMatrix3d = Matrix3d.Rotation(newRotationAngle - curRotationAngle, mat.CoordinateSystem3d.Zaxis, rotationBasePoint);
                                        ent.UpgradeOpen();
                                        ent.TransformBy(newRotationAngleMatrix3d);
                                        if (explodeInsert)
                                        {
                                            br.ExplodeToOwnerSpace();
                                            br.Erase();
                                        }
                                    }
                                    else doWhile = false;
                                }
                            }
                            // Each pass commits its own transaction, so copies already placed stay
                            // when a later pass is cancelled.
                            tr.Commit();
                        }
                    }
                } while (doWhile);
            }
        }
        /// <summary>
        /// Rebuilds the tree: node 0 is the typicals base, and node 1 is the specials base, which
        /// exists only when that folder exists, so isSpecial needs it. Subfolder nodes are added up
        /// front, but expanding the selected root raises BeforeExpand, which clears them and reads
        /// that root from disk. Afterwards the stored "lastFolder" is reopened if it lies under the
        /// typicals base.
        /// </summary>
        internal void loadTreeView(bool isSpecial = false)
        {
            trVwTypicals.Nodes.Clear();
            TreeNode tn = new TreeNode(makeTypical.diBraviTecTypicals.Name, 0, 0);
            tn.Tag = makeTypical.diBraviTecTypicals.FullName;
            tn.Nodes.Add("*DUMMY*");
            trVwTypicals.Nodes.Add(tn);
            string[] typicalSubFolderNames = Common.Directories.subFolderNames(makeTypical.diBraviTecTypicals);
            if (dev) nordeTix.Methods.pln(String.Format("\n typicalSubFolderNames.Length = {0}", typicalSubFolderNames.Length));
            for (int i = 0; i < typicalSubFolderNames.Length; i++)
            {
                DirectoryInfo di = new System.IO.DirectoryInfo(String.Format("{0}\\{1}",
                    makeTypical.diBraviTecTypicals.FullName, typicalSubFolderNames[i]));
                if (di.Exists)
                {
                    TreeNode tnTypicals = new TreeNode(di.Name, 0, 0);
                    tnTypicals.Name = di.Name;
                    tnTypicals.Tag = di.FullName;
                    tnTypicals.Nodes.Add("");// DUMMY
                    tn.Nodes.Add(tnTypicals);
                }
            }
            if (makeTypical.diBraviTecSpecials.Exists)
            {
                TreeNode tn2 = new TreeNode(makeTypical.diBraviTecSpecials.Name, 0, 0);
                tn2.Tag = makeTypical.diBraviTecSpecials.FullName;
                tn2.Nodes.Add("*DUMMY*");
                trVwTypicals.Nodes.Add(tn2);
                string[] SpecialSubFolderNames = Common.Directories.subFolderNames(makeTypical.diBraviTecSpecials);
                if (dev) nordeTix.Methods.pln(String.Format("\n SpecialSubFolderNames.Length = {0}", SpecialSubFolderNames.Length));
                for (int i = 0; i < SpecialSubFolderNames.Length; i++)
                {
                    DirectoryInfo di = new System.IO.DirectoryInfo(String.Format("{0}\\{1}",
                        makeTypical.diBraviTecSpecials.FullName, SpecialSubFolderNames[i]));
                    if (di.Exists)
                    {
                        TreeNode tnTypicals = new TreeNode(di.Name, 0, 0);
                        tnTypicals.Name = di.Name;
                        tnTypicals.Tag = di.FullName;
                        tnTypicals.Nodes.Add("");// DUMMY
                        tn2.Nodes.Add(tnTypicals);
                    }
                }
            }
            // Selecting and expanding a root also fills it, and selectNodeAction then sets the
            // buttons for a Typicals or Specials folder.
            if (isSpecial) trVwTypicals.SelectedNode = trVwTypicals.Nodes[1];
            else trVwTypicals.SelectedNode = trVwTypicals.Nodes[0];
            trVwTypicals.SelectedNode.Expand();
            if (isSpecial) selectNodeAction(trVwTypicals.Nodes[1]);
            else selectNodeAction(trVwTypicals.Nodes[0]);
            // Walks the stored path one folder at a time. With base "D:\Typ" and last
            // "D:\Typ\Pumps\Small", the remainder "\Pumps\Small" splits into "", "Pumps" and
            // "Small". The empty part is skipped, "D:\Typ\Pumps" is found and expanded, which
            // loads its children, and then "D:\Typ\Pumps\Small" matches the stored path and is
            // expanded and selected. The walk stops when a node isn't found or the parts run out.
            string lastFolderOpend = Common.Methods.readLast(makeTypical.regFolder, "lastFolder");
            string baseFolderString = makeTypical.diBraviTecTypicals.FullName.ToString();
            if (Common.valid.str(lastFolderOpend) && lastFolderOpend.Contains(baseFolderString))
            {
                string subFolderNames = lastFolderOpend.Substring(baseFolderString.Length);
                string[] subFolderNamesSptlit = subFolderNames.Split('\\');
                string saveFolderPath = makeTypical.diBraviTecTypicals.FullName.ToString();
                if (lastFolderOpend != null && lastFolderOpend.Contains(baseFolderString))
                {
                    TreeNode tnTypicalsOrSpecials;
                    // When the stored folder is not the base itself, the typicals root is expanded
                    // so its children exist before FindByTag searches them. The comparison ignores
                    // case, though the Contains test before it does not.
                    if (String.Compare(baseFolderString, lastFolderOpend, true) != 0)
                    {
                        tnTypicalsOrSpecials = trVwTypicals.Nodes[0];
                        tnTypicalsOrSpecials.Expand();
                    }
                    int strNo = 0;
                    bool doWhile = true;
                    do
                    {
                        if (subFolderNamesSptlit.Length > strNo)
                        {
                            if (subFolderNamesSptlit[strNo].Length > 0)
                            {
                                saveFolderPath = String.Format("{0}\\{1}", saveFolderPath, subFolderNamesSptlit[strNo]);
                                tnTypicalsOrSpecials = FindByTag(saveFolderPath);
                                if (!Common.valid.str(tnTypicalsOrSpecials.Text)) doWhile = false;
                                else if (String.Compare(tnTypicalsOrSpecials.Tag.ToString(), lastFolderOpend, true) == 0)
                                {
                                    doWhile = false;
                                    tnTypicalsOrSpecials.Expand();
                                    trVwTypicals.SelectedNode = tnTypicalsOrSpecials;
                                }
                                else if (tnTypicalsOrSpecials.Text == subFolderNamesSptlit[strNo])
                                {
                                    tnTypicalsOrSpecials.Expand();
                                }
                            }
                        }
                        else doWhile = false;
                        ++strNo;
                    } while (doWhile);
                }
                else trVwTypicals.SelectedNode = trVwTypicals.Nodes[0];
            }
        }
        /// <summary>
        /// Stores a folder, never a file. A ".dwg" value in any case is reduced to its directory,
        /// so "D:\Typ\Pumps\P1.dwg" gives "D:\Typ\Pumps". Any other value is taken as a folder,
        /// including values of four characters or fewer. Nothing is written unless the file or
        /// folder exists.
        /// </summary>
        private void saveLast(string value)
        {
            string fileType = null;
            string path = null;
            FileInfo selectedFi = null;
            DirectoryInfo selectedDir = null;
            if (value.Length > 4) fileType = value.Substring(value.Length - 4);
            if (Common.valid.str(fileType) && string.Compare(fileType, ".dwg", true) == 0)
            {
                selectedFi = new FileInfo(value);
                if (selectedFi.Exists) path = selectedFi.DirectoryName;
            }
            else
            {
                selectedDir = new DirectoryInfo(value);
                if (selectedDir.Exists) path = selectedDir.FullName;
            }
            if (Common.valid.str(path)) Common.Methods.saveLast(makeTypical.regFolder, "lastFolder", path);
        }
        /// <summary>
        /// A tag ending in "dwg" in any case marks a drawing node: only Place is enabled, and the
        /// panel is cleared and then filled from the drawing's custom properties and preview. For
        /// any other node, the buttons follow whether the tag path contains "Typicals" (checked
        /// first) or "Specials". When it contains neither, the buttons are left as they were.
        /// Folder nodes also record "lastFolder" and hide the preview.
        /// </summary>
        private void selectNodeAction(TreeNode tn)
        {
            if (tn.Tag != null)
            {
                string tag = tn.Tag.ToString();
                if (tag.Substring(tag.Length - 3).ToLower() == "dwg") // DWG FILE
                {
                    btnMakeTypical.Enabled = false;
                    btnPlace.Enabled = true;
                    btnMakeSpecials.Enabled = false;
                    FileInfo fi = new FileInfo(tag);
                    if (fi.Exists)
                    {
                        try
                        {
                            clearPartDetails();
                            using (Database odb = new Database(false, true))
                            {
                                // The drawing is read into a side database opened for read with
                                // read sharing, so the file can be read while others have it open.
                                odb.ReadDwgFile(fi.FullName, FileOpenMode.OpenForReadAndReadShare, true, null);

                                if (odb != null)
                                {
                                    IDictionaryEnumerator IDicEnum = odb.SummaryInfo.CustomProperties;
                                    Dictionary<string, string> custPropVals = new Dictionary<string, string>();
                                    while (IDicEnum.MoveNext()) custPropVals[IDicEnum.Key.ToString().ToLower()] = IDicEnum.Value.ToString();
                                    if (custPropVals != null)
                                    {
                                        // Reads Catalog Symbol Enterprise, Description
                                        string nDescription = prideRa.Properties.Settings.Default.sDescription;
                                        string nEnterprise = prideRa.Properties.Settings.Default.sEnterprise;
                                        string nManufacturer = prideRa.Properties.Settings.Default.sManufacturer;
                                        string nCatalogName = prideRa.Properties.Settings.Default.sCatalogName;
                                        string nProductLine = prideRa.Properties.Settings.Default.sProductLine;
                                        string nQuantities = prideRa.Properties.Settings.Default.sQuantities;
                                        string valEnterprise = getCustomProperty(custPropVals, nEnterprise);
                                        string valManufacturer = getCustomProperty(custPropVals, nManufacturer);
                                        string valCatalogName = getCustomProperty(custPropVals, nCatalogName);
                                        string valProductLine = getCustomProperty(custPropVals, nProductLine);
                                        string valDescription = getCustomProperty(custPropVals, nDescription);
                                        string valQuantities = getCustomProperty(custPropVals, nQuantities);

                                        // Enterprise falls back to Manufacturer, and the catalog
                                        // box falls back from CatalogName to ProductLine.
                                        if (Common.valid.str(valEnterprise)) lblEnterpriseValue.Text = valEnterprise;
                                        else if (Common.valid.str(valManufacturer)) lblEnterpriseValue.Text = valManufacturer;
                                        else lblEnterpriseValue.Text = "";

                                        if (Common.valid.str(valCatalogName) || Common.valid.str(valProductLine))
                                        {
                                            string combinesNames;
                                            if (Common.valid.str(valCatalogName)) combinesNames = valCatalogName;
                                            else combinesNames = valProductLine;
                                            // A multiline TextBox needs CRLF to break lines, so
                                            // bare LF is converted. Text that already has any CR
                                            // is left as it is. More than two CRLF means four or
                                            // more lines and turns on the vertical scroll bar:
                                            // "A\nB\nC\nD" becomes three CRLF and scrolls.
                                            if (combinesNames.Contains('\n') && !combinesNames.Contains('\r'))
                                                combinesNames = combinesNames.Replace("\n", "\r\n");
                                            if (Common.Text.countStringOccurrences(combinesNames, "\r\n") > 2)
                                                txtbxcatalogNames.ScrollBars = ScrollBars.Vertical;
                                            else txtbxcatalogNames.ScrollBars = ScrollBars.None;
                                            txtbxcatalogNames.Text = combinesNames;
                                        }
                                        else txtbxcatalogNames.Text = "";

                                        // getCustomProperty returns an empty string for a missing
                                        // property, so this label and the quantities box show
                                        // empty text then.
                                        if (valDescription != null) lblDescriptionValue.Text = valDescription;
                                        else lblDescriptionValue.Text = "";

                                        if (valQuantities != null)
                                        {
                                            if (valQuantities.Contains('\n') && !valQuantities.Contains('\r'))
                                                valQuantities = valQuantities.Replace("\n", "\r\n");
                                            if (Common.Text.countStringOccurrences(valQuantities, "\r\n") > 2)
                                                txtbxQuantities.ScrollBars = ScrollBars.Vertical;
                                            else txtbxQuantities.ScrollBars = ScrollBars.None;
                                            txtbxQuantities.Text = valQuantities;
                                        }
                                        else txtbxQuantities.Text = "";
                                    }
                                    odb.Dispose();
                                }
                            }
                            pictureBox.Image = makeTypicalForm.GetPreviewBitmapFromDwg(fi.FullName);
                            pictureBox.Show();
                        }
                        catch (System.Exception ex)
                        {
                            // Read or preview errors are swallowed; they are printed only in debug
                            // mode, and the panel may stay partly filled.
                            if (dev) nordeTix.Methods.pln(String.Format("\n {0}", ex.Message));
                        }
                    }
                }
                else // FOLDER 
                {
                    string tagSL = tn.Tag.ToString();
                    if (tagSL.Contains("Typicals"))
                    {
                        btnMakeTypical.Enabled = true;
                        btnPlace.Enabled = false;
                        btnMakeSpecials.Enabled = false;
                    }
                    else if (tagSL.Contains("Specials"))
                    {
                        btnMakeSpecials.Enabled = true;
                        btnMakeTypical.Enabled = false;
                        btnPlace.Enabled = false;
                    }
                    if (tn != null && tn.Tag != null) saveLast(tn.Tag.ToString());
                    clearPartDetails();
                    pictureBox.Hide();
                }
            }
        }
        // empties what the panel shows of a typical: enterprise, catalogs, description, quantities and preview
        private void clearPartDetails()
        {
            lblEnterpriseValue.Text = "";
            txtbxcatalogNames.Text = "";
            lblDescriptionValue.Text = "";
            txtbxQuantities.Text = "";
            pictureBox.Image = null;
        }
        /// <summary>
        /// DWG nodes use image index 1. Their Name is set to the file name, which the place and
        /// double-click handlers trim to the block name. With a null parent the nodes go at the
        /// tree's top level.
        /// </summary>
        private void treeNodeAddDwgs(TreeNode tn, DirectoryInfo diFolder)
        {
            foreach (System.IO.FileInfo fiDwg in diFolder.GetFiles("*.dwg"))
            {
                TreeNode tnDwg = new TreeNode(fiDwg.Name, 1, 1);
                tnDwg.Name = fiDwg.Name;
                tnDwg.Tag = fiDwg.FullName;
                if (tn == null) trVwTypicals.Nodes.Add(tnDwg);
                else tn.Nodes.Add(tnDwg);
            }
        }
        /// <summary>
        /// Recomputes the data panel layout each time the split between the tree and the panel
        /// changes.
        /// </summary>
        private void splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            setDataControlHeightsAndLocation();
        }
        /// <summary>
        /// dataHeight is the group box height below the catalog label's top. Under 250 the preview
        /// is hidden and 12 px of spacing is kept; otherwise 170 px is reserved for the preview
        /// plus 36 px of spacing. The rest is split evenly between the two text boxes with integer
        /// division. Each box sits 4 px below the one above it, and the preview 4 px below the
        /// quantities box. With a box height of 196 and label Y of 71: 125 − 12 = 113, so each box
        /// is 56 px high and the quantities box is placed at Y 131.
        /// </summary>
        private void setDataControlHeightsAndLocation()
        {
            int dataHeight = grpBxData.Height - lblcatalogNames.Location.Y;
            int pictureHeight = pictureBox.Height;
            int space = 0;
            if (dataHeight < 250)
            {
                pictureBox.Visible = false;
                pictureHeight = 0;
                space = 12;
            }
            else
            {
                pictureBox.Visible = true;
                pictureHeight = 170;
                space = 12 + 24;
            }
            dataHeight = dataHeight - pictureHeight;
            double boxesHeight = (dataHeight - space) / 2;
            txtbxcatalogNames.Height = Convert.ToInt16(boxesHeight);
            lblcatalogNames.Location = new Point(lblcatalogNames.Location.X, txtbxcatalogNames.Location.Y);
            lblQuantities.Location = new Point(lblQuantities.Location.X, txtbxcatalogNames.Location.Y +
                txtbxcatalogNames.Height + 4);
            txtbxQuantities.Location = new Point(txtbxQuantities.Location.X, txtbxcatalogNames.Location.Y +
                txtbxcatalogNames.Height + 4);
            txtbxQuantities.Height = txtbxcatalogNames.Height;
            pictureBox.Location = new Point(pictureBox.Location.X, txtbxQuantities.Location.Y +
                txtbxQuantities.Height + 4);
        }
        /// <summary>
        /// Opens the new-special dialog for the selected specials folder, the same path the folder
        /// menu takes when its item reads "Make Special".
        /// </summary>
        private void btnMakeSpecials_Click(object sender, EventArgs e)
        {
            makeSpecialButtonMethod();
        }
    }
}
