/*
 * Registers the plugin's AutoCAD commands through CommandMethod attributes, and most of them hand
 * the work to feature classes elsewhere in prideRa. Many commands are gated: they run their
 * feature only when psCommon.Methods.isValidAccessCode is true. If MyPlugin.isAuthorized is false,
 * they then start an asynchronous login that sets both flags later, so a newly authorized user
 * must run the command again. A few commands edit the drawing database directly: they merge block
 * definitions, combine two block references into a new block, import a block definition from a
 * file, scale attribute heights and raise a block in Z. Toggle commands add or remove overrules
 * and keep a shared on/off flag in step with the global overruling switch. The nested
 * IExtensionApplication runs at load, fills the cached document fields and hooks system-variable
 * changes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Runtime;
using nordeTix;
using Common;
using Mitavan.Lib.Credentials;
using Microsoft.Win32;
using psCommon;
using prideRa.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using acException = Autodesk.AutoCAD.Runtime.Exception;
using File = System.IO.File;

namespace prideRa;
/// <summary>
/// AutoCAD invokes static command methods directly and runs instance command methods on a Commands
/// object it creates per document, so the static fields below are shared across all open drawings.
/// </summary>
public class Commands {

    /// <summary>
    /// Read from the registry once, when the type is first used; the turnOnDevComments and
    /// turnOffDevComments commands change the registry value but not this field.
    /// </summary>
    public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
    public static string psDemountableWallTitle = "Demountable Wall";
    public static string psDemountableWallSoftwareName = "psDemountableWall";

    /// <summary>
    /// Cached active document, its database and its editor, filled by initializeGlobals.
    /// SetBlkAttributes refreshes them when the active document has changed; other code reading
    /// them can see a drawing that is no longer active.
    /// </summary>
    private static Document acActiveDoc;
    private static Database acCurDb;
    private static Editor acDocEd;

    /// <summary>
    /// Replaced with a new Login object every time pmAccess_Login runs; static, so the most recent
    /// login attempt is shared by all documents.
    /// </summary>
    public static Login login;

    private bool _viewChangeHandled = false;


    /// <summary>
    /// Requires an open active document: with none, MdiActiveDocument is null and reading its
    /// Database throws a NullReferenceException.
    /// </summary>
    public static void initializeGlobals() {
		acActiveDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
		acCurDb = acActiveDoc.Database;
		acDocEd = acActiveDoc.Editor;
	}
	#region List of Commands
	/// <summary>
	/// Builds the catalog palette only the first time, detected by catalogReaderControl1 still
	/// being null, and hides it at once. Later commands such as mfg can then use the control
	/// without the palette appearing.
	/// </summary>
	[CommandMethod("CatInit")]
    public static void CatInit()
    {
        if (CatalogPaletteControl.catalogReaderControl1 == null) {
            prideRa.CatalogPalette.CreateCatalogPalette();
            prideRa.CatalogPalette.psPaletteSet.Visible = false;
        }
    }

    /// <summary>
    /// The Session flag runs this in application context rather than a document's. The string is
    /// queued to the active document's command line, where the trailing space acts as Enter for
    /// QUIT.
    /// </summary>
    [CommandMethod("quitACAD", CommandFlags.Session)]
    public static void quitACAD()
    {
        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("quit ", true, false, true);
    }

    [CommandMethod("ZXFLOAD")]
    public void zxfload()
    {
        // Gating pattern repeated by many commands below: the feature runs only if the access flag
        // is already true. The login started afterwards is not awaited, so it cannot change the
        // check above for this same invocation; its result applies to the next command.
        if (psCommon.Methods.isValidAccessCode)
        {
            zxfPnForm form = new zxfPnForm();
            form.StartPosition = FormStartPosition.CenterParent;
            AcadApp.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, form, true);
        }
        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }
    }

    [CommandMethod("SifOut")]
    public void SifOut()
    {
        Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
        // Only an OK status, meaning at least one object selected, opens the take-off form with
        // the selection result; cancelling or an empty pick does nothing.
        PromptSelectionResult r = doc.Editor.GetSelection();
        if (r != null)
        {
            if (r.Status == PromptStatus.OK)
            {
                SifTakeOff f = new SifTakeOff(r);
                f.ShowDialog();
            }
        }
    }

    [CommandMethod("SIFTODWG")]
    public void SifToDwg()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            SifToDWG f = new SifToDWG();
            f.StartPosition = FormStartPosition.CenterScreen;
            AcadApp.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, f, true);
        }
        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }
    }

    [CommandMethod("PN")]
    public void PartPlace()
    {

        // Unlike ZXFLOAD and SIFTODWG, this command reports an unauthorized user in a message box
        // before starting the login.
        if (psCommon.Methods.isValidAccessCode)
        {
                PartPlaceForm frm = new PartPlaceForm();
                frm.ShowDialog();
        }
        else
        {
                MessageBox.Show("User is not authorized");
        }
        if (!MyPlugin.isAuthorized)
        {
                pmAccess_Login();
        }
    }

    [CommandMethod("PNP")]
    public void DragDrop()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            prideRa.DragDrop.DragDropMethod();
        }
        else
        {
            MessageBox.Show("User is not authorized");
        }

        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }
    }

    [CommandMethod("oemPn")]
    public void oemPn()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            OemPn.oemPnMethod();
        }
        else
        {
            MessageBox.Show("User is not authorized");
        }

        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }
    }

    [CommandMethod("catalogReader")]
    public void catalogReader()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            CatalogReader.catalogReaderMethod();
        }
        else
        {
            MessageBox.Show("User is not authorized");
        }

        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }
    }



    [CommandMethod("PSPLACE")]
    public void CatalogPalette()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            prideRa.CatalogPalette.CreateCatalogPalette();
        }
        else
        {
            MessageBox.Show("User is not authorized");
        }

        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }


        // Uses whichever document is active when PSPLACE runs, so the view-change hook is attached
        // separately in each drawing where the command is used. Removing before adding matches the
        // same instance method on the same per-document Commands object, so repeated PSPLACE runs
        // leave only one subscription.
        Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

        //глушим обработчик события для подстраховки, если он уже был назначен
        dwg.ViewChanged -= new EventHandler(dwg_viewchanged);

        //назначить обработчик события
        dwg.ViewChanged += new EventHandler(dwg_viewchanged);

    }



    #region OnLayoutByFacilityTypeInfo
    private void dwg_viewchanged(object sender, EventArgs args)
    {
        // Runs on every view change of a subscribed document; only while model space is current
        // does it re-sync the 2D/3D layers, so view changes in a paper-space layout leave layers
        // unchanged.
        if (SysVarsGet.isModelSpace())
            Methods.managePs2dPs3dLayers();
        else
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        }

    }
    #endregion OnLayoutByFacilityTypeInfo

    /// <summary>
    /// Validate the current user to system options based on db capability fields (PrideRa Access Levels)
    /// </summary>

    private async void pmAccess_Login()
    {
       // This is async void and none of its callers await it. Control returns to the command at
       // the first await, and the flag assignments below happen after verification finishes on a
       // thread-pool thread.
       bool isAllowed = false;

        login = new Login();

        // The completion handler is attached before verification starts, so a LoginCompleted event
        // raised during VerifyUserNamePassword reaches it and sets MyPlugin.isAuthorized.
        login.LoginCompleted += LoginCompleted;
        string appnName = SysVarsGet.getProgram();

        // The host program name is compared case-insensitively; "acad" passes 250 to the verifier
        // and any other host passes 501.
        if (appnName.ToLower() == "acad")
            isAllowed = await Task.Run(() => login.VerifyUserNamePassword(250));
        else
            isAllowed = await Task.Run(() => login.VerifyUserNamePassword(501));

        
        // isValidAccessCode simply mirrors the verifier's boolean result, while
        // MyPlugin.isAuthorized is set independently by the LoginCompleted event.
        if (!isAllowed)
        {
            psCommon.Methods.isValidAccessCode = false;
        }
        else
        {
            psCommon.Methods.isValidAccessCode = true;
        }
    }

    void LoginCompleted(object sender, LoginCompleteEventArgs e)
    {
        // Converts e.isAuth via its text form. "True" or "False" in any letter case parses; any
        // other text makes bool.Parse throw a FormatException inside the event handler.
        MyPlugin.isAuthorized = bool.Parse(e.isAuth.ToString());
    }

    private void CatalogsActiveCompleted(object sender, EventArgs e)
    {
    }

    [CommandMethod("PSLOGOUT")]
    public void PSLOGOUT()
    {
        pmAccess_Signout();
    }

    [CommandMethod("Special")]
    public void Special()
    {
        // Same routine as psMakeTypical, but passes true instead of false; neither command checks
        // the access flag.
        makeTypical.psMakeTypicalMethod(true);
    }

    /// <summary>
    /// Signs out only when the access flag is true, using MyPlugin.login rather than the login
    /// field of this class. A successful sign-out clears isValidAccessCode, but this method leaves
    /// MyPlugin.isAuthorized unchanged.
    /// </summary>
    private async void pmAccess_Signout()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            bool closeapp = await MyPlugin.login.SessionSignOut();
            if (closeapp == true)
            {
                psCommon.Methods.isValidAccessCode = false;
                MessageBox.Show("You Successfully Logged Out");
            }
            else
            {
                MessageBox.Show("Error Siging out");
            }
        }

    }

    [CommandMethod("PSREOPT")]
    public void Psreopt()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            PsReopt.PsReoptBlock();
        }

        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }
    }
    #endregion

    #region internal functions

    /// <summary>
    /// This Command is intended for inserting  the block immediately without any pause for mgBlocks processing. 
    /// </summary>
    [CommandMethod("InsBlk", CommandFlags.NoHistory)]
    public static void InsertBlock()
    {
        // ORTHOMODE is saved before placement and written back at the end of the method, so
        // orthogonal mode changed during the insertion prompts returns to the user's setting.
        CatalogPaletteControl.UserOrtho = AcadApp.GetSystemVariable("ORTHOMODE");

        bool combinedBlocksCompleted = false;

        // The placement option decides which symbol list is checked. Example: with the 2D option
        // and a non-empty mgSymbol2D, CombineMgBlock runs and the direct insert below is skipped.
        // With the 2D option and an empty mgSymbol2D, no branch sets the flag and the single-block
        // insert runs instead.
        if (psCommon.registry.isPsPlacementOption2D(CatalogPaletteControl.psPlacementOptionsValue))
        {
            if (CatalogPaletteControl.mgSymbol2D.Length != 0)
            {
                CatalogPaletteControl.CombineMgBlock();
                combinedBlocksCompleted = true;
            }
        }
        else if (psCommon.registry.isPsPlacementOption3D(CatalogPaletteControl.psPlacementOptionsValue))
        {
            if (CatalogPaletteControl.mgSymbol3D.Length != 0)
            {
                CatalogPaletteControl.CombineMgBlock();
                combinedBlocksCompleted = true;
            }
        }
        else if (psCommon.registry.isPsPlacementOption2D3D(CatalogPaletteControl.psPlacementOptionsValue))
        {
            // For the combined 2D/3D option, one non-empty list is enough to use
            // CombineMgBlock2D3D.
            if (CatalogPaletteControl.mgSymbol2D.Length != 0 || CatalogPaletteControl.mgSymbol3D.Length != 0)
            {
                CatalogPaletteControl.CombineMgBlock2D3D();
                combinedBlocksCompleted = true;
            }
        }

        // The accumulated symbol data is cleared whether or not a combination ran, so the next
        // InsBlk starts from an empty counter and empty collections.
        CatalogPaletteControl.counterMgSymbols = 0;
        CatalogPaletteControl.mgBlocksData.Clear();
        CatalogPaletteControl.mgBlocksData2D.Clear();
        CatalogPaletteControl.mgBlocksData3D.Clear();
        CatalogPaletteControl.fileInfos.Clear();

        if (!combinedBlocksCompleted)
        {
            CatalogPaletteControl.InsertBlock(CatalogPaletteControl.psPlacementOptionsValue);
            // Cleared again because InsertBlock runs after the first clear; anything it adds to
            // fileInfos is not carried into the next placement.
            CatalogPaletteControl.fileInfos.Clear();
        }

        // This updates the drawing from 2d to 3d or from 3d to 2d
        Methods.managePs2dPs3dLayers();

        AcadApp.SetSystemVariable("ORTHOMODE", CatalogPaletteControl.UserOrtho);
    }

    [CommandMethod("OUT")]
    public void OUT()
    {
        // Always calls outPnMethod with the same fixed literal arguments, so the command acts on
        // one hard-coded part each time.
        outPN.outPnMethod("TEK", "NSAMF1FP", "TST", 0, 0, 0, -90, "", "", "", "", "", "");
    }

    #region These csm commands are tempory

    [CommandMethod("addSysVarAppEvent")]
    public void addSysVarAppEvent()
    {
        Methods.addSysVarAppEvent();
    }

    #endregion

    /// <summary>
    /// Creates a new block definition holding copies of every entity from two existing definitions;
    /// each copy keeps its position relative to its own source block's base point. Names are
    /// upper-cased before lookup, and the command stops if either source is missing or the new name
    /// is already taken. Text typed at the prompts is Russian, asking for the first, second and new
    /// block names.
    /// </summary>
    [CommandMethod("MB")]
    public static void MergeBlocks()
    {
        Document doc = AcadApp.DocumentManager.MdiActiveDocument;
        if (doc == null) return;

        Database db = doc.Database;
        Editor ed = doc.Editor;

        PromptResult pr = ed.GetString("\nИмя первого блока: ");
        if (pr.Status != PromptStatus.OK) return;
        string blName1 = pr.StringResult.ToUpper();

        using (Transaction tr = doc.TransactionManager.StartTransaction())
        {
            var blTbl = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
            if (blTbl.Has(blName1))
            {
                pr = ed.GetString("\nИмя второго блока: ");
                if (pr.Status != PromptStatus.OK) return;
                string blName2 = pr.StringResult.ToUpper();

                if (blTbl.Has(blName2))
                {
                    pr = ed.GetString("\nИмя нового блока: ");
                    if (pr.Status != PromptStatus.OK) return;
                    string blNewName = pr.StringResult.ToUpper();

                    if (!blTbl.Has(blNewName))
                    {

                        ObjectIdCollection ids = new ObjectIdCollection();
                        var blTblRec1 = tr.GetObject(blTbl[blName1], OpenMode.ForRead)
                            as BlockTableRecord;
                        var blTblRec2 = tr.GetObject(blTbl[blName2], OpenMode.ForRead)
                            as BlockTableRecord;

                        // Enumerating a BlockTableRecord yields the ObjectIds of its entities.
                        // Both sets go into one collection, so a single DeepCloneObjects call
                        // copies all of them into the new definition.
                        ids.Add(blTblRec1.Cast<ObjectId>().ToArray());
                        ids.Add(blTblRec2.Cast<ObjectId>().ToArray());

                        BlockTableRecord blNew = new BlockTableRecord();
                        blNew.Name = blNewName;

                        // The table was opened ForRead for the lookups and must be upgraded to
                        // write before a record can be added.
                        blTbl.UpgradeOpen();
                        ObjectId blNewOID = blTbl.Add(blNew);
                        tr.AddNewlyCreatedDBObject(blNew, true);

                        IdMapping map = new IdMapping();
                        // The new record's id is the owner, so the clones land inside the new
                        // block definition; the IdMapping collects original-to-clone id pairs.
                        db.DeepCloneObjects(ids, blNewOID, map, false);

                        ed.WriteMessage("\nБлок \"{0}\" создан.", blNewName);
                    }
                    else
                    {
                        ed.WriteMessage("\nВ чертеже уже есть блок с именем \"{0}\".", blNewName);
                    }
                }
                else
                {
                    ed.WriteMessage("\nБлок \"{0}\" не найден.", blName2);
                }
            }
            else
            {
                ed.WriteMessage("\nБлок \"{0}\" не найден.", blName1);
            }
            // Reached on every branch that did not return early, including the not-found and
            // name-taken messages, where committing changes nothing. A cancelled prompt returns
            // earlier and the disposed transaction is aborted.
            tr.Commit();
        }
    }


    /// <summary>
    /// Explodes two picked block references and rebuilds their pieces as a new named block based at
    /// a picked point. It inserts one reference to that block at a second point, with attribute
    /// references for non-constant definitions, then erases both originals.
    /// </summary>
    [CommandMethod("CombineBlocks")]
    public void CombineBlocksHandler()
    {
        Document doc = AcadApp.DocumentManager.MdiActiveDocument;
        if (doc == null) return;

        Editor ed = doc.Editor;
        Database db = doc.Database;

        PromptEntityOptions opt = new PromptEntityOptions("\nSelect first block: ");

        opt.SetRejectMessage("This not a block!");
        // exactMatch is true, so only objects whose class is exactly BlockReference can be picked;
        // the same options object is reused for the second pick with only its message changed.
        opt.AddAllowedClass(typeof(BlockReference), true);

        PromptEntityResult rs = ed.GetEntity(opt);
        if (rs.Status != PromptStatus.OK)
            return;

        opt.Message = "\nSelect second block: ";
        PromptEntityResult rs2 = ed.GetEntity(opt);
        if (rs2.Status != PromptStatus.OK)
            return;

        PromptPointResult pr = ed.GetPoint("\nSelect insertion point: ");
        if (pr.Status != PromptStatus.OK)
            return;
        // Picked points come back in the current UCS; transforming by the UCS matrix converts them
        // to world coordinates, which the database geometry uses.
        Point3d Origin = pr.Value.TransformBy(ed.CurrentUserCoordinateSystem);

        pr = ed.GetPoint("\nSelect insertion point for new block: ");
        if (pr.Status != PromptStatus.OK)
            return;
        Point3d Position = pr.Value.TransformBy(ed.CurrentUserCoordinateSystem);

        PromptStringOptions pso = new PromptStringOptions("\nSet name for new block: ");
        pso.AllowSpaces = true;
        PromptResult ResultName;
        string Name = "";
        // Re-prompts until the name passes ValidateCompatibleSymbolName or the user cancels; an
        // invalid name prints a message and asks again.
        while ((ResultName = ed.GetString(pso)) != null && ResultName.Status == PromptStatus.OK)
        {
            Name = ResultName.StringResult;
            if (SymbolUtilityServices.ValidateCompatibleSymbolName(Name, true, false, false) != ErrorStatus.OK)
            {
                ed.WriteMessage("\nWrong block name!");
            }
            else
                break;

        }

        // A cancel inside the loop leaves a non-OK status here, so the command ends before any
        // database change.
        if (ResultName.Status != PromptStatus.OK)
            return;


        // Get the current database and start a transaction

        using (OpenCloseTransaction Tr = new OpenCloseTransaction())
        {
            // The block table is opened for write up front because the new definition is added to
            // it later in the same transaction.
            BlockTable bt = Tr.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

            // An existing name ends the command after committing a transaction that has changed
            // nothing yet.
            if (bt.Has(Name))
            {
                ed.WriteMessage("\nBlock already exit with this name!");
                Tr.Commit();
                return;
            }

            BlockReference br1 = Tr.GetObject(rs.ObjectId, OpenMode.ForRead) as BlockReference;
            BlockReference br2 = Tr.GetObject(rs2.ObjectId, OpenMode.ForRead) as BlockReference;

            DBObjectCollection coll1 = new DBObjectCollection();
            DBObjectCollection coll2 = new DBObjectCollection();
            DBObjectCollection resultColl = new DBObjectCollection();

            // Explode returns new objects not yet in the database, already transformed into world
            // coordinates by each reference's block transform; the original references stay until
            // erased below.
            br1.Explode(coll1);
            br2.Explode(coll2);

            List<String> AttributesList = new List<string>();

            // Tags of the first block's attribute definitions are recorded so that, in the second
            // loop, a definition with a tag already seen is dropped. Example: both blocks have tag
            // PART, so only the first block's PART definition reaches the new block.
            foreach (DBObject obj in coll1)
            {
                AttributeDefinition attdef = obj as AttributeDefinition;
                if (attdef != null)
                {
                    AttributesList.Add(attdef.Tag);
                }
                resultColl.Add(obj);
            }

            foreach (DBObject obj in coll2)
            {
                AttributeDefinition attdef = obj as AttributeDefinition;
                if (attdef != null)
                    if (AttributesList.Contains(attdef.Tag))
                        continue;

                resultColl.Add(obj);
            }

            BlockTableRecord BlockTableRecord = new BlockTableRecord();
            BlockTableRecord.Origin = Point3d.Origin;

            BlockTableRecord.Name = Name;
            ObjectId id = bt.Add(BlockTableRecord);
            Tr.AddNewlyCreatedDBObject(BlockTableRecord, true);

            foreach (DBObject obj in resultColl)
            {
                Entity entity = obj as Entity;
                if (entity != null)
                {
                    // Moves each piece so the picked origin becomes the block's base point.
                    // Example: origin (100,50,0) gives a displacement of (-100,-50,0), so a piece
                    // at (110,60,0) is stored at (10,10,0).
                    Matrix3d disp = Matrix3d.Displacement(Point3d.Origin - Origin);
                    entity.TransformBy(disp);

                    BlockTableRecord.AppendEntity(entity);
                    Tr.AddNewlyCreatedDBObject(entity, true);
                }
            }
            // The new reference goes into whichever space is current, model space or the active
            // layout.
            BlockTableRecord BlockRecord = Tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

            BlockReference bRef = new BlockReference(Position, id);

            BlockRecord.AppendEntity(bRef);
            Tr.AddNewlyCreatedDBObject(bRef, true);

            // Walks the finished definition and gives the new reference one AttributeReference per
            // non-constant attribute definition, placed by the reference's block transform.
            // Constant attributes need no reference because they display from the definition.
            foreach (ObjectId attId in BlockTableRecord)
            {
                var obj = Tr.GetObject(attId, OpenMode.ForRead);
                if (obj is AttributeDefinition)
                {
                    AttributeDefinition attDef = obj as AttributeDefinition;
                    if (!attDef.Constant)
                    {
                        using (AttributeReference attRef = new AttributeReference())
                        {
                            attRef.SetAttributeFromBlock(attDef, bRef.BlockTransform);
                            bRef.AttributeCollection.AppendAttribute(attRef);
                            Tr.AddNewlyCreatedDBObject(attRef, true);
                        }
                    }
                }
            }


            // The originals are reopened for write and erased only after everything else is built,
            // so an exception earlier leaves them in place.
            br1 = Tr.GetObject(rs.ObjectId, OpenMode.ForWrite) as BlockReference;
            br1.Erase();

            br2 = Tr.GetObject(rs2.ObjectId, OpenMode.ForWrite) as BlockReference;
            br2.Erase();

            Tr.Commit();
        }
    }

	#region Тест сваливания неописанного блока
	/// <summary>
	/// Reads a drawing named "block test.dwg" in a "_Testing Drawing" folder on the current user's
	/// desktop into a side database. If it defines CombinedBlock, that definition is copied into
	/// the active drawing; ReadDwgFile throws if the file cannot be read.
	/// </summary>
	[CommandMethod("InsertBlock")]
	public static void InsertBlockFromDWG()
	{
		Document doc = AcadApp.DocumentManager.MdiActiveDocument;
		// The side database is created without default objects and without a document, as is usual
		// for a database filled by ReadDwgFile, and the using block disposes it.
		using (Database db1 = new Database(false, true))
		{
			db1.ReadDwgFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "_Testing Drawing", "block test.dwg"),
				FileShare.ReadWrite, true, "");

			ObjectIdCollection ids = new ObjectIdCollection();
			using (Transaction tx = db1.TransactionManager.StartTransaction())
			{
				var bt = (BlockTable)tx.GetObject(db1.BlockTableId, OpenMode.ForRead);
				if (bt.Has("CombinedBlock"))
				{
					ids.Add(bt["CombinedBlock"]);
				}
				tx.Commit();
			}

			if (ids.Count != 0)
			{
				Database db = doc.Database;
				IdMapping map = new IdMapping();
				// WblockCloneObjects copies across databases into the active drawing's block
				// table. DuplicateRecordCloning.Ignore keeps an existing CombinedBlock definition
				// there unchanged instead of overwriting it.
				db.WblockCloneObjects(ids, db.BlockTableId, map,
					DuplicateRecordCloning.Ignore, false);
			}
		}
	}
	#endregion

	/// <summary>
	/// Displays an instance ID when the block instance is selected.
	/// </summary>
	[CommandMethod("DispID")]
    public void DispID()
    {
        Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        Editor acEd = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
        Database acCurDB = HostApplicationServices.WorkingDatabase;

        PromptSelectionOptions prSelOpts = new PromptSelectionOptions();
        prSelOpts.MessageForAdding = "Select block ";

        PromptSelectionResult selRe = acEd.GetSelection(prSelOpts);

        if (selRe.Status != PromptStatus.OK)
            return;

        ObjectId[] idArr = selRe.Value.GetObjectIds();


        // Only the first selected object is reported, and the selection may contain any entity,
        // not only blocks. Its handle is shown as a decimal number: a handle written in
        // hexadecimal as 2A appears as 42.
        string psSymbol = idArr[0].Handle.Value.ToString();

        MessageBox.Show("Instance ID is:" + psSymbol);

    }
    #endregion

    #region Start XData Commands

    /// <summary>
    /// Writes the XDATA to the control area of the opened palette.
    /// </summary>
    [CommandMethod("EQC")]
    public static void DisplyXData1()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            LoadXDataToPS.SelectXData();
        }

        if (!MyPlugin.isAuthorized)
        {
            // The command method is static and pmAccess_Login is an instance method, so a
            // throwaway Commands object is created. The login works only through static flags and
            // the static login field, so any instance serves.
            Commands cx = new Commands();
            cx.pmAccess_Login();
        }

    }
    [CommandMethod("2DTO3D")]
    public static void Conv2DTo3D()
    {
        object UserOrtho = AcadApp.GetSystemVariable("ORTHOMODE");

        if (psCommon.Methods.isValidAccessCode)
        {
            // Converts the drawing, then runs VPointNet, then re-syncs the 2D/3D layers. 3DTO2D
            // below performs only the first two steps.
            Convert2DTo3D.Converting2DTo3D();
            Convert2DTo3D.VPointNet();

            // This updates the drawing from 2d to 3d or from 3d to 2d
            Methods.managePs2dPs3dLayers();
        }

        if (!MyPlugin.isAuthorized)
        {
            Commands cx = new Commands();
            cx.pmAccess_Login();
        }
    }

    [CommandMethod("3DTO2D")]
    public static void Conv3DTo2D()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            Convert3DTo2D.Converting3DTo2D();
            Convert3DTo2D.VPointNet();
        }

        if (!MyPlugin.isAuthorized)
        {
            Commands cx = new Commands();
            cx.pmAccess_Login();
        }
    }

    /// <summary>
    /// Tests the display capability of the Palette
    /// </summary>
    [CommandMethod("DXD")]
    public static void DisplyXData()
    {
        DisplayXData ex = new DisplayXData();
        ex.StartPosition = FormStartPosition.CenterParent;
        AcadApp.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, ex, true);
    }

    [CommandMethod("GXD")]
    public static void GetXData()
    {
        xData.GetXData();
    }

    [CommandMethod("SXD")]
    public static void SetXData()
    {
        PromptEntityResult per = AcadApp.DocumentManager.MdiActiveDocument.Editor.GetEntity("\nSelect object: ");
        if (per.Status != PromptStatus.OK) return;
        // The transaction comes from the picked entity's own database, and the object is opened
        // for write because the SetXData overload below writes to it.
        using (Transaction tr = per.ObjectId.Database.TransactionManager.StartTransaction())
        {
            SetXData(tr.GetObject(per.ObjectId, OpenMode.ForWrite));
            tr.Commit();
        }
    }

    /// <summary>
    /// Public overload that lets other code attach the XData to an object it already has open; the
    /// object must be open for write.
    /// </summary>
    public static void SetXData(DBObject obj)
    {
        xData.SetXData(obj);
    }

    #endregion

    #region import/export block dfx
    /// <summary>
    /// Deletes the dxf files that may be leftover from previvous imports to AutoCAD
    /// </summary>
    [CommandMethod("deleteDxfs")]
    public void deleteDxfs()
    {
        string tmpPath = Path.GetTempPath(); // Returns "C:\Users\<username>\AppData\Local\Temp\";

        // Only *.dxf files directly in the temp folder are matched, not those in subfolders.
        // File.Delete throws on a file it cannot remove, which ends the command before any alert.
        if (Common.valid.str(tmpPath))
        {

            DirectoryInfo tmpPathDir = new DirectoryInfo(tmpPath);
            FileInfo[] files = tmpPathDir.GetFiles("*.dxf");

            if (files.Length != 0)
            {
                for (int i = 0; i < files.Length; i++)
                    File.Delete(files[i].FullName);
            }

            // The folder is listed again to count what survived. Example: three .dxf files remain,
            // so the alert reads "Unable to delete 3 files."
            files = tmpPathDir.GetFiles("*.dxf");
            if (files.Length == 0)
                nordeTix.Methods.alert("Complete");
            else
                nordeTix.Methods.alert(String.Format("Unable to delete {0} files.", files.Length.ToString()));
        }
    }



    #endregion


    [CommandMethod("mfg")]
    public void mfg_new()
    {
        // Ensures the catalog control exists, creating the palette hidden just as CatInit does,
        // before launching the catalog manager through it.
        if (CatalogPaletteControl.catalogReaderControl1 == null) {
            prideRa.CatalogPalette.CreateCatalogPalette();
            prideRa.CatalogPalette.psPaletteSet.Visible = false;
        }
        
        CatalogPaletteControl.catalogReaderControl1.LaunchCatalogManager();        
    }



    [CommandMethod("GOO")]
    public void GripOverruleOnOff()
    {
        Document doc = AcadApp.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;

        // Adds the overrule for all Entity classes at the head of the list, or removes it,
        // according to the shared flag, then flips the flag.
        if (GripVectorOverrule.overruling)
            Overrule.RemoveOverrule(
              RXObject.GetClass(typeof(Entity)), GripVectorOverrule.theOverrule
            );
        else
            Overrule.AddOverrule(
              RXObject.GetClass(typeof(Entity)), GripVectorOverrule.theOverrule, true
            );

        GripVectorOverrule.overruling = !GripVectorOverrule.overruling;

        // Overrule.Overruling is one global switch. Turning this toggle off disables every
        // registered overrule, including those managed by OOO and SOO, until some toggle turns it
        // back on.
        Overrule.Overruling = GripVectorOverrule.overruling;
        ed.WriteMessage(
          "\nGrip overruling turned {0}.",
          GripVectorOverrule.overruling ? "on" : "off"
        );
    }
    [CommandMethod("manage2d3dLayers")]
    public void manage2d3dLayers()
    {
        Methods.managePs2dPs3dLayers();
    }

    [CommandMethod("comingsoon")]
    public void comingSoon()
    {
        MessageBox.Show("This Command is temporary unavailable", "CI Library", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    [CommandMethod("OOO")]
    public void ObjectOverruleOnOff()
    {
        Document doc = AcadApp.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;

        // Same toggle scheme as GOO for TestObjectOverrule, sharing the same global Overruling
        // switch and the same message text.
        if (TestObjectOverrule.overruling)
            Overrule.RemoveOverrule(
              RXObject.GetClass(typeof(Entity)), TestObjectOverrule.theOverrule
            );
        else
            Overrule.AddOverrule(
              RXObject.GetClass(typeof(Entity)), TestObjectOverrule.theOverrule, true
            );

        TestObjectOverrule.overruling = !TestObjectOverrule.overruling;

        Overrule.Overruling = TestObjectOverrule.overruling;
        ed.WriteMessage(
          "\nGrip overruling turned {0}.",
          TestObjectOverrule.overruling ? "on" : "off"
        );
    }

    [CommandMethod("optionCopy")]
    public void optionCopy()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            OptionCopy.optionCopyMethod();
        }
        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }
    }

    [CommandMethod("optionCopyClearRegistry")]
    public void optionCopyClearRegistry()
    {
        OptionCopy.clearRegistry();
    }

    /// <summary>
    /// UsePickSet makes objects already selected before the command was started available to the
    /// method.
    /// </summary>
    [CommandMethod("optionView", CommandFlags.UsePickSet)]
    public void optionView()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            OptionView.optionViewMethod();
        }

        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }
    }

    [CommandMethod("wsppn")]
    public void wsppn()
    {
        // Runs Ppn only when isWorkSpace returns true; PPN below runs it unconditionally.
        if (nordeTix.Methods.isWorkSpace())
            Ppn.ppnMethod();
    }

    [CommandMethod("PPN")]
    public void PPN()
    {
        Ppn.ppnMethod();
    }

    [CommandMethod("ps2dTo3d")]
    public void ps2dTo3d()
    {
        Ps2dTo3d.ps2dTo3dMethod();
    }

    [CommandMethod("psAttributeModifier", CommandFlags.UsePickSet)]
    public void psAttributeModifier()
    {
        PsAttributeModifier.psAttributeModifierMethod();
    }

    [CommandMethod("psCopyRotate")]
    public void psCopyRotate()
    {
        PsCopyRotate.PsCopyRotateMethod();
    }

    [CommandMethod("psCursorInfoOff")]
    public void psCursorInfoOff()
    {
        // Writes "0" under isItOn in the registry folder before switching the display off, so the
        // choice persists; psCursorInfoOn writes "1".
        Common.Methods.saveLast(psCursorPartInfo.regFolder, "isItOn", "0");
        psCursorPartInfo.psCursorInfoOff();
        nordeTix.Methods.pln("The part information will not be displayed.");
    }

    [CommandMethod("psCursorInfoOn")]
    public void psCursorInfoOn()
    {
        Common.Methods.saveLast(psCursorPartInfo.regFolder, "isItOn", "1");
        psCursorPartInfo.psCursorInfoOn();
        nordeTix.Methods.pln("The part information will now be displayed.");
    }


    [CommandMethod("psDemountableWall")]
    public void psDemountableWall()
    {
        DemountableWall.DemountableWallMethod();
    }

    [CommandMethod("psDowngradeDwg")]
    public void psDowngradeDwg()
    {
        PsDowngradeDwg.psDowngradeDwgMethod();
    }

    [CommandMethod("psMakeTypical")]
    public void psMakeTypical()
    {
        makeTypical.psMakeTypicalMethod(false);
    }

    [CommandMethod("psmDxf")]
    public void psmDxf()
    {
        psm.psmDxfMethod();
    }

    [CommandMethod("psMoveRotate")]
    public void psMoveRotate()
    {
        PsMoveRotate.PsMoveRotateMethod();
    }

    [CommandMethod("psPreferences")]
    public void psPreferences()
    {
        psPreferencesMethod.psPreferences();
    }

    [CommandMethod("psSolidToMesh")]
    public void psSolidToMesh()
    {
        PsSolidToMesh.psSolidToMeshMethod();
    }

    [CommandMethod("psUnZipFiles")]
    public void psUnZipFiles()
    {
        PsUnZipFiles.psUnZipFilesMethod();
    }

    [CommandMethod("psUpgradeDwg")]
    public void psUpgradeDwg()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            prideRa.PsUpgradeDwg.psUpgradeDwgMethod();
        }

        if (!MyPlugin.isAuthorized)
        {
            pmAccess_Login();
        }

    }

    [CommandMethod("psZipFiles")]
    public void psZipFiles()
    {
        PsZipFiles.psZipFilesMethod();
    }

    [CommandMethod("removeSysVarAppEvent")]
    public void removeSysVarAppEvent()
    {
        Methods.removeSysVarAppEvent();
    }

    [CommandMethod("replaceBlock")]
    public void replaceBlock()
    {
        if (psCommon.Methods.isValidAccessCode)
        {
            prideRa.ReplaceBlock.replaceBlockMethod();
        }

        if (!MyPlugin.isAuthorized)
        {
            Commands cx = new Commands();
            cx.pmAccess_Login();
        }

    }

    [CommandMethod("SetBlkAttributes")]
    public void SetBlkAttributes()
    {
        // Refreshes the cached document, database and editor when the active drawing differs from
        // the cached one, including the first call, when the cache is still null.
        if (acActiveDoc != AcadApp.DocumentManager.MdiActiveDocument)
        {
            initializeGlobals();
        }

        var peo = new PromptEntityOptions(
                   "\nSelect a block reference:"
        );

        peo.SetRejectMessage("\nInvalid selection...");
        peo.AddAllowedClass(typeof(BlockReference), true);

        var per = acDocEd.GetEntity(peo);

        if (per.Status != PromptStatus.OK)
            return;

        using (Transaction tr =
               acCurDb.TransactionManager.StartTransaction())
        {
            var br =
                 tr.GetObject(per.ObjectId,
                              OpenMode.ForWrite)
                 as BlockReference;

            acDocEd.WriteMessage(
                      "\n - Instance of block: "
                      + br.Name + " on Layer: "
                      + br.Layer
            );

            if (br.AttributeCollection.Count != 0)
            {
                foreach (ObjectId id in br.AttributeCollection)
                {
                    var attRef = tr.GetObject(id,
                                    OpenMode.ForWrite)
                                    as AttributeReference;

                    // Each run doubles every attribute reference's height: 2.5 becomes 5.0, and a
                    // second run on the same block makes it 10.0. The block definition's attribute
                    // definitions are not touched.
                    attRef.Height = 2 * attRef.Height;
                }
            }

            tr.Commit();
        }

    }

    [CommandMethod("SOO")]
    public void SubentityOverruleOnOff()
    {
        Document doc = AcadApp.DocumentManager.MdiActiveDocument;
        Editor ed = doc.Editor;

        // Same toggle scheme as GOO for TestSubentityOverrule, again driving the global Overruling
        // switch.
        if (TestSubentityOverrule.overruling)
            Overrule.RemoveOverrule(
              RXObject.GetClass(typeof(Entity)), TestSubentityOverrule.theOverrule
            );
        else
            Overrule.AddOverrule(
              RXObject.GetClass(typeof(Entity)), TestSubentityOverrule.theOverrule, true
            );

        TestSubentityOverrule.overruling = !TestSubentityOverrule.overruling;

        Overrule.Overruling = TestSubentityOverrule.overruling;
        ed.WriteMessage(
          "\nGrip overruling turned {0}.",
          TestSubentityOverrule.overruling ? "on" : "off"
        );
    }

    [CommandMethod("tagBySelection")]
    public void tagBySelection()
    {
        TagBySelection.tagBySelectionMethod();
    }

    [CommandMethod("testGetDxf")]
    public void testGetDxf()
    {
        nordeTix.Timer.startTimer();

        string psm = @"C:\\Program Files\\LanleVel\\BraviTec\\Symbols\\KTKSMT3.psm";
        string[] dxfFiles = new string[] { "KWRR24243648L_3D.dxf" };
        string tempPath = @"C:\Temp\";

        nordeTix.Timer.stopTimer();
    }

    [CommandMethod("testTGinsert")]
    public void testTGinsert()
    {
        TestTGinsert.testTGinsertMethod();
    }
    [CommandMethod("testLinesWithin")]
    public void testLinesWithin()
    {
        Methods.areLinesWithinEachOthersEndpointsMethod();
    }


    [CommandMethod("thruView")]
    public static void thruViewGlass()
    {
        ThruView.thruViewMethod();
    }

    [CommandMethod("thruView-Restore")]
    public static void thruViewGlassRestore()
    {
        ThruView.thruViewRestoreMethod();
    }

    [CommandMethod("turnOffDevComments")]
    public void turnOffDevComments()
    {
        psCommon.registry.pmDebugMessagesValueSetOff();
    }

    [CommandMethod("turnOnDevComments")]
    public void turnOnDevComments()
    {
        psCommon.registry.pmDebugMessagesValueSetOn();
    }

    [CommandMethod("updateTypePaths")]
    public void updateTypePaths()
    {
        UpdateTypePaths.updateTypePathsMethod();
    }

    [CommandMethod("uText")]
    public void uText()
    {
        UText.uTextMethod();
    }

    #region change z axis up

    [CommandMethod("CHANGEZ")]
    public void MoveBlockUpZMethod()
    {
        var doc = AcadApp.DocumentManager.MdiActiveDocument;
        var db = doc.Database;
        var ed = doc.Editor;

        try
        {
            // Prompt the user to select a block
            PromptEntityOptions peo = new PromptEntityOptions("\nSelect a block to move up in Z direction: ");
            peo.SetRejectMessage("\nSelected entity is not a block.");
            peo.AddAllowedClass(typeof(BlockReference), true);
            PromptEntityResult per = ed.GetEntity(peo);
            if (per.Status != PromptStatus.OK)
                return;

            ObjectId blockId = per.ObjectId;

            // Prompt the user to enter the distance to move the block up
            PromptDistanceOptions pdo = new PromptDistanceOptions("\nEnter the distance to move the block in Z direction: ");
            // Negative distances are rejected at the prompt, so the block can only be raised or
            // kept at its height.
            pdo.AllowNegative = false;

            PromptDoubleResult pdr = ed.GetDistance(pdo);
            if (pdr.Status != PromptStatus.OK)
                return;
            double distance = pdr.Value;

            // Move the block up in the Z direction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Position is in world coordinates, so the distance is added to the world Z
                // regardless of the current UCS. Example: Z 0 plus 12.5 gives Z 12.5.
                BlockReference br = tr.GetObject(blockId, OpenMode.ForWrite) as BlockReference;
                if (br != null)
                {
                    Point3d oldPosition = br.Position;
                    Point3d newPosition = new Point3d(oldPosition.X, oldPosition.Y, oldPosition.Z + distance);
                    br.Position = newPosition;
                }
                tr.Commit();
            }
            // Regenerates the display so the raised block is redrawn at its new elevation.
            ed.Regen();
        }
        catch (System.Exception ex)
        {
            // Any exception ends the command with a message; a transaction disposed before Commit
            // discards its changes.
            ed.WriteMessage("\nError: " + ex.Message);
        }
    }

    #endregion

    [CommandMethod("SETSCALE")]
    public void SetScaleMethod()
    {
        try
        {
            // Exceptions from building or showing the form are shown in a message box instead of
            // reaching AutoCAD; NumInc has no such handler.
            frmSetScale frm = new frmSetScale();
            frm.ShowDialog();
        }
        catch (System.Exception ex)
        {
            MessageBox.Show("Error: " + ex.Message);
        }

    }

    [CommandMethod("NumInc")]
    public void numInc()
    {
        NumIncrement.ShowNumInc();
    }


    [CommandMethod("PSCHGTXT")]
    public void ChangeAllTextSize()
    {
        try
        {
            ChangeTextSize.All();
        }
        catch (System.Exception ex)
        {
            MessageBox.Show("Error: " + ex.Message);
        }
    }


    #region override of the commands area


    /// <summary>
    /// IExtensionApplication entry point: AutoCAD calls Initialize when it loads the assembly and
    /// Terminate when it unloads.
    /// </summary>
    public class prideRaPrintCommands : IExtensionApplication
    {

        public void Initialize()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            object[] att = assembly.GetCustomAttributes(typeof(DebuggableAttribute), false);
            // The method listing below runs only when the assembly's Debuggable attribute reports
            // the JIT optimizer disabled, the usual case for a debug build.
            if (att.Length > 0 && att[0] is DebuggableAttribute)
            {
                DebuggableAttribute deb = att[0] as DebuggableAttribute;
                if (deb.IsJITOptimizerDisabled)
                {
                    Type objType = typeof(Commands);
                    // Lists only public instance methods declared on Commands, so static commands
                    // such as MB or InsBlk are not printed. The check compares method names, not
                    // command names.
                    MethodInfo[] methods = objType.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
                    string[] names = new string[methods.Length];
                    for (int i = 0; i < methods.Length; i++)
                    {
                        MethodInfo method = methods[i];
                        string name = method.Name;
                        names[i] = name.ToUpper();
                        AcadApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage(
                          "\n\t{0}", name
                        );
                        // IndexOf returns the first matching slot, and slots after i are still
                        // null. A result below i means an earlier method has the same upper-cased
                        // name; for example, psMakeTypical and PSMAKETYPICAL would print
                        // DUPLICATE! on the second.
                        if (Array.IndexOf(names, name.ToUpper()) < i)
                            AcadApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage(
                              "\tDUPLICATE!"
                            );
                    }
                }
            }

            // Fills the cache only if it is still empty; this needs an active document at load
            // time.
            if (acActiveDoc == null)
            {
                initializeGlobals();
            }
              // Attached once per load with no matching removal, and Terminate does not detach it,
              // so the handler stays subscribed for the whole session.
              AcadApp.SystemVariableChanged +=
                  new SystemVariableChangedEventHandler(
                    Methods.appSysVarChanged
                  );
        }

        public void Terminate()
        {
        }
    }
    #endregion
}
