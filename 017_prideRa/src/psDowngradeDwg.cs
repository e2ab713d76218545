/*
 * Replaces project symbol references with references to their 2D blocks. With debug messages
 * enabled in the registry, the user may pick symbols or take all of them; otherwise every project
 * symbol insert is processed. Inside one transaction, each symbol's 2D block is inserted into the
 * current space at the same position and rotation, given the symbol's attribute values and
 * dictionary attribute information, and the original reference is erased. A failure on one symbol
 * prints its message and the loop moves on, and the single commit at the end keeps every
 * replacement that succeeded.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using blockTools;
using Common;
using layerTools;
using psAcCommon;
using psCommon;
using selectionSetTools;
using System;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace prideRa
{
    class PsDowngradeDwg
    {
        /// <summary>
        /// As a static initializer this is read once, when the class is first used; later registry
        /// changes are not seen by this field.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        public static void psDowngradeDwgMethod()
        {
            ObjectIdCollection ids; 
            if (dev)
            {
                ids = psAcCommon.Selection.ssGetPsInsertsOrAll("Select Symbols to upgrade: ");
            }
            else {
                ids = psAcCommon.Selection.ssGetAllPsInserts();
            }

            if (ids.Count > 0)
            {
                Document mdiActiveDoc = Application.DocumentManager.MdiActiveDocument;
                Database db = mdiActiveDoc.Database;
                Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = mdiActiveDoc.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    BlockTable bt = (BlockTable)t.GetObject(db.BlockTableId, OpenMode.ForWrite);
                    BlockTableRecord btr2ds = (BlockTableRecord)t.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    // The 2D layer is created first, and the new reference is put on it only if
                    // the layer then exists.
                    psAcCommon.Layers.createPs2dLayer();
                    string ps2dLayerName = psAcCommon.Layers.ps2dLayerName;
                    foreach (ObjectId id in ids)
                    {
                        psAcCommon.psSymbol symbol = new();
                        try
                        {
                            BlockReference br = (BlockReference)t.GetObject(id, OpenMode.ForRead);
                            if (br != null && psAcCommon.Methods.isThisAProjectSymbol(br.Id)) symbol = psAcCommon.getPsSymbolMethods.getPsSymbol(br.Id, null);

                            if (symbol != null && !br.ObjectId.IsNull)
                            {
                                // The indexer throws if the 2D block is not defined; the catch
                                // reports the error, and because erasing comes later, the original
                                // symbol stays.
                                BlockTableRecord btr2d = (BlockTableRecord)t.GetObject(bt[symbol.symbol2d], OpenMode.ForRead);
                                BlockReference br2d = new(symbol.position, btr2d.ObjectId);
                                br2d.Rotation = symbol.rotation;
                                if (layerTools.Methods.existLayer(ps2dLayerName)) br2d.Layer = ps2dLayerName;
                                psAcCommon.Methods.setAttributeValues(t, br2d, symbol);
                                // AppendEntity must come before AddNewlyCreatedDBObject so that
                                // the transaction manages the new reference.
                                btr2ds.AppendEntity(br2d);
                                t.AddNewlyCreatedDBObject(br2d, add: true);
                                if (!br2d.IsWriteEnabled) br2d.UpgradeOpen();
                                Methods.getDictionaryAttributeInformation(t, btr2d, br2d);
                                // The original is opened for write only now, after its replacement
                                // has been fully built.
                                br.UpgradeOpen();
                                br.Erase();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            mdiActiveDoc.Editor.WriteMessage("\n" + ex.Message);
                        }
                    }
                    // One commit covers all symbols; symbols that failed are left unchanged.
                    t.Commit();
                }
            }
        }
    }
}
