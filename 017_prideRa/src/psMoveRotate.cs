/*
 * Moves and then rotates one selected project symbol interactively. The symbol's reference is
 * opened for write in one transaction, and drag points are chosen according to the registry
 * placement option. A BlockJig then drags the reference with snap settings applied, inside a
 * nordeTix.SysVarCache scope. After a successful move, a RotateJig runs about the new insertion
 * point, the reference is rotated by the difference between insertPn.rotationAngle and its stored
 * rotation, and the symbol's attribute values are written back. Cancelling the move returns before
 * the commit, so disposing the transaction discards the move.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using blockTools;
using System.Collections.Generic;
using Exception = System.Exception;

namespace prideRa
{
    public class PsMoveRotate
    {
        public static void PsMoveRotateMethod()
        {
            SelectionSet? ssSymbol = psAcCommon.Selection.ssGetSinglePsInsert("Select ProjectSymbol to move and rotate: ");
            if (ssSymbol != null)
            {
                Document mdiActiveDoc = Application.DocumentManager.MdiActiveDocument;
                Database db = mdiActiveDoc.Database;
                Editor ed = mdiActiveDoc.Editor;

                using (Transaction t = mdiActiveDoc.TransactionManager.StartTransaction())
                {
                    psAcCommon.psSymbol symbol = new();
                    // Opened for write because the jigs move and rotate this same reference.
                    BlockReference br = (BlockReference)t.GetObject(ssSymbol.GetObjectIds()[0], OpenMode.ForWrite);
                    if (br is not null && psAcCommon.Methods.isThisAProjectSymbol(br.Id)) symbol = psAcCommon.getPsSymbolMethods.getPsSymbol(br.Id, null);

                    if (symbol != null && !((DBObject)br).ObjectId.IsNull)
                    {
                        BlockTable bt = (BlockTable)t.GetObject(db.BlockTableId, OpenMode.ForRead);
                        BlockTableRecord btr;
                        Vector3d[]? dragPoints = null;
                        string s = psCommon.registry.psPlacementOptionGet();
                        // With the 2D placement option, the drag points come from the nodes of the
                        // symbol's 2D block, measured from that block's origin.
                        if (psCommon.registry.isPsPlacementOption2D(s))
                        {
                            btr = (BlockTableRecord)t.GetObject(bt[symbol.symbol2d], OpenMode.ForRead);
                            Vector3d vector3d2 = new(btr.Origin.X, btr.Origin.Y, btr.Origin.Z);
                            dragPoints = blockTools.Methods.getBlockReferenceNodeVectors(btr, t, vector3d2);
                        }
                        else
                        {
                            // Otherwise the reference's own block supplies the origin. With the
                            // 2D/3D option and an existing 2D block, that block's nodes are
                            // measured from this origin; in any other case the origin alone
                            // becomes the single drag point.
                            btr = (BlockTableRecord)t.GetObject(bt[br.Name], OpenMode.ForRead);
                            Vector3d vector3d3 = new(btr.Origin.X, btr.Origin.Y, btr.Origin.Z);
                            if (psCommon.registry.isPsPlacementOption2D3D(s) && blockTools.Methods.existBlock(symbol.symbol2d))
                            {
                                BlockTableRecord record = (BlockTableRecord)t.GetObject(bt[symbol.symbol2d], OpenMode.ForRead);
                                dragPoints = blockTools.Methods.getBlockReferenceNodeVectors(record, t, vector3d3);
                            }
                            else
                            {
                                dragPoints = new Vector3d[1];
                                dragPoints[0] = vector3d3;
                            }
                        }

                        Dictionary<ObjectId, AttInfo>? dictionaryInfo = null;
                        // Attribute information of the reference is collected and passed to
                        // BlockJig together with the drag points.
                        if (!((DBObject)br).ObjectId.IsNull) dictionaryInfo = Methods.getDictionaryAttributeInformationNonNew(t, btr, br);
                        using (new nordeTix.SysVarCache())
                        {
                            // Snap settings are applied just for the drag and reset right after
                            // it, before the status is checked.
                            insertPn.SetSnap();
                            BlockJig blockJig = new(t, br, dictionaryInfo, dragPoints);
                            PromptStatus moveStatus = blockJig.Run();
                            blockJig.Cleanup();
                            insertPn.ResetSnap();
                            // Any status other than OK returns before t.Commit, so the disposed
                            // transaction is aborted and the reference stays where it was.
                            if (moveStatus != PromptStatus.OK) return;

                            var dbo = t.GetObject(br.Id, OpenMode.ForRead);
                            var ent = dbo as Entity;

                            // Second phase
                            // Set up some information regarding the insertion point of the block we've just moved
                            var ucs = ed.CurrentUserCoordinateSystem;
                            // The position after the move is the pivot for the rotation.
                            var basePoint = br.Position;
                            // theta is the rotation stored on the object before this rotation
                            // phase begins.
                            var theta = insertPn.GetStoredRotation(dbo);

                            if(ent != null)
                            {
                                // Create and initialize our rotate jig object, which will be used in
                                // Editor.Drag() to control the dragging of our geometry

                                RotateJig jig = new(ent, basePoint, theta, ucs);

                                // Perform the prompting. This will result in the jig's Sampler
                                // function being called until the user picks a point, presses
                                // Enter or picks <Cancel> or <OK>.

                                PromptResult pr = ed.Drag(jig);

                                if(pr.Status == PromptStatus.OK)
                                {
                                    jig.Cleanup();
                                    jig.GetEntity().Dispose();
                                }

                                // Third phase
                                // Rotate the block by the difference between the jig's angle
                                // and the stored rotation.

                                double currAngle = insertPn.rotationAngle;
                                // Rotating by the difference, about the UCS Z axis through the
                                // base point, takes the entity from theta to the target angle; for
                                // example, theta 0.5 and rotationAngle 1.2 give a rotation of 0.7
                                // radians. This runs whatever status the rotate drag returned.
                                Matrix3d mat = Matrix3d.Rotation(currAngle - theta,
                                                                 ucs.CoordinateSystem3d.Zaxis, basePoint);
                                ent.UpgradeOpen();

                                ent.TransformBy(mat);
                            }

                            // Attribute values are rewritten from the symbol data read before the
                            // move.
                            psAcCommon.Methods.setAttributeValues(t, br, symbol);
                        }
                    }
                    t.Commit();
                }
            }
        }
    }
}
