/*
 * Repeatedly places copies of one selected project symbol, each copy starting from that symbol's
 * part, options, position and rotation. The selected reference's symbol data is loaded into
 * insertPn's static fields and CatalogPaletteControl.blockData. insertPn.insertPnMethod then
 * places a new reference, and that reference's attributes are filled from the same symbol. Each
 * pass runs in its own committed transaction, so every copy placed is kept even when a later pass
 * ends the loop. The loop ends when placement returns a null id or when the part number or catalog
 * code fails Common.valid.str.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace prideRa
{
    public class PsCopyRotate
    {
        public static void PsCopyRotateMethod()
        {
            // The current ORTHOMODE value is stored on the palette control before any prompting
            // happens.
            CatalogPaletteControl.UserOrtho = Application.GetSystemVariable("ORTHOMODE");
            SelectionSet? ssSymbol = psAcCommon.Selection.ssGetSinglePsInsert("Select ProjectSymbol to copy and rotate: ");
            if (ssSymbol != null)
            {
                Document mdiActiveDoc = Application.DocumentManager.MdiActiveDocument;
                Database db = mdiActiveDoc.Database;
                Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = mdiActiveDoc.TransactionManager;
                // Cleared only when placement returns a null id or the part data fails validation;
                // otherwise another copy is requested.
                bool loop = true;
                do
                {
                    using (Transaction t = tm.StartTransaction())
                    {
                        psAcCommon.psSymbol symbol = new();
                        // Only the first id of the single-item selection is used, and it is
                        // reopened on every pass because each pass has its own transaction.
                        BlockReference br1 = (BlockReference)t.GetObject(ssSymbol.GetObjectIds()[0], OpenMode.ForRead);
                        if (br1 is not null && psAcCommon.Methods.isThisAProjectSymbol(br1.Id)) symbol = psAcCommon.getPsSymbolMethods.getPsSymbol(br1.Id, null);
                        if (symbol != null && !br1.ObjectId.IsNull)
                        {
                            insertPn.fPartNum = symbol.partNumber;
                            insertPn.fCatalogCode = symbol.catalogCode;
                            insertPn.fOptions = symbol.options;
                            insertPn.rotationBasePoint = symbol.position;
                            insertPn.rotationAngle = symbol.rotation;
                            // Both the part number and the catalog code must pass the check; if
                            // either fails, the loop ends with nothing placed on this pass.
                            if (Common.valid.str(insertPn.fPartNum) && Common.valid.str(insertPn.fCatalogCode))
                            {
                                insertPn.repeat = false;
                                insertPn.skipInserting = false;
                                insertPn.skipRotating = false;
                                // insertPnMethod places the part the palette holds: here, the selected symbol's part (a 2D-only symbol stands for both views, and so does a 3D symbol's own block).
                                string block2d = symbol.isSymbol3d ? symbol.blockName : symbol.symbol2d;
                                // Slot 2 holds the 2D block name and slot 3 the 3D block name,
                                // which falls back to the 2D name when the symbol has no valid 3D
                                // name; for a 3D symbol with blockName P and symbol3d S, slots 2
                                // and 3 are P and S.
                                CatalogPaletteControl.blockData = new[] { symbol.enterpriseCode, symbol.partNumber, block2d, Common.valid.str(symbol.symbol3d) ? symbol.symbol3d : block2d, symbol.catalogCode, "", "", "", "", "", "", "", symbol.quantity, "", "", "", "", "" };
                                // A null id from the placement ends the loop once this pass
                                // commits.
                                ObjectId id = insertPn.insertPnMethod(false);
                                if (id.IsNull) loop = false; else
                                {
                                    BlockReference br2 = (BlockReference)t.GetObject(id, OpenMode.ForRead);
                                    // The new reference receives the source symbol's attribute
                                    // values.
                                    if (br2 is not null) psAcCommon.Methods.setAttributeValues(t, br2, symbol);
                                }
                            }
                            else loop = false;
                        }
                        // Committed on every pass, including the last one, so copies already
                        // placed stay in the drawing.
                        t.Commit();
                    }
                } while (loop);
            }            
        }
    }
}
