/*
 * Static helpers that read and change the layers of the active AutoCAD drawing. They list layers,
 * create and edit them, switch single layers or all layers on, off, frozen, thawed, locked or
 * unlocked, count what sits on each layer, and write each layer's entities to its own drawing
 * file. Most methods fetch the active document themselves and run their own short transaction, so
 * they can be called one after another in any order. Integer codes 0 to 6 choose a layer state and
 * mean the same thing in layersAllDoIt, setLayerState and isLayerState. namesPlusCounts builds its
 * list lines from listBlocksWithThisLayer and howManyEntsOnLyr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;

using Common;
using nordeTix;

namespace layerTools
{
    public class Methods
    {
        // Where testBlockAllLayers writes each layer's drawing.
        public static string myDwgsFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\My Dwgs\\";

        /// <summary>
        /// Returns every layer table record of db, in the layer table's own enumeration order,
        /// opened for read inside a transaction that is committed before the array is returned.
        /// </summary>
        public static LayerTableRecord[] getAllLayers(Database db)
        {
            // A null db means the active drawing, so callers can pass null instead of looking the
            // database up.
            if (db == null) { db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database; }
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable acLyrTbl = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                var idLyrTable = acLyrTbl.Id;
                // Starts empty, so a layer table with no records gives an empty array rather than
                // a null slot.
                LayerTableRecord[] layers = new LayerTableRecord[0];
                foreach (ObjectId layerId in acLyrTbl)
                {
                    LayerTableRecord acLyrTblRec = acTrans.GetObject(layerId, OpenMode.ForRead) as LayerTableRecord;
                    // The array is replaced by one from ResizeArray whose length is one more than
                    // before, and the next line fills that new last slot; with three layers the
                    // length goes 1, 2, 3.
                    layers = (LayerTableRecord[])Common.Methods.ResizeArray(layers, layers.Count() + 1);
                    layers[layers.Count() - 1] = acLyrTblRec;
                }
                acTrans.Commit();
                return layers;
            }
        }

        /// <summary>
        /// Collects the names of all layers in db, or in the active drawing when db is null, and
        /// sorts them ordinally with Array.Sort when sorted is true.
        /// </summary>
        public static string[] allLayerNames(bool sorted, Database db)
        {
            if (db == null) { db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database; }
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable acLyrTbl = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                var idLyrTable = acLyrTbl.Id;
                // Starts with one slot so the first name needs no resize; with an empty layer
                // table the result is a one-element array holding null.
                string[] layers = new string[1];
                int counter = 0;
                foreach (ObjectId layerId in acLyrTbl)
                {
                    LayerTableRecord acLyrTblRec = acTrans.GetObject(layerId, OpenMode.ForRead) as LayerTableRecord;
                    // Growth starts at the second name: counter 0 writes slot 0 of the starting
                    // array, counter 1 grows it to length 2, and so on, so the array length always
                    // equals the number of names read.
                    if (counter > 0) { layers = (string[])Common.Methods.ResizeArray(layers, counter + 1); }
                    layers[counter] = acLyrTblRec.Name;
                    counter++;
                }
                acTrans.Commit();
                acTrans.Dispose();
                if (sorted) { Array.Sort(layers); }
                return layers;
            }
        }

        /// <summary>
        /// Applies one state change to every layer of the active drawing in a single transaction,
        /// optionally makes every entity visible and regenerates the display. blockAllLayers calls
        /// it three times in a row to unlock, thaw and turn on everything.
        /// </summary>
        public static void layersAllDoIt(int caseSwitch, bool allVisible, bool doRegen)
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = dwg.Editor;
            Database db = dwg.Database;

            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable acLyrTbl = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                foreach (ObjectId oid in acLyrTbl)
                {
                    LayerTableRecord tblRecord = (LayerTableRecord)acTrans.GetObject(oid, OpenMode.ForWrite);
                    // Codes: 0 on, 1 off, 2 thaw, 3 freeze, 4 freeze layers whose names contain a
                    // pipe, 5 unlock, 6 lock. Any other value opens every record for write and
                    // changes nothing.
                    switch (caseSwitch)
                    {
                        case 0: { if (tblRecord.IsOff) tblRecord.IsOff = false; break; }
                        // The current layer (db.Clayer) is left alone for off, freeze and lock, so
                        // after code 1 one layer always stays on; each property is written only
                        // when it differs.
                        case 1: { if (db.Clayer != tblRecord.ObjectId) { if (!tblRecord.IsOff) tblRecord.IsOff = true; } break; }
                        case 2: { if (tblRecord.IsFrozen) tblRecord.IsFrozen = false; break; }
                        case 3: { if (db.Clayer != tblRecord.ObjectId) { if (!tblRecord.IsFrozen) tblRecord.IsFrozen = true; } break; }
                        // A pipe in a layer name marks a layer that comes from an external
                        // reference, so code 4 freezes only those and leaves the drawing's own
                        // layers as they are.
                        case 4: { if (tblRecord.Name.Contains("|")) { if (!tblRecord.IsFrozen) tblRecord.IsFrozen = true; } break; }
                        case 5: { if (tblRecord.IsLocked) tblRecord.IsLocked = false; break; }
                        case 6: { if (db.Clayer != tblRecord.ObjectId) { if (!tblRecord.IsLocked) tblRecord.IsLocked = true; } break; }
                    }
                }

                // allEntitiesVisible starts its own transaction while this one is still open, so
                // it runs nested inside it.
                if (allVisible) { allEntitiesVisible(); }

                // The regen is issued before this transaction commits the layer changes.
                if (doRegen) { dwg.Editor.Regen(); }
                acTrans.Commit();
                acTrans.Dispose();
            }
        }

        /// <summary>
        /// Adds a new layer with the given colour, linetype and description to the active drawing
        /// and returns its record, or null when anything in the transaction throws.
        /// </summary>
        public static LayerTableRecord createLayer(string layerName, Color layerColor, LinetypeTableRecord layerLineType, string layerDescription)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            LayerTableRecord newLayer = null;
            using (var trans = doc.Database.TransactionManager.StartTransaction())
            {
                try
                {
                    // The layer table must be open for write because Add inserts a new record into
                    // it.
                    LayerTable layerTable = (LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForWrite);
                    newLayer = new LayerTableRecord();
                    newLayer.Name = layerName;
                    newLayer.Color = layerColor;
                    // A null linetype record makes this dereference throw inside the try, so the
                    // whole call returns null and no layer is added.
                    newLayer.LinetypeObjectId = layerLineType.ObjectId;
                    layerTable.Add(newLayer);
                    trans.AddNewlyCreatedDBObject(newLayer, true);
                    // The description is set only after Add and AddNewlyCreatedDBObject, once the
                    // record belongs to the database and the transaction.
                    newLayer.Description = layerDescription;
                    trans.Commit();
                }
                catch
                {
                    // Any failure, such as a name that Add rejects, undoes the partial work and
                    // yields null instead of a half-built record.
                    trans.Abort();
                    return null;
                }
            }
            return newLayer;
        }

        /// <summary>
        /// Turns an AutoCAD Color Index number and a linetype name into the objects the main
        /// overload needs; the record it returns is dropped.
        /// </summary>
        public static void createLayer(string layerName, short layerColor, string layerLineType, string layerDescription)
        {
            Color newColor = Color.FromColorIndex(ColorMethod.ByAci, layerColor);
            LinetypeTableRecord newLineType = nordeTix.Linetypes.getLinetype(layerLineType);

            createLayer(layerName, newColor, newLineType, layerDescription);
        }

        public static void createLayer(string layerName)
        {
            // Defaults: ACI 7, linetype Continuous and an empty description.
            Color newColor = Color.FromColorIndex(ColorMethod.ByAci, 7);
            LinetypeTableRecord newLineType = nordeTix.Linetypes.getLinetype("Continuous");

            createLayer(layerName, newColor, newLineType, "");
        }

        public static void createLayer(string layerName, short colorNumber)
        {
            Color newColor = Color.FromColorIndex(ColorMethod.ByAci, colorNumber);
            LinetypeTableRecord newLineType = nordeTix.Linetypes.getLinetype("Continuous");

            createLayer(layerName, newColor, newLineType, "");
        }

        /// <summary>
        /// Changes colour, linetype, plot flag and description of an existing layer, writing only
        /// values that differ from the current ones. It returns the record opened for write, or
        /// null if the layer is missing or anything throws, in which case the transaction is
        /// aborted and nothing changes.
        /// </summary>
        public static LayerTableRecord modifyLayer(string layerName, Color layerColor, LinetypeTableRecord layerLineType, bool layerPlottable, string layerDescription)
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // This record is read in getLayer's own, already ended transaction and serves only for
            // comparing old values and for its ObjectId.
            LayerTableRecord layer = getLayer(layerName);
            LayerTableRecord layerLayer = null;

            using (var trans = dwg.Database.TransactionManager.StartTransaction())
            {
                try
                {
                    // When getLayer found nothing, layer is null and this line throws into the
                    // catch, so the result is null.
                    layerLayer = (LayerTableRecord)trans.GetObject(layer.ObjectId, OpenMode.ForWrite);
                    // A null colour, linetype or description means keep the current value.
                    if (layerColor != null && layer.Color != layerColor) { layerLayer.Color = layerColor; }
                    if (layerLineType != null && layer.LinetypeObjectId != layerLineType.ObjectId) { layerLayer.LinetypeObjectId = layerLineType.ObjectId; }
                    // The plot flag has no keep-as-is value, so it is always compared and written
                    // when it differs; the shorter overloads pass the layer's own IsPlottable to
                    // leave it unchanged.
                    if (layerLayer.IsPlottable != layerPlottable) { layerLayer.IsPlottable = layerPlottable; }
                    if (layerDescription != null && layer.Description != layerDescription) { layerLayer.Description = layerDescription; }
                    trans.Commit();
                }
                catch { trans.Abort(); }
            }
            // Null when the layer was missing or an exception was caught, even if Commit was not
            // reached.
            return layerLayer;
        }

        /// <summary>
        /// Keeps the plot flag. The layer must exist: otherwise getLayer returns null and reading
        /// IsPlottable throws here, outside any try.
        /// </summary>
        public static LayerTableRecord modifyLayer(string layerName, Color layerColor, LinetypeTableRecord layerLineType, string layerDescription)
        {
            LayerTableRecord layer = getLayer(layerName);

            return modifyLayer(layerName, layerColor, layerLineType, layer.IsPlottable, layerDescription);
        }

        /// <summary>
        /// Sets an ACI colour and a named linetype, keeping the plot flag and the description
        /// (null); the same existence precondition as above applies.
        /// </summary>
        public static LayerTableRecord modifyLayer(string layerName, short colorNumber, string linetypeName)
        {
            LayerTableRecord layer = getLayer(layerName);

            return modifyLayer(layerName, Color.FromColorIndex(ColorMethod.ByAci, colorNumber), nordeTix.Linetypes.getLinetype(linetypeName), layer.IsPlottable, null);
        }

        /// <summary>
        /// Changes only the colour; linetype and description are passed as null so they stay as
        /// they are.
        /// </summary>
        public static LayerTableRecord modifyLayer(string layerName, short colorNumber)
        {
            LayerTableRecord layer = getLayer(layerName);

            return modifyLayer(layerName, Color.FromColorIndex(ColorMethod.ByAci, colorNumber), null, layer.IsPlottable, null);
        }

        /// <summary>
        /// True when getLayer can open a layer of that name.
        /// </summary>
        public static bool existLayer(string layerName)
        {
            LayerTableRecord layer = getLayer(layerName);
            if (layer != null) { return true; } else { return false; }
        }

        /// <summary>
        /// Opens the named layer of the active drawing for read and returns it, or null when the
        /// name fails Common.valid.str or the layer table has no such key.
        /// </summary>
        public static LayerTableRecord getLayer(string layerName)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            LayerTableRecord actualLayer = null;
            // The transaction is skipped entirely for a name that Common.valid.str does not
            // accept.
            if (Common.valid.str(layerName))
            {
                using (var trans = doc.Database.TransactionManager.StartTransaction())
                {
                    try
                    {
                        LayerTable layerTable = (LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForRead);
                        // The LayerTable indexer throws on a missing name; the catch turns that
                        // into a null result.
                        actualLayer = (LayerTableRecord)trans.GetObject(layerTable[layerName], OpenMode.ForRead);
                        trans.Commit();
                    }
                    catch { trans.Abort(); }
                }
            }

            return actualLayer;
        }

        /// <summary>
        /// Selects every entity in the active drawing with SelectAll and sets Visible on each
        /// hidden one, all in one transaction.
        /// </summary>
        public static void allEntitiesVisible()
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = dwg.Editor;
            Database db = dwg.Database;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                // A drawing with nothing in it gives a non-OK status or an empty set, and then
                // only the empty transaction is committed.
                PromptSelectionResult acSSPrompt = ed.SelectAll();

                if (acSSPrompt.Status == PromptStatus.OK && acSSPrompt.Value.Count > 0)
                {
                    ObjectId[] acObjIdArray = acSSPrompt.Value.GetObjectIds();
                    foreach (ObjectId itemID in acObjIdArray)
                    {
                        // Each entity is opened for write even when already visible; Visible is
                        // assigned only when it is false.
                        Entity SelObj = (Entity)acTrans.GetObject(itemID, OpenMode.ForWrite);
                        if (!SelObj.Visible) { SelObj.Visible = true; }
                    }
                }
                acTrans.Commit();
                acTrans.Dispose();
            }
        }

        /// <summary>
        /// Single-layer shortcuts for the codes of setLayerState, all without regen: 0 on, 1 off, 2
        /// thaw, 3 freeze, 4 freeze xref layer, 5 unlock, 6 lock.
        /// </summary>
        public static void layerOn(string layer) { setLayerState(layer, 0, false); }

        public static void layerOff(string layer) { setLayerState(layer, 1, false); }

        public static void layerThaw(string layer) { setLayerState(layer, 2, false); }

        public static void layerFreeze(string layer) { setLayerState(layer, 3, false); }

        public static void layerFreezeXref(string layer) { setLayerState(layer, 4, false); }

        public static void layerUnlock(string layer) { setLayerState(layer, 5, false); }

        public static void layerLock(string layer) { setLayerState(layer, 6, false); }

        /// <summary>
        /// Applies one state code to a single named layer of the active drawing, with the same
        /// rules as layersAllDoIt: the current layer is never turned off, frozen or locked, and
        /// code 4 only acts on names containing a pipe.
        /// </summary>
        public static void setLayerState(string layer, int caseSwitch, bool doRegen)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                // A name not in the table changes nothing, but the optional regen and the commit
                // still run.
                if (layerTable.Has(layer))
                {
                    // Any exception while opening or changing the layer is swallowed, so the
                    // caller gets no sign that the change failed.
                    try
                    {
                        LayerTableRecord tblRecord = (LayerTableRecord)acTrans.GetObject(layerTable[layer], OpenMode.ForWrite);
                        switch (caseSwitch)
                        {
                            case 0: { if (tblRecord.IsOff) tblRecord.IsOff = false; break; }
                            case 1: { if (db.Clayer != tblRecord.ObjectId) { if (!tblRecord.IsOff) tblRecord.IsOff = true; } break; }
                            case 2: { if (tblRecord.IsFrozen) tblRecord.IsFrozen = false; break; }
                            case 3: { if (db.Clayer != tblRecord.ObjectId) { if (!tblRecord.IsFrozen) tblRecord.IsFrozen = true; } break; }
                            case 4: { if (tblRecord.Name.Contains("|")) { if (!tblRecord.IsFrozen) tblRecord.IsFrozen = true; } break; }
                            case 5: { if (tblRecord.IsLocked) tblRecord.IsLocked = false; break; }
                            case 6: { if (db.Clayer != tblRecord.ObjectId) { if (!tblRecord.IsLocked) tblRecord.IsLocked = true; } break; }
                        }
                    }
                    catch { }
                }

                // The regen is issued before the commit, as in layersAllDoIt.
                if (doRegen) { doc.Editor.Regen(); }

                acTrans.Commit();
            }
        }

        /// <summary>
        /// Boolean checks for the codes of isLayerState; for example isLayerThaw is true when the
        /// layer exists and is not frozen.
        /// </summary>
        public static bool isLayerOn(string layer) { return isLayerState(layer, 0); }

        public static bool isLayerOff(string layer) { return isLayerState(layer, 1); }

        public static bool isLayerThaw(string layer) { return isLayerState(layer, 2); }

        public static bool isLayerFreeze(string layer) { return isLayerState(layer, 3); }

        public static bool isLayerFreezeXref(string layer) { return isLayerState(layer, 4); }

        public static bool isLayerUnlock(string layer) { return isLayerState(layer, 5); }

        public static bool isLayerLock(string layer) { return isLayerState(layer, 6); }

        /// <summary>
        /// Reports whether the named layer exists and is in the state for caseSwitch. A missing
        /// layer, an unknown code or a state that does not match all give false.
        /// </summary>
        public static bool isLayerState(string layer, int caseSwitch)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                // Returning from inside the using block disposes the transaction without Commit;
                // only reads happened, so nothing is lost.
                if (layerTable.Has(layer))
                {
                    LayerTableRecord tblRecord = acTrans.GetObject(layerTable[layer], OpenMode.ForRead) as LayerTableRecord;
                    switch (caseSwitch)
                    {
                        case 0: { if (!tblRecord.IsOff) return true; break; }
                        case 1: { if (tblRecord.IsOff) return true; break; }
                        case 2: { if (!tblRecord.IsFrozen) return true; break; }
                        case 3: { if (tblRecord.IsFrozen) return true; break; }
                        // Code 4 is true only for a frozen layer whose name contains a pipe; a
                        // frozen layer of the drawing's own gives false here but true for code 3.
                        case 4: { if (tblRecord.Name.Contains("|")) { if (tblRecord.IsFrozen) return true; } break; }
                        case 5: { if (!tblRecord.IsLocked) return true; break; }
                        case 6: { if (tblRecord.IsLocked) return true; break; }
                    }
                }
                acTrans.Commit();
                acTrans.Dispose();
            }
            // Reached for a missing layer, an unknown code or a state that does not match.
            return false;
        }

        /// <summary>
        /// Turns off the current layer of the active drawing, the one case the off code in
        /// setLayerState never touches.
        /// </summary>
        public static void turnCurrentLayerOff()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                // db.Clayer is the ObjectId of the current layer, so no name lookup is needed.
                LayerTableRecord CurrLayer = acTrans.GetObject(db.Clayer, OpenMode.ForWrite) as LayerTableRecord;
                if (!CurrLayer.IsOff) { CurrLayer.IsOff = true; }

                acTrans.Commit();
            }
        }

        /// <summary>
        /// Loops asking the user to pick entities and turns off, freezes or locks the layer each
        /// pick resolves to, with commandType "Off", "Freeze" or "Lock". The loop ends when a pick
        /// is cancelled or fails, or when every layer has reached the requested state.
        /// </summary>
        public static void selectedLyrOnFrzOrLck(string commandType)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            Database db = doc.Database;

            bool found = false;

            // found is set only by a non-OK pick or by the all-layers check at the bottom, so each
            // successful pick asks again.
            while (!found)
            {
                // commandType goes straight into the prompt, so "Off" reads as "turn Off".
                PromptEntityResult objE = ed.GetEntity("\nSelect entity on layer to turn " + commandType + ": ");
                if (objE.Status == PromptStatus.OK)
                {
                    // The document lock and the transaction cover one pick; each pick commits on
                    // its own.
                    using (DocumentLock m_d = doc.LockDocument())
                    {
                        using (Transaction acTrans = db.TransactionManager.StartTransaction())
                        {
                            LayerTableRecord layer = null;
                            LayerTable layerTable = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                            // ObjectId.GetObject uses the database's top transaction, here
                            // acTrans, so the entity is read inside it.
                            Entity ent = (Entity)objE.ObjectId.GetObject(OpenMode.ForRead);
                            string layName = ent.Layer;
                            LayerTableRecord layLayer = (LayerTableRecord)acTrans.GetObject(layerTable[layName], OpenMode.ForWrite);
                            // A pick on a block reference or xref (DXF name INSERT) has two
                            // candidate layers: the one the insert sits on and the one of the
                            // nested entity under the pick point.
                            if (ent.GetRXClass().DxfName == "INSERT")
                            {
                                ObjectId entityID = objE.ObjectId;
                                // Re-picking at the same point without user input gives the
                                // innermost nested entity the original pick hit.
                                PromptNestedEntityOptions opt = new PromptNestedEntityOptions("");
                                opt.UseNonInteractivePickPoint = true;
                                opt.NonInteractivePickPoint = objE.PickedPoint;
                                // When the nested pick fails, layer stays null and nothing is
                                // changed for this pick.
                                PromptNestedEntityResult result = ed.GetNestedEntity(opt);
                                if (result.Status == PromptStatus.OK)
                                {
                                    string layName_save = layName;
                                    LayerTableRecord layLayer_save = layLayer;
                                    Entity actualEnt = (Entity)acTrans.GetObject(result.ObjectId, OpenMode.ForRead);
                                    layName = actualEnt.Layer;
                                    // When both candidate layers are the same, that layer is used
                                    // without asking.
                                    if (layName_save != layName)
                                    {
                                        layLayer = (LayerTableRecord)acTrans.GetObject(layerTable[layName], OpenMode.ForWrite);
                                        if (commandType == "Off")
                                        {
                                            // Both layers on: the user chooses; "1" means the
                                            // nested entity's layer, "2" the insert's layer, "0"
                                            // neither. If only one is still on, that one is taken;
                                            // if both are off, none.
                                            if (!layLayer.IsOff && !layLayer_save.IsOff)
                                            {
                                                string choice = customMessageBox.customMessageBoxMethod(selectedLyrOnFrzOrLckMsg(commandType, false, layName, layName_save), "Title", layName, layName_save);
                                                // Any other return value leaves layer null, the same
                                                // as "0".
                                                if (choice == "0") { layer = null; }
                                                else if (choice == "1") { layer = layLayer; }
                                                else if (choice == "2") { layer = layLayer_save; }
                                            }
                                            else
                                            {
                                                // Example: nested layer already off and insert layer
                                                // on gives the insert layer; both off gives null,
                                                // and the pick only echoes nothing.
                                                if (!layLayer.IsOff) { layer = layLayer; }
                                                else if (!layLayer_save.IsOff) { layer = layLayer_save; }
                                            }
                                        }
                                        else if (commandType == "Freeze")
                                        {
                                            // The user is asked only when neither candidate is the
                                            // current layer, because the current layer can't be
                                            // frozen.
                                            if (db.Clayer != layLayer.ObjectId && db.Clayer != layLayer_save.ObjectId)
                                            {
                                                if (!layLayer.IsFrozen && !layLayer_save.IsFrozen)
                                                {
                                                    string choice = customMessageBox.customMessageBoxMethod(selectedLyrOnFrzOrLckMsg(commandType, false, layName, layName_save), "Title", layName, layName_save);
                                                    if (choice == "0") { layer = null; }
                                                    else if (choice == "1") { layer = layLayer; }
                                                    else if (choice == "2") { layer = layLayer_save; }
                                                }
                                                else
                                                {
                                                    if (!layLayer.IsFrozen) { layer = layLayer; }
                                                    else if (!layLayer_save.IsFrozen) { layer = layLayer_save; }
                                                }
                                            }
                                            else
                                            {
                                                // With one candidate current, the other is taken if
                                                // not yet frozen; when the other is frozen too,
                                                // layer stays null.
                                                if (db.Clayer == layLayer_save.ObjectId && !layLayer.IsFrozen) { layer = layLayer; }
                                                else if (db.Clayer == layLayer.ObjectId && !layLayer_save.IsFrozen) { layer = layLayer_save; }
                                            }
                                        }
                                        else if (commandType == "Lock")
                                        {
                                            if (db.Clayer != layLayer.ObjectId && db.Clayer != layLayer_save.ObjectId)
                                            {
                                                if (!layLayer.IsLocked && !layLayer_save.IsLocked)
                                                {
                                                    string choice = customMessageBox.customMessageBoxMethod(selectedLyrOnFrzOrLckMsg(commandType, false, layName, layName_save), "Title", layName, layName_save);
                                                    if (choice == "0") { layer = null; }
                                                    else if (choice == "1") { layer = layLayer; }
                                                    else if (choice == "2") { layer = layLayer_save; }
                                                }
                                                else
                                                {
                                                    if (!layLayer.IsLocked) { layer = layLayer; }
                                                    else if (!layLayer_save.IsLocked) { layer = layLayer_save; }
                                                }
                                            }
                                            else
                                            {
                                                if (db.Clayer == layLayer_save.ObjectId && !layLayer.IsLocked) { layer = layLayer; }
                                                else if (db.Clayer == layLayer.ObjectId && !layLayer_save.IsLocked) { layer = layLayer_save; }
                                            }
                                        }
                                    }
                                    else { layer = layLayer; }
                                }
                            }
                            else { layer = layLayer; }
                            // layer is null after a "neither" answer or when no candidate is left
                            // to change.
                            if (layer != null)
                            {
                                // Off has no current-layer check here, so a picked current layer
                                // is turned off; freeze and lock refuse it with a message.
                                if (commandType == "Off") { if (!layer.IsOff) layer.IsOff = true; }
                                else if (commandType == "Freeze")
                                {
                                    if (db.Clayer != layer.ObjectId) { if (!layer.IsFrozen) layer.IsFrozen = true; }
                                    else { ed.WriteMessage("\nThe layer selected (" + layer.Name + ") is the Current layer and cannot be frozen."); }
                                }
                                else if (commandType == "Lock")
                                {
                                    if (db.Clayer != layer.ObjectId) { if (!layer.IsLocked) layer.IsLocked = true; }
                                    else { ed.WriteMessage("\nThe layer selected (" + layer.Name + ") is the Current layer and cannot be locked."); }
                                }
                                ed.WriteMessage(" " + layer.Name);
                            }
                            acTrans.Commit();
                            acTrans.Dispose();
                        }
                    }
                    // After each pick the whole layer table is scanned, so with many layers every
                    // pick costs a full pass.
                    if ((commandType == "Off" && layersAreAllLayersOff()) || (commandType == "Freeze" && layersAreAllLayersFrozen()) || (commandType == "Lock" && layersAreAllLayersLocked()))
                    {
                        found = true;
                        // Only the wording of the final message changes; commandType is not read
                        // again because found now ends the loop.
                        if (commandType == "Off") { commandType = "off"; }
                        else if (commandType == "Freeze") { commandType = "Frozen"; }
                        else if (commandType == "Lock") { commandType = "Locked"; }
                        ed.WriteMessage("\nAll layers are now " + commandType + ".");
                    }
                }
                else { found = true; }
            }
        }

        /// <summary>
        /// Builds the prompt text for choosing between the nested entity's layer lyr1 and the
        /// insert's layer lyr2. Without viewportMode it lists three entries: lyr1, lyr2 and
        /// Neither.
        /// </summary>
        public static string selectedLyrOnFrzOrLckMsg(string commandType, bool viewportMode, string lyr1, string lyr2)
        {
            string msg = "You have selected an xref or a block.  Which layer would you like ";
            // Any commandType other than "Off", "Lock" included, produces the word "frozen".
            if (commandType == "Off") { msg += "turned off"; }
            else { msg += "frozen"; }
            msg += "?\n\n\t1) ";
            msg += selectedLyrOnFrzOrLckMsgA(lyr1);
            if (viewportMode) { msg += " (IN THIS VIEWPORT ONLY)"; }
            msg += "\n\t2) ";
            // With viewportMode the list has four entries: lyr1 in this viewport only, lyr1 in all
            // viewports, lyr2, and Neither; lyr2 moves from entry 2 to entry 3.
            if (viewportMode) { msg += selectedLyrOnFrzOrLckMsgA(lyr1); } else { msg += selectedLyrOnFrzOrLckMsgB(lyr2); }
            if (viewportMode) { msg += " (IN ALL VIEWPORTS AND LAYOUTS)"; }
            msg += "\n\t3) ";
            if (viewportMode) { msg += selectedLyrOnFrzOrLckMsgB(lyr2); } else { msg += selectedLyrOnFrzOrLckMsgC(); }
            if (viewportMode) { msg += "\n\t4) "; }
            if (viewportMode) { msg += selectedLyrOnFrzOrLckMsgC(); }

            return msg;
        }

        /// <summary>
        /// Text describing the layer of the entity picked inside the xref or block.
        /// </summary>
        public static string selectedLyrOnFrzOrLckMsgA(string lyrName)
        {
            return lyrName + " = the layer that the entity in the xref/block is on.";
        }

        public static string selectedLyrOnFrzOrLckMsgB(string lyrName)
        {
            return lyrName + " = the layer the xref/block is inserted on.";
        }

        public static string selectedLyrOnFrzOrLckMsgC()
        {
            return "Neither.";
        }

        /// <summary>
        /// True only when every layer of the active drawing is off; an empty layer table also gives
        /// true. The scan never stops early.
        /// </summary>
        public static bool layersAreAllLayersOff()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            bool passed = true;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                foreach (ObjectId Oid in layerTable)
                {
                    LayerTableRecord tblRecord = acTrans.GetObject(Oid, OpenMode.ForRead) as LayerTableRecord;

                    // One layer that is on makes the result false; the remaining records are still
                    // read.
                    if (!tblRecord.IsOff) { passed = false; }
                }
                acTrans.Commit();
                acTrans.Dispose();

                return passed;
            }
        }

        /// <summary>
        /// Same full scan as layersAreAllLayersOff, testing IsFrozen; any thawed layer makes it
        /// false.
        /// </summary>
        public static bool layersAreAllLayersFrozen()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            bool passed = true;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                foreach (ObjectId Oid in layerTable)
                {
                    LayerTableRecord tblRecord = acTrans.GetObject(Oid, OpenMode.ForRead) as LayerTableRecord;
                    if (!tblRecord.IsFrozen) { passed = false; }
                }

                acTrans.Commit();
                acTrans.Dispose();

                return passed;
            }
        }

        /// <summary>
        /// Same full scan, testing IsLocked; any unlocked layer makes it false.
        /// </summary>
        public static bool layersAreAllLayersLocked()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            bool passed = true;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                foreach (ObjectId Oid in layerTable)
                {
                    LayerTableRecord tblRecord = acTrans.GetObject(Oid, OpenMode.ForRead) as LayerTableRecord;

                    if (!tblRecord.IsLocked) passed = false;
                }

                acTrans.Commit();
                acTrans.Dispose();

                return passed;
            }
        }

        /// <summary>
        /// Returns the name of the active drawing's current layer by opening the record that
        /// db.Clayer points to.
        /// </summary>
        public static string currentLayer()
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = dwg.Database;
            ObjectId currLyrOid;
            LayerTable acLyrTbl;
            LayerTableRecord acLyrTblRec;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                currLyrOid = db.Clayer;
                acLyrTbl = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                acLyrTblRec = (LayerTableRecord)acTrans.GetObject(currLyrOid, OpenMode.ForRead);

                acTrans.Commit();
                acTrans.Dispose();
                return acLyrTblRec.Name;
            }
        }

        /// <summary>
        /// Makes the named layer current when it exists; a missing name does nothing.
        /// </summary>
        public static void setLayerCurrent(string layer)
        {
            var dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var ed = dwg.Editor;
            var db = dwg.Database;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                if (layerTable.Has(layer))
                {
                    // If the assignment throws, the message goes to the command line and Commit is
                    // skipped, so disposal rolls the transaction back.
                    try { db.Clayer = layerTable[layer]; acTrans.Commit(); }
                    catch (System.Exception ex) { ed.WriteMessage(ex.Message); }
                }
            }
        }

        public static void setLayerPropertiesForState(string layerName, string layerColor, string layerLinetype, Database db)
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = dwg.Editor;
            if (db == null) { db = dwg.Database; }
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = acTrans.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                foreach (ObjectId Oid in layerTable)
                {
                    try
                    {
                        LayerTableRecord tblRecord = (LayerTableRecord)acTrans.GetObject(Oid, OpenMode.ForRead);
                        if (tblRecord.Name == layerName) { if (Convert.ToString(tblRecord.Color.ColorIndex) == layerColor) { } }
                    }
                    catch (System.Exception ex) { ed.WriteMessage(ex.Message); }
                }
                acTrans.Commit();
            }
        }

        /// <summary>
        /// True as soon as one name contains a pipe, the mark of a layer from an external
        /// reference; an empty array gives false.
        /// </summary>
        public static bool isXrefLayers(string[] layerNames)
        {
            foreach (string layer in layerNames)
            {
                if (layer.Contains("|")) { return true; }
            }
            return false;
        }

        /// <summary>
        /// For a comma-separated list of layer names, lists each entity on those layers, counts
        /// entities per DXF class, or both, as chosen by listType ("rdBtnList", "rdBtnSummary",
        /// "rdBtnBoth"), and can highlight them. The summary covers all named layers together and
        /// is printed at the end.
        /// </summary>
        public static void listEntsOnLyr(string layerSelected, string listType, bool highlight)
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = dwg.Editor;
            Database db = dwg.Database;
            if (layerSelected != null)
            {
                // Names are split with commaStrToArray, so its splitting rules decide which layers
                // are looked at.
                string[] layerNames = commaStrToArray(layerSelected);
                // entityTypes and entityQuant are parallel: the class name at index i has its
                // count at index i. makeNewIndex is the next free slot.
                string[] entityTypes = new string[1];
                int[] entityQuant = new int[1];
                int makeNewIndex = 0;
                foreach (string layerName in layerNames)
                {
                    if (layerName != null)
                    {
                        //Creating the Filter
                        TypedValue[] filList = new TypedValue[1];
                        // The selection filter matches entities by their layer name (DXF group
                        // code 8).
                        filList[0] = new TypedValue((int)DxfCode.LayerName, layerName);
                        SelectionFilter filter = new SelectionFilter(filList);
                        //Selecting the objects
                        PromptSelectionResult acSSPrompt = ed.SelectAll(filter);
                        if (acSSPrompt.Status == PromptStatus.OK)
                        {
                            ObjectId[] acObjIdArray = acSSPrompt.Value.GetObjectIds();

                            ObjectIdCollection acObjIdColl = new ObjectIdCollection();

                            Transaction trans = db.TransactionManager.StartTransaction();
                            try
                            {
                                foreach (ObjectId itemID in acObjIdArray)
                                {
                                    acObjIdColl.Add(itemID);
                                    Entity LyrEnt = (Entity)trans.GetObject(itemID, OpenMode.ForRead);
                                    string className = LyrEnt.GetRXClass().DxfName;
                                    // Entity.List writes the entity's details to the command line.
                                    if (listType == "rdBtnList" || listType == "rdBtnBoth") { LyrEnt.List(); }
                                    if (listType == "rdBtnSummary" || listType == "rdBtnBoth")
                                    {
                                        // Example: LINE, CIRCLE, LINE gives types [LINE, CIRCLE]
                                        // and counts [2, 1]. The starting null slot never matches
                                        // because DXF names are not null.
                                        int foundIndex = findStringInStringArray(entityTypes, className);
                                        if (foundIndex == -1)
                                        {
                                            // Both arrays grow by one only when every slot is
                                            // taken, keeping their lengths equal.
                                            if (entityTypes.Length == makeNewIndex) { entityTypes = (string[])Common.Methods.ResizeArray(entityTypes, entityTypes.Length + 1); entityQuant = (int[])Common.Methods.ResizeArray(entityQuant, entityQuant.Length + 1); }
                                            entityTypes[makeNewIndex] = className; entityQuant[makeNewIndex] = 1; makeNewIndex++;
                                        }
                                        else { entityQuant[foundIndex] = entityQuant[foundIndex] + 1; }
                                    }
                                    // Highlighting stays on screen after the read-only transaction
                                    // commits.
                                    if (highlight) { LyrEnt.Highlight(); }
                                }
                                trans.Commit();
                            }
                            catch (System.Exception ex) { ed.WriteMessage(ex.Message); }
                            finally { trans.Dispose(); }
                        }
                    }
                }
                // makeNewIndex is reused as the read index; filled slots come first and null slots
                // only at the end, so each count stays paired with its type.
                if (listType == "rdBtnSummary" || listType == "rdBtnBoth")
                {
                    makeNewIndex = 0;
                    foreach (string type in entityTypes)
                    {
                        // When no entity was found the only slot is null and nothing is printed.
                        if (type != null) { ed.WriteMessage("\n" + type + ": " + entityQuant[makeNewIndex]); makeNewIndex++; }
                    }
                }
            }
        }

        /// <summary>
        /// Splits a comma-separated string into an array. A string without commas gives a
        /// one-element array holding it; null gives a one-element array holding null.
        /// </summary>
        public static string[] commaStrToArray(string layersString)
        {
            string[] layers = new string[1];
            int counter = 0;
            if (layersString != null)
            {
                // Each pass takes the text before the first comma and keeps the rest: "A,B,"
                // yields ["A","B"]. Text after the last comma is not added, so "A,B,C" also yields
                // ["A","B"].
                if (layersString.Contains(","))
                {
                    string layer = layersString;
                    do
                    {
                        // The array grows by one from the second piece on, so its length equals
                        // the number of pieces taken.
                        if (counter > 0) { layers = (string[])Common.Methods.ResizeArray(layers, layers.Length + 1); }
                        layers[counter] = layer.Substring(0, layer.IndexOf(","));
                        layer = layer.Substring(layer.IndexOf(",") + 1);
                        counter++;
                    } while (layer.Contains(","));
                }
                else { layers[counter] = layersString; }
            }
            return layers;
        }

        /// <summary>
        /// Counts the entities whose layer matches layerSelected, using a filtered SelectAll on the
        /// active drawing; a failed or empty selection gives 0.
        /// </summary>
        public static int howManyEntsOnLyr(string layerSelected)
        {
            TypedValue[] filList = new TypedValue[1];
            filList[0] = new TypedValue((int)DxfCode.LayerName, layerSelected);
            SelectionFilter filter = new SelectionFilter(filList);
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = dwg.Editor;
            PromptSelectionResult acSSPrompt = ed.SelectAll(filter);
            // A non-OK status, which an empty match also produces, falls through to 0.
            if (acSSPrompt.Status == PromptStatus.OK) { return acSSPrompt.Value.GetObjectIds().Length; }
            return 0;
        }

        /// <summary>
        /// Linear search for the first element equal to strToFind by string equality; returns its
        /// index or -1.
        /// </summary>
        public static int findStringInStringArray(string[] strArray, string strToFind)
        {
            int counter = 0;
            foreach (string str in strArray)
            {
                if (strToFind == str) { return counter; }
                counter++;
            }
            return -1;
        }

        /// <summary>
        /// Returns the sorted names of the block table records that hold at least one entity on the
        /// given layer. Every record is walked, so model space and paper space layouts count too.
        /// With no match the result is a one-element array holding null, which namesPlusCounts
        /// tests for.
        /// </summary>
        public static string[] listBlocksWithThisLayer(string layer)
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = dwg.Editor;
            Database db = dwg.Database;
            BlockTable blkTbl;
            string[] layers = new string[1];
            Transaction acTrans = db.TransactionManager.StartTransaction();
            try
            {
                blkTbl = acTrans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                int counter = 0;
                // Every entity of every record is opened, so the cost grows with the size of the
                // whole drawing.
                foreach (ObjectId blkID in blkTbl)
                {
                    BlockTableRecord blkRecord = acTrans.GetObject(blkID, OpenMode.ForRead) as BlockTableRecord;
                    foreach (ObjectId entID in blkRecord)
                    {
                        Entity ent = (Entity)acTrans.GetObject(entID, OpenMode.ForRead);
                        // break stops at the first match, so each record is listed once however
                        // many of its entities use the layer.
                        if (ent.Layer == layer)
                        {
                            if (counter > 0) { layers = (string[])Common.Methods.ResizeArray(layers, counter + 1); }
                            layers[counter] = blkRecord.Name; counter++; break;
                        }
                    }
                }
                acTrans.Commit();
            }
            finally { acTrans.Dispose(); }
            // Once any name is stored the array holds no nulls, so sorting does not reorder a null
            // slot.
            Array.Sort(layers);
            return layers;
        }

        /// <summary>
        /// Moves every entity on layerToBeMerged to layerToMergeTo across all block table records,
        /// model and paper space included, in one transaction.
        /// </summary>
        public static void changeBlocksEntityLayerTo(string layerToBeMerged, string layerToMergeTo)
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = dwg.Editor;
            Database db = dwg.Database;
            BlockTable blkTbl;
            string[] layers = new string[1];
            Transaction acTrans = db.TransactionManager.StartTransaction();
            try
            {
                blkTbl = acTrans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                foreach (ObjectId blkID in blkTbl)
                {
                    BlockTableRecord blkRecord = acTrans.GetObject(blkID, OpenMode.ForWrite) as BlockTableRecord;
                    foreach (ObjectId entID in blkRecord)
                    {
                        // Each entity is opened for write whether or not it matches, and opening
                        // an entity on a locked layer for write throws.
                        Entity ent = (Entity)acTrans.GetObject(entID, OpenMode.ForWrite);
                        if (ent.Layer == layerToBeMerged) { ent.Layer = layerToMergeTo; }
                    }
                }
                // An exception before this line skips the Commit; the finally then disposes the
                // transaction, so none of that call's changes are kept.
                acTrans.Commit();
            }
            finally { acTrans.Dispose(); }
            Array.Sort(layers);
        }

        /// <summary>
        /// Unlocks, thaws and turns on every layer, then writes the entities of each layer into a
        /// new drawing saved as the layer's name in myDwgsFolder.
        /// </summary>
        public static void blockAllLayers()
        {
            Document dwg = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = dwg.Editor;
            Database db = dwg.Database;

            // Order: code 5 unlocks, code 2 thaws and makes entities visible with a regen, code 0
            // turns everything on with another regen, so every entity can be selected afterwards.
            layersAllDoIt(5, false, false);
            layersAllDoIt(2, true, true);
            layersAllDoIt(0, true, true);

            // Names are sorted, so the files are written in alphabetical order of layer.
            string[] layerNames = allLayerNames(true, db);

            // A drawing with a single layer writes no file at all.
            if (layerNames.Length > 1)
            {
                foreach (string l in layerNames)
                {
                    // Each layer has its own try, so a failure on one layer is written to the
                    // command line and the loop moves on to the next.
                    try
                    {//Creating the Filter
                        TypedValue[] filList = new TypedValue[1];
                        filList[0] = new TypedValue((int)DxfCode.LayerName, l);
                        SelectionFilter filter = new SelectionFilter(filList);
                        //Selecting the objects
                        PromptSelectionResult acSSPrompt = ed.SelectAll(filter);
                        if (acSSPrompt.Status == PromptStatus.OK)
                        {
                            ObjectId[] acObjIdArray = acSSPrompt.Value.GetObjectIds();

                            ObjectIdCollection acObjIdColl = new ObjectIdCollection();

                            Transaction trans = db.TransactionManager.StartTransaction();
                            try
                            {
                                // The loop gathers the selected ids into acObjIdColl, the set that
                                // is cloned below.
                                foreach (ObjectId itemID in acObjIdArray)
                                {
                                    acObjIdColl.Add(itemID);
                                    Entity LyrEnt = (Entity)trans.GetObject(itemID, OpenMode.ForWrite);
                                }
                                trans.Commit();
                            }
                            catch (System.Exception ex) { ed.WriteMessage(ex.Message); }
                            finally { trans.Dispose(); }

                            //Transfer all entities on layer to other drawing
                            Database acCurDb = HostApplicationServices.WorkingDatabase;

                            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                            {
                                string destDwgFilePath = myDwgsFolder + l + ".dwg";
                                // A new empty database with default drawing contents, held only in
                                // memory until SaveAs.
                                Database destDb = new Database(true, true);

                                using (Transaction acTrans2 = destDb.TransactionManager.StartTransaction())
                                {
                                    BlockTable acBlkTblDest = (BlockTable)acTrans2.GetObject(destDb.BlockTableId, OpenMode.ForRead);
                                    BlockTableRecord acBlkTblRecDest = (BlockTableRecord)acTrans2.GetObject(acBlkTblDest[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                                    IdMapping oIdMap = new IdMapping();

                                    // Clones the gathered entities into the new model space;
                                    // Replace lets incoming records, such as layers and linetypes,
                                    // overwrite same-named ones in the destination.
                                    acCurDb.WblockCloneObjects(acObjIdColl, acBlkTblRecDest.ObjectId, oIdMap, DuplicateRecordCloning.Replace, false);
                                    acTrans2.Commit();
                                    // Saves in the AC1015 format to the folder plus layer name
                                    // plus ".dwg"; a layer name that can't be a file name makes
                                    // this throw into the per-layer catch.
                                    destDb.SaveAs(destDwgFilePath, DwgVersion.AC1015);

                                    destDb.Dispose();
                                }
                            }
                        }
                    }
                    catch (System.Exception ex) { ed.WriteMessage(ex.Message); }
                }
            }
        }

        // What namesPlusCounts puts between a layer name and its counts; the forms cut a list line back to its layer name at its last occurrence.
        public const string countsSuffix = "  (Entities: ";

        /// <summary>
        /// Builds one list line per layer, "name  (Entities: n, Blocks: m)", skipping names with a
        /// pipe unless includeXrefLayers is true. Each counted layer costs one filtered selection
        /// and one full pass over the block table.
        /// </summary>
        public static string[] namesPlusCounts(string[] layerNames, bool includeXrefLayers)
        {
            Autodesk.AutoCAD.Runtime.ProgressMeter pm = new Autodesk.AutoCAD.Runtime.ProgressMeter();
            string[] namesWithCounts = new string[layerNames.Length];
            int savedToListCounter = 0;
            // The progress meter is used only for more than ten names, and the same test guards
            // each step and the stop.
            if (layerNames.Length > 10) { pm.Start("Reading Layers"); pm.SetLimit(layerNames.Length); }
            foreach (string lyrName in layerNames)
            {
                if (lyrName == "MHIDUCT") { Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("MHIDUCT"); }
                // Single & evaluates both sides, which makes no difference here because both are
                // plain bool values.
                if (!lyrName.Contains("|") || (lyrName.Contains("|") & includeXrefLayers))
                {
                    string[] blocksWithThisLayer = listBlocksWithThisLayer(lyrName);
                    int entsOnLyrCount = howManyEntsOnLyr(lyrName);
                    int blocksWithThisLayerCount;
                    // A null first slot is how listBlocksWithThisLayer reports that no record uses
                    // the layer.
                    if (blocksWithThisLayer[0] == null) { blocksWithThisLayerCount = 0; } else { blocksWithThisLayerCount = blocksWithThisLayer.Length; }
                    // Example: a layer with 12 entities used in 3 block records gives "name
                    // (Entities: 12, Blocks: 3)".
                    namesWithCounts[savedToListCounter] = lyrName + countsSuffix + entsOnLyrCount + ", Blocks: " + blocksWithThisLayerCount + ")";
                    savedToListCounter++;
                }
                // The short sleep and DoEvents let the progress meter repaint between layers.
                if (layerNames.Length > 10)
                {
                    System.Threading.Thread.Sleep(5);
                    pm.MeterProgress();
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            if (layerNames.Length > 10) { pm.Stop(); }
            // Skipped xref layers leave null slots at the end; with 5 names and 2 skipped the
            // counter is 3, so a 3-element copy is returned.
            if (namesWithCounts.Length > savedToListCounter)
            {
                string[] newNamesWithCounts = new string[savedToListCounter];
                int savedToListCounter2 = 0;
                foreach (string lyrName in namesWithCounts)
                {
                    if (savedToListCounter2 < savedToListCounter) { newNamesWithCounts[savedToListCounter2] = namesWithCounts[savedToListCounter2]; }
                    savedToListCounter2++;
                }
                namesWithCounts = newNamesWithCounts;
            }

            return namesWithCounts;
        }
    }
}
