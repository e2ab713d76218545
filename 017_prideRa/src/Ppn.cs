/*
 * Asks for a symbol name, reads the attribute values stored on that block definition, and inserts
 * a new reference through insertPn.insertPnGuts. The block name it inserts depends on the stored
 * placement option. The plain name is tried first and the name with "-3" appended is the fallback.
 * Before the call, the method sets static fields on insertPn and CatalogPaletteControl. Afterwards
 * it can explode the new reference in its own transaction.
 */
using System;
using System.Data;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using BlockTable = Autodesk.AutoCAD.DatabaseServices.BlockTable;
using BlockTableRecord = Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
using Solid3d = Autodesk.AutoCAD.DatabaseServices.Solid3d;

using nordeTix;

using Common;
using blockTools;
using psCommon;
using psAcCommon;

namespace prideRa
{
    public class Ppn
    {
        public static void ppnMethod()
        {
            // Copies the current ORTHOMODE system variable into a static field before any
            // prompting, so other code can read the value the user had.
            CatalogPaletteControl.UserOrtho = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("ORTHOMODE");

            // Clears the part number and catalog code statics so insertion does not pick up values
            // left over from an earlier run.
            insertPn.fPartNum = null;
            insertPn.fCatalogCode = null;
            Autodesk.AutoCAD.EditorInput.PromptStringOptions prompt = new Autodesk.AutoCAD.EditorInput.PromptStringOptions("Enter Symbol name: ");
            // With spaces disallowed, pressing the space bar ends input the same way Enter does.
            prompt.AllowSpaces = false;
            Autodesk.AutoCAD.EditorInput.PromptResult getText = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.GetString(prompt);
            if (getText.Status == PromptStatus.OK)
            {
                string symbolName = getText.StringResult;
                // For an input of "ABC" this gives "ABC-3".
                string symbol3DName = String.Format("{0}-3", symbolName);
                string[] values = new string[0];

                if (blockTools.Methods.existBlock(symbolName) || blockTools.Methods.existBlock(symbol3DName))
                {
                    Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                    ObjectId symbolId = blockTools.Methods.getBlockTableRecordId(symbolName, doc.Database);
                    // The plain name wins whenever its definition exists; the "-3" name is used
                    // only when the plain lookup returns Null.
                    if (symbolId.Equals(ObjectId.Null)) symbolId = blockTools.Methods.getBlockTableRecordId(symbol3DName, doc.Database);
                    if (!symbolId.Equals(ObjectId.Null))
                    {
                        using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                        {
                            BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject(symbolId, OpenMode.ForRead);
                            // If the record cannot be read, values stays an empty array, and the
                            // length check further down then skips insertion entirely.
                            if (btr != null) values = psAcCommon.Methods.getAllPsAttributeValues(acTrans, btr);
                            acTrans.Commit();
                        }

                        bool explode = false;
                        PromptKeywordOptions explodeOptions = new PromptKeywordOptions("Explode [Y/N]: ");
                        explodeOptions.Keywords.Add("Yes");
                        explodeOptions.Keywords.Add("No");
                        explodeOptions.AllowNone = true;
                        PromptResult explodeResult = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.GetKeywords(explodeOptions);
                        // Pressing Enter without a keyword returns None, which counts as Yes, so
                        // exploding is the default and only "No" turns it off.
                        if (explodeResult.Status == PromptStatus.None || explodeResult.StringResult == "Yes")
                            explode = true;
                        else
                            explode = false;

                        if (values.Length > 0)
                        {
                            // Slots 2 and 3 of the attribute array are overwritten with the two
                            // block names, replacing whatever the definition held there; the array
                            // needs at least four entries.
                            values[2] = symbolName;
                            values[3] = symbol3DName;
                            // These flags are set on insertPn immediately before insertPnGuts is
                            // called.
                            insertPn.repeat = true;
                            insertPn.skipInserting = false;
                            insertPn.skipRotating = false;
                            string placeOption = psCommon.registry.psPlacementOptionGet();
                            ObjectId newBlockId = ObjectId.Null;
                            // Three cases: a 2D option inserts "ABC", a 3D option inserts "ABC-3",
                            // and any other option inserts "pb_ABC".
                            if (psCommon.registry.isPsPlacementOption2D(placeOption))
                            {
                                newBlockId = insertPn.insertPnGuts(placeOption, symbolName, null, values, false);
                            }
                            else if (psCommon.registry.isPsPlacementOption3D(placeOption))
                            {
                                newBlockId = insertPn.insertPnGuts(placeOption, symbol3DName, null, values, false);
                            }
                            else
                            {
                                newBlockId = insertPn.insertPnGuts(placeOption, String.Format("pb_{0}", symbolName), null, values, false);
                            }

                            if (explode)
                            {
                                using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                                {
                                    try
                                    {
                                        BlockReference eoPriceLine = (BlockReference)acTrans.GetObject(newBlockId, OpenMode.ForWrite);
                                        if (eoPriceLine != null)
                                        {
                                            // The pieces are added to the space that owns the
                                            // reference, and the reference is then erased so that
                                            // only the pieces remain. Any exception is ignored and
                                            // the transaction still commits.
                                            eoPriceLine.ExplodeToOwnerSpace();
                                            eoPriceLine.Erase();
                                        }
                                    }
                                    catch (Exception ex) {; }
                                    acTrans.Commit();
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
