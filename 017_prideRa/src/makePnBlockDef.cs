/*
 * Builds a named block definition for a catalog part in the active drawing. When a required symbol
 * is missing or an update is requested, it first fetches the symbols through psAcCommon dxfFiles64
 * or dxfFiles, chosen by whether the OS is 64-bit. makePnBlockDefMethod reads the placement option
 * (2D, 3D or 2D3D), creates layers and verifies the symbols. When the 3D symbol is missing, it
 * offers a 2D-only retry. 3D mode appends a 3D reference to the current space. 2D3D mode assembles
 * a new block from both symbols and cloned 2D attribute definitions. All work uses the caller's
 * transaction.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Common;


using System;

namespace prideRa
{
    public class makePnBlockDef
    {
        /// <summary>
        /// Read from the registry once, when the type is initialized; enables the closing
        /// confirmation message.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        /// <summary>
        /// Reset on every call; set true only after the user accepts a 2D insert in place of a
        /// missing 3D symbol.
        /// </summary>
        public static bool check2D = false;

        /// <summary>
        /// acTrans must be active, and acBlkTbl must be open for write in it, because 2D3D mode
        /// adds a record named blockName. BlockTable.Add throws if that name already exists.
        /// </summary>
        public static void makePnBlockDefMethod(string psPlacementOptionsValue, Document acActiveDoc, Database acCurDb, Transaction acTrans,
                BlockTable acBlkTbl, string psActiveEnterpriseCode, string psCatalog, string psSyladsSymbols, string symbol2d,
                string symbol3d, string uniqueSpSymbol3D, string blockName, bool updateBlockDefinition)
        {

            check2D = false;

            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) psAcCommon.Layers.createPs2dLayer();
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) psAcCommon.Layers.createPs3dLayer();

            string ps2dLayerName = null;
            string ps3dLayerName = null;
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) ps2dLayerName = psAcCommon.Layers.ps2dLayerName;
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) ps3dLayerName = psAcCommon.Layers.ps3dLayerName;

            // A 2D-only placement without a valid 2D symbol name returns before any fetching or
            // building.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) && !valid.str(symbol2d)) return;
            ObjectIdCollection ids2dAttr = new ObjectIdCollection();
            ObjectIdCollection ids3dAttr = new ObjectIdCollection();

            // Fetching runs when a required symbol block is missing and both codes are valid, or
            // whenever updateBlockDefinition is true. Example: option 3D, symbol3d absent, codes
            // valid: the left side is true, so the files are fetched.
            if ((((psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) && !acBlkTbl.Has(symbol2d)) || (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) && !acBlkTbl.Has(symbol3d)) || (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && (!acBlkTbl.Has(symbol2d) || !acBlkTbl.Has(symbol3d) || !acBlkTbl.Has(uniqueSpSymbol3D)))) && valid.str(psActiveEnterpriseCode) && valid.str(psCatalog)) | updateBlockDefinition)
            {
                // Both helpers receive the same arguments; only the OS bitness decides which one
                // loads the DXF symbols into acCurDb.
                if (Common.Windows.Is64BitOperatingSystem)
                {
                    psAcCommon.dxfFiles64.getDxfFiles(psPlacementOptionsValue, acCurDb, psActiveEnterpriseCode, psCatalog, psSyladsSymbols, symbol2d, symbol3d, uniqueSpSymbol3D, updateBlockDefinition);
                }
                else
                {
                    psAcCommon.dxfFiles.getDxfFiles(psPlacementOptionsValue, acCurDb, psActiveEnterpriseCode, psCatalog, psSyladsSymbols, symbol2d, symbol3d, uniqueSpSymbol3D, updateBlockDefinition);
                }

                // After fetching, the build stops when the required block is still absent; 3D and
                // 2D3D modes test uniqueSpSymbol3D here.
                if ((psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) && !acBlkTbl.Has(symbol2d)) || ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) && !acBlkTbl.Has(uniqueSpSymbol3D)))
                {
                    // A missing symbol2d takes precedence and only produces a message, without the
                    // 2D fallback dialog.
                    if (!acBlkTbl.Has(symbol2d))
                    {
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(string.Format("\n2D Block not found: {0}", symbol2d));
                    }
                    else if (!acBlkTbl.Has(uniqueSpSymbol3D))
                    {
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(string.Format("\n3D Block not found: {0}", uniqueSpSymbol3D));

                        System.Windows.Forms.DialogResult dialogResult;
                        // On OK, the method calls itself with option 2D while the registry holds
                        // 2D. Afterwards the registry is set to 2D3D and check2D becomes true.
                        // This call then returns without building anything further.
                        dialogResult = System.Windows.Forms.MessageBox.Show("This part does not have 3D\n Press OK to insert in 2D", "Warning !", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                        if (dialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            psCommon.registry.psPlacementOptionSet("2D");
                            // The retry takes its codes from insertPn fields, not from this call's
                            // parameters.
                            makePnBlockDefMethod("2D", acActiveDoc, acCurDb, acTrans, acBlkTbl, insertPn.fCatalogCode, insertPn.fEnterpriseCatalog, psSyladsSymbols, symbol2d, symbol3d, uniqueSpSymbol3D, blockName, updateBlockDefinition);
                            check2D = true;
                            psCommon.registry.psPlacementOptionSet("2D3D");
                        }
                    }
                    return;
                }
            }

            // Opened for write because references may be appended directly to the current space.
            BlockTableRecord acCurSpaceBlkTblRec = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);

            BlockTableRecord acBlk2dTblRec = null;
            BlockReference acBlkRef2d = null;

            // The 2D reference and attribute list are prepared only in 2D3D mode with symbol2d
            // present.
            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && acBlkTbl.Has(symbol2d))
            {
                acBlk2dTblRec = (BlockTableRecord)acTrans.GetObject(acBlkTbl[symbol2d], OpenMode.ForRead);
                acBlkRef2d = new BlockReference(new Point3d(), acBlk2dTblRec.ObjectId);
                if (layerTools.Methods.existLayer(ps2dLayerName)) acBlkRef2d.Layer = ps2dLayerName;
                if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                {
                    acCurSpaceBlkTblRec.AppendEntity(acBlkRef2d);
                    acTrans.AddNewlyCreatedDBObject(acBlkRef2d, true);
                }

                // Gathers the 2D block's attribute definitions for cloning into the combined
                // block.
                foreach (ObjectId objId in acBlk2dTblRec)
                {
                    Entity ent = (Entity)acTrans.GetObject(objId, OpenMode.ForRead);

                    string strDxf = ent.GetRXClass().DxfName;
                    if (strDxf == "ATTDEF")
                    {
                        AttributeDefinition attDef = ent as AttributeDefinition;
                        if (attDef != null)
                            ids2dAttr.Add(objId);
                    }
                }
            }

            BlockTableRecord acBlk3dTblRec = null;
            BlockReference acBlkRef3d = null;

            if ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) && acBlkTbl.Has(uniqueSpSymbol3D))
            {
                acBlk3dTblRec = (BlockTableRecord)acTrans.GetObject(acBlkTbl[uniqueSpSymbol3D], OpenMode.ForRead);
                // Looks up the 3D block again so that an erased record of the same name is not
                // referenced.
                ObjectId idb = getNonErasedTableRecordId(acBlkTbl.Id, uniqueSpSymbol3D);
                acBlkRef3d = new BlockReference(new Point3d(), idb);
                if (layerTools.Methods.existLayer(ps3dLayerName)) acBlkRef3d.Layer = ps3dLayerName;
                // In 3D mode the 3D reference is placed straight into the current space; 2D3D mode
                // nests it in the new block below.
                if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
                {
                    acCurSpaceBlkTblRec.AppendEntity(acBlkRef3d);
                    acTrans.AddNewlyCreatedDBObject(acBlkRef3d, true);
                }

                IdMapping acIdMap = new IdMapping();
                // Clones the 2D attribute definitions into the current space; the primary pairs
                // give the ids of the clones.
                acCurDb.DeepCloneObjects(ids2dAttr, acCurDb.CurrentSpaceId, acIdMap, false);
                foreach (IdPair acIdPair in acIdMap)
                {
                    if (acIdPair.IsPrimary)
                    {
                        Entity acEnt = (Entity)acTrans.GetObject(acIdPair.Value, OpenMode.ForRead);
                        if (acEnt != null)
                            ids3dAttr.Add(acEnt.ObjectId);
                    }
                }
            }

            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                // New block named blockName at origin 0,0,0, added to the table and the
                // transaction before any entities are appended.
                BlockTableRecord blk = new BlockTableRecord();

                blk.Name = blockName;
                blk.Origin = new Point3d(0, 0, 0);

                acBlkTbl.Add(blk);
                acTrans.AddNewlyCreatedDBObject(blk, true);
                if (acBlkRef2d != null)
                {
                    blk.AppendEntity(acBlkRef2d);
                    acTrans.AddNewlyCreatedDBObject(acBlkRef2d, true);
                }

                // The cloned attribute definitions move into the new block only when a 3D
                // reference exists, because only that path fills ids3dAttr.
                if (acBlkRef3d != null)
                {
                    blk.AppendEntity(acBlkRef3d);
                    blk.AssumeOwnershipOf(ids3dAttr);
                    acTrans.AddNewlyCreatedDBObject(acBlkRef3d, true);
                }
            }
            // Generates the icon for the combined block.
            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) nordeTix.Methods.runBlockIconCommand(blockName);
            if (dev && acBlkTbl.Has(blockName)) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nBlock built.");
        }

        /// <summary>
        /// Uses its own nested read-only transaction, which ends without Commit. When the named
        /// entry is erased and no live record matches, the erased id in Result is returned;
        /// ObjectId.Null is returned only when Has(Name) is false.
        /// </summary>
        public static ObjectId getNonErasedTableRecordId(ObjectId TableId, string Name)
        {
            //  Here we retrieve an entry by name from a symbol table,
            //  only if it's not erased.
            //  If the named entry is erased then all entries are checked
            //  for a case insensitive match that is not erased.
            //  If nothing is found the function returns ObjectId.Null.

            using (Transaction Tx = TableId.Database.TransactionManager.StartTransaction())
            {
                SymbolTable Table = (SymbolTable)Tx.GetObject(TableId, OpenMode.ForRead);
                ObjectId Result = ObjectId.Null;
                if (Table.Has(Name) == true)
                {
                    Result = Table[Name];
                    if (Result.IsErased == false)
                        return Result;
                    // Scans every live record for a name that matches while ignoring case.
                    foreach (ObjectId Id in Table)
                    {
                        if (Id.IsErased == false)
                        {
                            SymbolTableRecord Record = (SymbolTableRecord)Tx.GetObject(Id, OpenMode.ForRead);
                            if (String.Compare(Record.Name, Name, true) == 0)
                                return Id;
                        }
                    }
                }
                return Result;
            }
        }

    }
}
