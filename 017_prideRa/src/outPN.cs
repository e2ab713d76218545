/*
 * Inserts a catalog part as a block reference into the active AutoCAD drawing, then merges the
 * recorded references into one new block definition. outPnMethod stores per-call tag and option
 * overrides in static fields, resets shared flags on insertPn and calls insertOutPn. insertOutPn
 * looks the part up through the catalog palette control, loads its cross-reference values and
 * passes them to insertOutPnGuts. insertOutPnGuts chooses 2D, 3D or combined symbols from the
 * registry placement option, builds the block definition if it is missing, places the reference
 * and fills its attributes. CombineBlocks then explodes the recorded references into a block named
 * "Test" and erases them. State travels through static fields here and on insertPn and
 * CatalogPaletteControl, so each call depends on what earlier calls left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using nordeTix;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Common;
using EnterpriseManagerControl.v8;
using psAcCommon;
using psCommon;

namespace prideRa
{
    public class outPN
    {
        /// <summary>
        /// Per-call overrides for the five tag attributes, set by outPnMethod; a non-empty value
        /// replaces whatever insertOutPnGuts would otherwise write into the matching attribute.
        /// </summary>
        public static string tag1 = "";
        public static string tag2 = "";
        public static string tag3 = "";
        public static string tag4 = "";
        public static string tag5 = "";
        /// <summary>
        /// Override for the options attribute, applied the same way as the tag overrides.
        /// </summary>
        public static string opt = "";

        /// <summary>
        /// Set to true when a block definition could not be created; it is never reset here, so it
        /// stays true across later calls until other code clears it.
        /// </summary>
        public static bool checkError = false;
        /// <summary>
        /// Comma-terminated list of part numbers whose blocks could not be made. For example,
        /// failures for A1 and then B2 leave "A1,B2,".
        /// </summary>
        public static string tempPartNumber = "";

        /// <summary>
        /// References placed by insertOutPnGuts and waiting to be merged by CombineBlocks, which
        /// empties the list on every path that gets past its null-document check.
        /// </summary>
        public static List<BlockReference> lstBlockReferences = new List<BlockReference>();

        /// <summary>
        /// Entry point for placing one part at (x, y, z), rotated by angle degrees. Nothing happens
        /// unless both the part number and the catalog are non-empty.
        /// </summary>
        public static void outPnMethod(string sMFG, string sPN, string sCat, double x, double y, double z, double angle, string tg1, string tg2, string tg3, string tg4, string tg5, string op)
        {
            tag1 = tg1;
            tag2 = tg2;
            tag3 = tg3;
            tag4 = tg4;
            tag5 = tg5;
            opt = op;

            // The manufacturer code is not checked here; only the part number and the catalog gate
            // the insertion.
            if (!(string.IsNullOrEmpty(sPN)) && !(string.IsNullOrEmpty(sCat)))
            {
                Point3d point = new Point3d(x, y, z);
                // Clearing crossRefValues makes insertOutPn take its catalog lookup branch, which
                // only runs when that array is null or empty. The other flags are reset so that
                // settings left by an earlier insertion do not carry over.
                insertPn.crossRefValues = null;
                insertPn.repeat = false;  
                insertPn.skipInserting = false;
                insertPn.skipRotating = false;
                insertPn.hideBlock = false;
                insertOutPn(sMFG, sPN, sCat, point, angle);

                // Runs even when the lookup fails and nothing is placed.
                insertPn.SaveSnap();
            }
        }

        /// <summary>
        /// Same as the full overload, with every tag and the option left empty, so no attribute
        /// override applies.
        /// </summary>
        public static void outPnMethod(string sMFG, string sPN, string sCat, double x, double y, double z, double angle)
        {
            outPnMethod(sMFG, sPN, sCat, x, y, z, angle, "", "", "", "", "", "");
        }

        /// <summary>
        /// Looks up the part's drawing names in the catalog and places the block. It returns
        /// insertPn.brPnId, which stays ObjectId.Null when the lookup or the insertion fails.
        /// </summary>
        private static ObjectId insertOutPn(string sMFG, string sPN, string sCatalog, Point3d point, double degrees)
        {
            // Cleared first so that a failure anywhere below returns Null rather than the id from
            // a previous insertion.
            insertPn.brPnId = ObjectId.Null;

            insertPn.psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();
            // The system-variable event is added only in a workspace or under the combined 2D/3D
            // placement option.
            if (nordeTix.Methods.isWorkSpace() || psCommon.registry.isPsPlacementOption2D3D(insertPn.psPlacementOptionsValue)) Methods.addSysVarAppEvent();

            try
            {
            if (valid.str(sPN) && valid.str(sCatalog))
            {
                // Cross-reference values already set by other code skip the lookup and insertion
                // altogether, and the method returns Null.
                if (insertPn.crossRefValues == null || insertPn.crossRefValues.Length == 0)
                {
                    CatalogPaletteControl.point3D = point;
                    CatalogPaletteControl.insertingDegrees = degrees;

                    // The handler is attached only for the duration of the lookup; the finally
                    // block detaches it again.
                    CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged
                        += new EventHandler<CatalogReaderControl.MfcInformationDataChangedEventArgs>(zxfPnForm.MfcInformationDataChanged);


                    // The query carries only the catalog code and the part name; every other field
                    // is blank or zero.
                    var manufactureInformation = new ManufactureInformation();
                    manufactureInformation.Code = "";
                    manufactureInformation.CatalogInfo.Code = sCatalog;
                    manufactureInformation.CatalogInfo.Name = "";
                    manufactureInformation.CatalogInfo.Version = "";
                    manufactureInformation.PartInformation.ID = 0;
                    manufactureInformation.PartInformation.Name = sPN.ToString();
                    manufactureInformation.PartInformation.Description = "";

                    var blockManufactureInformation =
                        CatalogPaletteControl.catalogReaderControl1.GetPartInformation(manufactureInformation);

                    // The XML file is read after the part lookup, and the blockData it produces
                    // becomes the values array for insertOutPnGuts.
                    CatalogPaletteControl.ReadXMLFile();

                    // blockData is passed in and replaced by the converted result, so whatever it
                    // held before is overwritten.
                    CatalogPaletteControl.blockData =
                        CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);


                    // A part is placed only when the lookup returns a result that names both a 2D
                    // drawing and a 3D drawing.
                    if (blockManufactureInformation != null)
                    {
                        // Must have a 2D and 3D drawing option to work.
                        if (!string.IsNullOrEmpty(blockManufactureInformation.PartInformation.Drawing2D) &&
                            !string.IsNullOrEmpty(blockManufactureInformation.PartInformation.Drawing3D))
                        {
                            string blockName = psSymbolMethods.make2d3dBlockName(blockManufactureInformation.Code,
                                blockManufactureInformation.CatalogInfo.Code,
                                blockManufactureInformation.PartInformation.Drawing2D,
                                blockManufactureInformation.PartInformation.Drawing3D);
                            // An empty combined block name skips the insertion, and the method
                            // returns Null.
                            if (!string.IsNullOrEmpty(blockName))
                                insertPn.brPnId = insertOutPnGuts(insertPn.psPlacementOptionsValue, blockName,
                                    blockManufactureInformation.Code, CatalogPaletteControl.blockData, point, degrees);
                        }
                    }
                }
            }

            }
            finally
            {
                // Runs even if the lookup or the insertion throws, so the handler does not stay
                // attached after this call.
                CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged
                        -= new EventHandler<CatalogReaderControl.MfcInformationDataChangedEventArgs>(zxfPnForm.MfcInformationDataChanged);
            }

            // Cleared again on the way out so that the next call performs its own lookup.
            insertPn.crossRefValues = null;
            return insertPn.brPnId;
        }

        /// <summary>
        /// Places one reference of the part's block in the current space at point, rotated by
        /// degrees. values must hold at least 18 entries: index 0 is the enterprise code, 1 the
        /// part number, 2 and 3 the 2D and 3D symbols, 4 the catalog, 5 the options, 6 to 11 the
        /// insert texts, 12 the quantity, 13 the description and 14 to 17 the connections.
        /// </summary>
        public static ObjectId insertOutPnGuts(string psPlacementOptionsValue, string blockName, string psEnterpriseCode, string[] values, Point3d point, double degrees)
        {
            Document document = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor editor = document.Editor;
            Database database = document.Database;

            string catalogCode = values[4];
            string partNumber = values[1];
            string symbol2d = values[2];
            string symbol3d = values[3];
            string enterpriseCode = values[0];
            string options = values[5];
            string iText = values[6];
            string iText2 = values[7];
            string iText3 = values[8];
            string iText4 = values[9];
            string iText5 = values[10];
            string iText6 = values[11];
            string quantity = values[12];
            string description = values[13];
            string conn1 = values[14];
            string conn2 = values[15];
            string conn3 = values[16];
            string conn4 = values[17];

            // Each array lists the attribute tags that count as one field; the loop near the end
            // matches each attribute's tag against these arrays.
            string[] attDefsPartNum = psAcCommon.Methods.attDefsPartNum;
            string[] attDefsEnterpriseCode = psAcCommon.Methods.attDefsEnterpriseCode;
            string[] attDefsCatalogCode = psAcCommon.Methods.attDefsCatalogCode;
            string[] attDefsQty = psAcCommon.Methods.attDefsQty;
            string[] attDefsOptions = psAcCommon.Methods.attDefsOptions;
            string[] attDefsTag1 = psAcCommon.Methods.attDefsTag1;
            string[] attDefsTag2 = psAcCommon.Methods.attDefsTag2;
            string[] attDefsTag3 = psAcCommon.Methods.attDefsTag3;
            string[] attDefsTag4 = psAcCommon.Methods.attDefsTag4;
            string[] attDefsTag5 = psAcCommon.Methods.attDefsTag5;
            string[] attDefsDescrip = psAcCommon.Methods.attDefsDescrip;
            string[] attDefsIText = psAcCommon.Methods.attDefsIText;
            string[] attDefsIText2 = psAcCommon.Methods.attDefsIText2;
            string[] attDefsIText3 = psAcCommon.Methods.attDefsIText3;
            string[] attDefsIText4 = psAcCommon.Methods.attDefsIText4;
            string[] attDefsIText5 = psAcCommon.Methods.attDefsIText5;
            string[] attDefsIText6 = psAcCommon.Methods.attDefsIText6;
            string[] attDefsConn1 = psAcCommon.Methods.attDefsConn1;
            string[] attDefsConn2 = psAcCommon.Methods.attDefsConn2;
            string[] attDefsConn3 = psAcCommon.Methods.attDefsConn3;
            string[] attDefsConn4 = psAcCommon.Methods.attDefsConn4;

            // The placement option is read again from the registry, so the value passed in as
            // psPlacementOptionsValue is ignored.
            psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();
            // Under the combined option, a missing symbol is borrowed from the other one. For
            // example, symbol2d "X" with an empty symbol3d gives "X" for both.
            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            { if (symbol3d == "") symbol3d = symbol2d; if (symbol2d == "") symbol2d = symbol3d; }

            string blockName3d = null;

            // A 3D symbol whose name does not end in "-3" is turned into a unique 3D name by
            // makeUniqueSymbol3d; a name ending in "-3" is used as it is.
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                //3D BlockName
                if (valid.str(symbol3d))
                { if (symbol3d.Substring(symbol3d.Length - 2) != "-3") blockName3d = psAcCommon.Methods.makeUniqueSymbol3d(symbol3d); else blockName3d = symbol3d; }
            }

            // Pure 2D places the 2D symbol and pure 3D places the 3D name, and each clears the
            // other symbol. Under the combined option, blockName stays as the name passed in.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
            { blockName = symbol2d; symbol3d = null; }
            else if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
            { blockName = blockName3d; symbol2d = null; }

            // Because && binds tighter than ||, the 2D layer is thawed for pure 2D, or for
            // combined placement in plan view. The next condition thaws the 3D layer for pure 3D,
            // or for combined placement outside plan view.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) ||
                psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && nordeTix.Methods.isPlanView())
                Layers.thawPs2dLayer();
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && !nordeTix.Methods.isPlanView())
                Layers.thawPs3dLayer();

            BlockReference blockReference;
            // Returning from inside this using block disposes the transaction without committing
            // it, which discards any changes made in it.
            using (Transaction transaction = document.TransactionManager.StartTransaction())
            {
                BlockTable blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForRead);
                BlockTableRecord currentSpace = (BlockTableRecord)transaction.GetObject(database.CurrentSpaceId, OpenMode.ForWrite);

                // A missing definition is built inside this transaction. If it is still missing
                // afterwards, the part is recorded as failed and Null is returned.
                if (!blockTable.Has(blockName))
                {
                    blockTable.UpgradeOpen();

                    MakePnBlockDefNew.makePnBlockDefMethod(psPlacementOptionsValue, document, database, transaction, blockTable,
                        enterpriseCode, psEnterpriseCode, insertPn.psSyladsSymbols, symbol2d, symbol3d, blockName3d, blockName, false);

                    if (!blockTable.Has(blockName))
                    {
                        document.Editor.WriteMessage("\nBlock not found.");
                        tempPartNumber = tempPartNumber + values[1] + ",";
                        checkError = true;

                        return ObjectId.Null;
                    }
                }

                // The node vectors come from the 2D definition when one is available, offset by
                // the origin of the block actually placed. Otherwise the only node is that origin.
                Vector3d[] nodeVectors = null;
                if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                {
                    BlockTableRecord blockTableRecord = (BlockTableRecord)transaction.GetObject(blockTable[symbol2d], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                    Vector3d p = new Vector3d(blockTableRecord.Origin.X, blockTableRecord.Origin.Y, blockTableRecord.Origin.Z);
                    nodeVectors = blockTools.Methods.getBlockReferenceNodeVectors(blockTableRecord, transaction, p);
                }
                else
                {
                    BlockTableRecord blockTableRecord = (BlockTableRecord)transaction.GetObject(blockTable[blockName], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                    Vector3d p = new Vector3d(blockTableRecord.Origin.X, blockTableRecord.Origin.Y, blockTableRecord.Origin.Z);

                    // The 2D definition is used here only under the combined option and only if a
                    // block named symbol2d exists.
                    if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && blockTools.Methods.existBlock(symbol2d))
                    {
                        BlockTableRecord blockTableRecord2d = (BlockTableRecord)transaction.GetObject(blockTable[symbol2d], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                        nodeVectors = blockTools.Methods.getBlockReferenceNodeVectors(blockTableRecord2d, transaction, p);
                    }
                    else
                    { nodeVectors = new Vector3d[1]; nodeVectors[0] = p; }
                }

                // The reference is first created at the definition's origin; its position is then
                // moved to the requested point and its rotation converted from degrees to radians.
                BlockTableRecord blockTableRecordNew = (BlockTableRecord)transaction.GetObject(blockTable[blockName], OpenMode.ForRead);
                Point3d p1 = new Point3d(blockTableRecordNew.Origin.X, blockTableRecordNew.Origin.Y, blockTableRecordNew.Origin.Z); // p1(px,py,pz);
                blockReference = new BlockReference(p1, blockTableRecordNew.ObjectId);

                blockReference.Position = point;
                blockReference.Rotation = Degrees.ToRadians(degrees);

                // Recorded before the transaction commits, so CombineBlocks can explode it
                // afterwards.
                lstBlockReferences.Add(blockReference);
                currentSpace.AppendEntity(blockReference);
                transaction.AddNewlyCreatedDBObject(blockReference, true);
                insertPn.brPnId = blockReference.ObjectId;

                Dictionary<ObjectId, AttInfo> dict = null;
                // Attribute information is gathered only for a reference that received an id when
                // it was appended; otherwise dict stays null for the scaling and jig steps.
                if (!blockReference.ObjectId.IsNull)
                    dict = Methods.getDictionaryAttributeInformation(transaction, blockTableRecordNew, blockReference);

                insertPn.scaleBlockWithAllAttributes(blockReference, dict, transaction);

                // Snap is set for the jig and reset after it, inside a system-variable cache
                // scope.
                using (SysVarCache _pSvc = new SysVarCache())
                {
                    insertPn.SetSnap();

                    BlockJig blockJig = new BlockJig(transaction, blockReference, dict, nodeVectors);

                    blockJig.Cleanup();
                    insertPn.ResetSnap();
                }
                Methods.managePs2dPs3dLayers();

                // Each attribute tag is checked against the tag lists in a fixed order, and the
                // first list that contains it decides the field. A value is written only when it
                // passes its check, so an empty catalog value leaves the attribute's existing
                // text.
                foreach (ObjectId id1 in blockReference.AttributeCollection)
                {
                    AttributeReference attRef = transaction.GetObject(id1, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite)
                        as AttributeReference;
                    if (attRef != null)
                    {
                        if (attDefsPartNum.Contains(attRef.Tag))
                        { if (valid.str(partNumber)) attRef.TextString = partNumber; }
                        else if (attDefsEnterpriseCode.Contains(attRef.Tag))
                        { if (valid.str(psEnterpriseCode)) attRef.TextString = psEnterpriseCode; }
                        else if (attDefsCatalogCode.Contains(attRef.Tag))
                        { if (valid.str(catalogCode)) attRef.TextString = catalogCode; }
                        else if (attDefsQty.Contains(attRef.Tag))
                        { if (valid.str(quantity)) attRef.TextString = quantity; }
                        else if (attDefsOptions.Contains(attRef.Tag))
                        {
                            // The catalog options are written first, and a non-empty opt from
                            // outPnMethod then replaces them. The five tag branches below follow
                            // the same rule, with insertPn.t1 to t5 as the first source.
                            if (valid.str(options)) attRef.TextString = options;
                            if (!string.IsNullOrEmpty(opt)) attRef.TextString = opt;
                        }
                        else if (attDefsDescrip.Contains(attRef.Tag))
                        { if (valid.str(description)) attRef.TextString = description; }
                        else if (attDefsIText.Contains(attRef.Tag))
                        { if (valid.str(iText)) attRef.TextString = iText; }
                        else if (attDefsIText2.Contains(attRef.Tag))
                        { if (valid.str(iText2)) attRef.TextString = iText2; }
                        else if (attDefsIText3.Contains(attRef.Tag))
                        { if (valid.str(iText3)) attRef.TextString = iText3; }
                        else if (attDefsIText4.Contains(attRef.Tag))
                        { if (valid.str(iText4)) attRef.TextString = iText4; }
                        else if (attDefsIText5.Contains(attRef.Tag))
                        { if (valid.str(iText5)) attRef.TextString = iText5; }
                        else if (attDefsIText6.Contains(attRef.Tag))
                        { if (valid.str(iText6)) attRef.TextString = iText6; }
                        else if (attDefsConn1.Contains(attRef.Tag))
                        { if (valid.str(conn1)) attRef.TextString = conn1; }
                        else if (attDefsConn2.Contains(attRef.Tag))
                        { if (valid.str(conn2)) attRef.TextString = conn2; }
                        else if (attDefsConn3.Contains(attRef.Tag))
                        { if (valid.str(conn3)) attRef.TextString = conn3; }
                        else if (attDefsConn4.Contains(attRef.Tag))
                        { if (valid.str(conn4)) attRef.TextString = conn4; }
                        else if (attDefsTag1.Contains(attRef.Tag))
                        {
                            if (valid.str(insertPn.t1)) attRef.TextString = insertPn.t1;
                            if (!string.IsNullOrEmpty(tag1)) attRef.TextString = tag1;
                        }
                        else if (attDefsTag2.Contains(attRef.Tag))
                        {
                            if (valid.str(insertPn.t2)) attRef.TextString = insertPn.t2;
                            if (!string.IsNullOrEmpty(tag2)) attRef.TextString = tag2;
                        }
                        else if (attDefsTag3.Contains(attRef.Tag))
                        {
                            if (valid.str(insertPn.t3)) attRef.TextString = insertPn.t3;
                            if (!string.IsNullOrEmpty(tag3)) attRef.TextString = tag3;
                        }
                        else if (attDefsTag4.Contains(attRef.Tag))
                        {
                            if (valid.str(insertPn.t4)) attRef.TextString = insertPn.t4;
                            if (!string.IsNullOrEmpty(tag4)) attRef.TextString = tag4;
                        }
                        else if (attDefsTag5.Contains(attRef.Tag))
                        {
                            if (valid.str(insertPn.t5)) attRef.TextString = insertPn.t5;
                            if (!string.IsNullOrEmpty(tag5)) attRef.TextString = tag5;
                        }
                    }
                }

                // Committed before CombineBlocks, which opens the new reference again by its
                // ObjectId.
                transaction.Commit();
            }
            // After merging, brPnId can hold the id of the combined reference instead of the one
            // placed above, and that is the value returned.
            CombineBlocks();
            Methods.managePs2dPs3dLayers();
            return insertPn.brPnId;
        }

        /// <summary>
        /// Explodes every reference in lstBlockReferences into one new block definition named
        /// "Test", places one reference to it and erases the originals.
        /// </summary>
        public static void CombineBlocks()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            if (doc == null) return;

            Editor ed = doc.Editor;
            Database db = doc.Database;

            //Open a transaction
            using (OpenCloseTransaction ot = new OpenCloseTransaction())
            {
                //Open the block table and check that it does not contain a block with the specified name
                BlockTable bt = ot.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                string sNewBlockName = "Test";

                // If "Test" already exists, nothing is merged and the list is just emptied. Once
                // the first merge has created it, every later call takes this branch and the newly
                // placed references stay as they are.
                if (bt.Has(sNewBlockName))
                {
                    ed.WriteMessage("\nBlock already exit with this name!");
                    ot.Commit();
                    lstBlockReferences.Clear();
                    return;
                }

                // Each reference is exploded into its own collection, which keeps the first
                // reference's pieces apart from the rest.
                DBObjectCollection newDBObjects = new DBObjectCollection();
                List<DBObjectCollection> explodedEnts = new List<DBObjectCollection>();

                //Create a collection of DBObject collections to recreate the block
                for (int i = 0; i < lstBlockReferences.Count; i++)
                {
                    explodedEnts.Add(new DBObjectCollection());
                }

                //Explode the block references and copy all the entities in a DBObjectCollection
                for (int i = 0; i < lstBlockReferences.Count; i++)
                {
                    // Each reference is reopened by ObjectId through this transaction, because the
                    // stored objects came from an earlier, committed transaction.
                    lstBlockReferences[i] = ot.GetObject(lstBlockReferences[i].ObjectId, OpenMode.ForRead) as BlockReference;
                    lstBlockReferences[i].Explode(explodedEnts[i]);
                }

                //Get all the new blocks attribute definitions tag and entities excluding the duplicated attribute definitions
                List<string> tagNames = new List<string>();

                // The first reference contributes all of its pieces, and its attribute tags are
                // recorded.
                if (explodedEnts.Count > 0)
                {
                    //Add all entities from first block to the new block
                    foreach (DBObject dbo in explodedEnts[0])
                    {
                        AttributeDefinition attDef = dbo as AttributeDefinition;
                        if (attDef != null)
                        {
                            //Get all the tag names from the attribute definitions
                            tagNames.Add(attDef.Tag);
                        }

                        newDBObjects.Add(dbo);
                    }
                }

                // A later reference contributes everything except attribute definitions whose tag
                // the first reference already had. Only the first reference's tags are recorded,
                // so two later references that share a tag both keep it.
                for (int i = 1; i < lstBlockReferences.Count; i++)
                {
                    foreach (DBObject dbo in explodedEnts[i])
                    {
                        AttributeDefinition attDef = dbo as AttributeDefinition;
                        if (attDef != null && tagNames.Contains(attDef.Tag))
                        {
                            //Don't include the attribute definition it if it has the same tag
                        }
                        else
                        {
                            newDBObjects.Add(dbo);
                        }
                    }
                }

                //Create a new block and add all non duplicated entities
                BlockTableRecord newBTR = new BlockTableRecord();
                // With an empty list the loops add nothing, but an empty "Test" definition is
                // still added to the block table.
                newBTR.Origin = Point3d.Origin;
                newBTR.Name = sNewBlockName;
                ObjectId newBTRID = bt.Add(newBTR);
                ot.AddNewlyCreatedDBObject(newBTR, true);

                foreach (DBObject dbo in newDBObjects)
                {
                    Entity entPortion = dbo as Entity;
                    if (entPortion != null)
                    {
                        // Exploded pieces are in world coordinates, so moving them by the negative
                        // of the first reference's position puts the definition's base there. A
                        // first reference at (10, 5, 0) shifts every piece by (-10, -5, 0).
                        // Objects that are not entities are skipped.
                        Matrix3d moveMatrix = Matrix3d.Displacement(Point3d.Origin - lstBlockReferences[0].Position);
                        entPortion.TransformBy(moveMatrix);
                        newBTR.AppendEntity(entPortion);
                        ot.AddNewlyCreatedDBObject(entPortion, true);
                    }
                }

                //Add a block reference on the database
                BlockTableRecord btrCurrent = ot.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                // The new reference sits at the first reference's position with default rotation;
                // the rotation is already applied in the exploded geometry.
                if (lstBlockReferences.Count > 0)
                {
                    //Add a new block reference of the newly created block
                    BlockReference blockRefNew = new BlockReference(lstBlockReferences[0].Position, newBTRID);
                    btrCurrent.AppendEntity(blockRefNew);
                    ot.AddNewlyCreatedDBObject(blockRefNew, true);
                    insertPn.brPnId = blockRefNew.ObjectId;

                    // Each non-constant attribute definition gets an attribute reference on the
                    // new block reference, placed with the block reference's transform.
                    foreach (ObjectId id in newBTR)
                    {
                        DBObject dbo = ot.GetObject(id, OpenMode.ForRead);
                        if (dbo is AttributeDefinition)
                        {
                            AttributeDefinition attdef = dbo as AttributeDefinition;
                            if (!attdef.Constant)
                            {
                                //Add attribute properties to the block reference
                                using (AttributeReference _attRef = new AttributeReference())
                                {
                                    _attRef.SetAttributeFromBlock(attdef, blockRefNew.BlockTransform);
                                    blockRefNew.AttributeCollection.AppendAttribute(_attRef);
                                    ot.AddNewlyCreatedDBObject(_attRef, true);
                                }
                            }
                        }
                    }

                    // The originals were opened for read when they were exploded, so they are
                    // upgraded to write before they are erased.
                    for (int i = 0; i < lstBlockReferences.Count; i++)
                    {
                        lstBlockReferences[i].UpgradeOpen();
                    }

                    //Delete the original block references and its entities
                    for (int i = 0; i < lstBlockReferences.Count; i++)
                    {
                        lstBlockReferences[i].Erase();
                    }
                }

                ot.Commit();
                // Emptied after the commit, so the next insertion starts with an empty list.
                lstBlockReferences.Clear();
                explodedEnts.Clear();//Release memory
            }
        }
    }
}
